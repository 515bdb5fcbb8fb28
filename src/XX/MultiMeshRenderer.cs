using System;
using System.Collections.Generic;
using UnityEngine;

namespace XX
{
	/// <summary>
	/// Holds one child GameObject with a MeshFilter and a MeshRenderer per MeshDrawer it makes,
	/// in the order they were made.
	/// </summary>
	public class MultiMeshRenderer : MonoBehaviour
	{
		/// <summary>
		/// z of the children made from now on.
		/// </summary>
		public float base_z;

		private List<MeshDrawer> AMd;
		private List<GameObject> AGob;
		private List<MeshRenderer> AMrd;
		private int render_queue = -1;

		public static Camera DestroyRenderBufferAndCamera(Camera Cam)
		{
			if (Cam == null)
			{
				return null;
			}
			RenderTexture Rt = Cam.targetTexture;
			Cam.targetTexture = null;
			if (Rt != null)
			{
				UnityEngine.Object.Destroy(Rt);
			}
			UnityEngine.Object.Destroy(Cam.gameObject);
			return null;
		}

		public MeshDrawer Make(Color32 Col, BLEND blend = BLEND.NORMAL, Material Mtr = null)
		{
			MeshDrawer Md = this.MakeInner((Mtr != null) ? Mtr : MTRX.blend2MtrMesh(blend));
			Md.Col = Col;
			Md.ColGrd = new C32(Col);
			return Md;
		}

		public MeshDrawer Make(BLEND blend, Sprite Img)
		{
			MeshDrawer Md = this.MakeInner(MTRX.blend2Mtr(blend, Img));
			Md.initForImg(Img);
			return Md;
		}

		public MeshDrawer Make(BLEND blend, Texture Tx)
		{
			MeshDrawer Md = this.MakeInner(MTRX.blend2Mtr(blend, Tx));
			if (Tx != null)
			{
				Md.initForImg(Tx, 0f, 0f, (float)Tx.width, (float)Tx.height);
			}
			return Md;
		}

		public MeshDrawer Make(Material Mtr)
		{
			return this.MakeInner((Mtr != null) ? Mtr : MTRX.blend2MtrMesh(BLEND.NORMAL));
		}

		private MeshDrawer MakeInner(Material Mtr)
		{
			if (this.AMd == null)
			{
				this.AMd = new List<MeshDrawer>();
				this.AGob = new List<GameObject>();
				this.AMrd = new List<MeshRenderer>();
			}
			GameObject Gob = new GameObject(base.gameObject.name + "-mesh" + this.AMd.Count);
			Gob.layer = base.gameObject.layer;
			Gob.transform.SetParent(base.transform);
			Gob.transform.localPosition = new Vector3(0f, 0f, this.base_z);
			if (this.render_queue >= 0 && Mtr != null)
			{
				Mtr.renderQueue = this.render_queue;
			}
			MeshFilter Mf = MeshDrawer.makeNormalMeshRendererAndFilter(Gob, Mtr);
			MeshDrawer Md = new MeshDrawer();
			Md.connectMesh(Mf.mesh, Mtr);
			this.AMd.Add(Md);
			this.AGob.Add(Gob);
			this.AMrd.Add(Gob.GetComponent<MeshRenderer>());
			return Md;
		}

		/// <summary>
		/// Render queue given to the materials of the meshes made from now on.
		/// </summary>
		public MultiMeshRenderer Queue(int render_queue)
		{
			this.render_queue = render_queue;
			return this;
		}

		private int indexOf(MeshDrawer Md)
		{
			return (this.AMd == null) ? -1 : this.AMd.IndexOf(Md);
		}

		public MeshRenderer GetMeshRenderer(MeshDrawer Md)
		{
			int i = this.indexOf(Md);
			return (i >= 0) ? this.AMrd[i] : null;
		}

		public GameObject GetGob(MeshDrawer Md)
		{
			int i = this.indexOf(Md);
			return (i >= 0) ? this.AGob[i] : null;
		}

		public GameObject GetGob(int index)
		{
			return (this.AGob != null && index >= 0 && index < this.AGob.Count) ? this.AGob[index] : null;
		}

		/// <summary>
		/// Puts the mesh of Md on layer and makes a camera that renders that layer into a w x h
		/// RenderTexture (the camera's targetTexture), centred on the mesh.
		/// </summary>
		public Camera initForRenderBuffer(MeshDrawer Md, int w, int h, int layer, Color32 bg, Camera Cam)
		{
			GameObject Gob = this.GetGob(Md);
			GameObject GobCam = new GameObject(base.gameObject.name + "-RenderBuffer");
			GobCam.layer = layer;
			Vector3 pos = (Gob != null) ? Gob.transform.position : base.transform.position;
			pos.z = (Cam != null) ? Cam.transform.position.z : (pos.z - 10f);
			GobCam.transform.position = pos;
			if (Gob != null)
			{
				Gob.layer = layer;
			}
			Camera RCam = GobCam.AddComponent<Camera>();
			RCam.orthographicSize = (float)h / 2f / Md.get_ppu();
			RCam.backgroundColor = bg;
			RenderTexture Rt = new RenderTexture();
			Rt.width = w;
			Rt.height = h;
			RCam.targetTexture = Rt;
			return RCam;
		}

		public void setMaterial(MeshDrawer Md, Material Mtr)
		{
			int i = this.indexOf(Md);
			if (i >= 0)
			{
				this.AMrd[i].material = Mtr;
			}
			Md.Mtr = Mtr;
		}

		public void setPointsAlpha(float a)
		{
			if (this.AMd == null)
			{
				return;
			}
			for (int i = 0; i < this.AMd.Count; i++)
			{
				this.AMd[i].setPointsAlpha(a);
			}
		}

		/// <summary>
		/// Turns every mesh renderer on.
		/// </summary>
		public void activate()
		{
			this.setRenderersEnabled(true);
		}

		public void deactivate()
		{
			this.setRenderersEnabled(false);
		}

		private void setRenderersEnabled(bool f)
		{
			if (this.AMrd == null)
			{
				return;
			}
			for (int i = 0; i < this.AMrd.Count; i++)
			{
				this.AMrd[i].enabled = f;
			}
		}

		/// <summary>
		/// Destroys the meshes from index a0 on, keeping the first a0.
		/// </summary>
		public void Clear(int a0)
		{
			if (this.AMd == null)
			{
				return;
			}
			a0 = Math.Max(0, a0);
			for (int i = this.AGob.Count - 1; i >= a0; i--)
			{
				UnityEngine.Object.Destroy(this.AGob[i]);
				this.AGob.RemoveAt(i);
				this.AMd.RemoveAt(i);
				this.AMrd.RemoveAt(i);
			}
		}

		private void OnDestroy()
		{
			this.Clear(0);
		}
	}
}
