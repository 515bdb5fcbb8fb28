using System.Collections.Generic;
using UnityEngine;
namespace XX
{
	/// <summary>
	/// Runs named effects and particles; each item draws itself through a MeshDrawer of the
	/// container, and a finished item is removed.
	/// </summary>
	public class Effect : MonoBehaviour
	{
		public int MaxCount = 64;
		public float topBaseZ;
		public float bottomBaseZ;
		public int layer_effect_top;
		public int layer_effect_bottom;
		public Camera CameraForMesh;
		protected List<EffectItem> AItem;
		private MeshDrawerContainer MdCon;
		public Effect setLayer(int layer)
		{
			this.layer_effect_top = layer;
			this.layer_effect_bottom = layer;
			return this;
		}
		public virtual void initEffect(Camera Cam)
		{
			// The title scenes use effects before GM registers the game ones.
			EffectItemGob.initEffectItemGobBasic();
			this.CameraForMesh = Cam;
			this.AItem = new List<EffectItem>(this.MaxCount);
			this.MdCon = new MeshDrawerContainer();
		}
		/// <summary>
		/// Makes a camera that renders this effect's layer into a w x h buffer (the screen size
		/// when 0), one buffer pixel a screen pixel; the effect then draws on that layer for it.
		/// </summary>
		public Camera initForRenderBufferAndCamera(int w, int h, int layer, Color32 bg, Camera Cam)
		{
			if (w <= 0)
			{
				w = (int)IN.w;
			}
			if (h <= 0)
			{
				h = (int)IN.h;
			}
			GameObject gameObject = IN.CreateGob(this, "-Camera");
			gameObject.layer = layer;
			Camera camera = gameObject.AddComponent<Camera>();
			camera.transform.position = new Vector3(base.transform.position.x, base.transform.position.y, Cam.transform.position.z);
			camera.orthographicSize = (float)h * 0.5f / IN.ppu;
			camera.backgroundColor = bg;
			RenderTexture renderTexture = new RenderTexture();
			renderTexture.width = w;
			renderTexture.height = h;
			camera.targetTexture = renderTexture;
			this.initEffect(camera);
			this.setLayer(layer);
			return camera;
		}
		public void clear()
		{
			this.AItem.Clear();
			this.MdCon.clear();
			EfParticleSetter.removeFor(this);
		}
		public void Identity()
		{
			base.transform.localPosition = Vector3.zero;
			base.transform.localRotation = Quaternion.identity;
			base.transform.localScale = new Vector3(1f, 1f, 1f);
		}
		/// <summary>
		/// Advances every item by fcnt frames, draws them and removes the finished ones.
		/// </summary>
		public void runDraw(int fcnt = 0)
		{
			this.runItems((float)fcnt);
			this.MdCon.Draw(this.layer_effect_top, this.layer_effect_bottom, false, this.CameraForMesh);
		}
		public void runDrawDAF()
		{
			this.runDrawOrRedrawMesh(X.D, X.AF);
		}
		/// <summary>
		/// On a drawing frame the items advance by af and are drawn anew; otherwise the last meshes
		/// are drawn again.
		/// </summary>
		public void runDrawOrRedrawMesh(bool D, int af)
		{
			if (D)
			{
				this.runDraw(af);
				return;
			}
			this.MdCon.RedrawSameMesh(this.layer_effect_top, this.layer_effect_bottom, this.CameraForMesh);
		}
		protected void runItems(float fcnt)
		{
			int i = 0;
			while (i < this.AItem.Count)
			{
				if (this.AItem[i].run(fcnt))
				{
					i++;
				}
				else
				{
					this.AItem.RemoveAt(i);
				}
			}
		}
		public MeshDrawer getMeshDrawer(Material Mtr)
		{
			MeshDrawer meshDrawer = this.MdCon.Get(Mtr, true, MTRX.ColWhite, null, false);
			meshDrawer.base_z = this.bottomBaseZ;
			return meshDrawer;
		}
		private EffectItem addItem(EffectItem E)
		{
			if (this.AItem.Count >= this.MaxCount)
			{
				return null;
			}
			this.AItem.Add(E);
			return E;
		}
		/// <summary>
		/// Starts the effect of that name in the registry ODef; null when it has no such name or
		/// the effect is full.
		/// </summary>
		protected EffectItem setDef(Dictionary<string, EffectItem.Def> ODef, string type, float x, float y, float z, int time, int saf)
		{
			EffectItem.Def def;
			if (!ODef.TryGetValue(type, out def))
			{
				return null;
			}
			return this.addItem(new EffectItem(this, type, def.Fn, x, y, z, time, saf, (def.maxt > 0) ? def.maxt : time));
		}
		public void setE(string type, float x, float y, float z, int time, int saf)
		{
			this.setDef(EffectItemGob.ODef, type, x, y, z, time, saf);
		}
		public EfParticle PtcN(string type, float x, float y, float z, int time, int saf)
		{
			EfParticle efParticle = EfParticle.Get(type);
			if (efParticle == null)
			{
				return null;
			}
			return this.startPtc(efParticle.Clone(), x, y, z, time, saf);
		}
		public void PtcST(string type, float[] Av)
		{
			EfParticle efParticle = EfParticle.Get(type);
			if (efParticle == null)
			{
				return;
			}
			if (efParticle.setter_intv > 0)
			{
				EfParticleSetter.Add(this, efParticle, Av);
				return;
			}
			this.emitST(efParticle, Av);
		}
		public void PtcST(string type, float x, float y, float z = 0, float a4 = 0)
		{
			this.PtcST(type, new float[] { x, y, z, a4 });
		}
		/// <summary>
		/// Starts one run of the particle with the variables; its init function may move or refuse
		/// it.
		/// </summary>
		public void emitST(EfParticle Def, float[] Av)
		{
			EfParticle efParticle = Def.Clone();
			EfParticleVarContainer efParticleVarContainer = new EfParticleVarContainer(Av);
			efParticle.Vars = efParticleVarContainer;
			efParticle.x = efParticleVarContainer.Get(0);
			efParticle.y = efParticleVarContainer.Get(1);
			efParticle.z = efParticleVarContainer.Get(2);
			if (efParticle.FnInit == null || efParticle.FnInit(efParticle, efParticleVarContainer))
			{
				this.startPtc(efParticle, efParticle.x, efParticle.y, efParticle.z, 0, 0);
			}
		}
		private EfParticle startPtc(EfParticle P, float x, float y, float z, int time, int saf)
		{
			if (this.addItem(new EffectItem(this, P.key, new FnEffectRun(P.runItem), x, y, z, time, saf, (time > 0) ? time : (P.maxt + P.delay))) == null)
			{
				return null;
			}
			return P;
		}
		/// <summary>
		/// The running emitter of that name.
		/// </summary>
		public EfParticle getRunningPtcST(string type)
		{
			return EfParticleSetter.getRunning(this, type);
		}
	}
}
