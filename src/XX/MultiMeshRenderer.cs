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

		private List<MeshDrawer> AMd = new List<MeshDrawer>();
		private List<GameObject> AGob = new List<GameObject>();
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
			return this.MakeInner(MTRX.blend2Mtr(blend, Tx));
		}

		public MeshDrawer Make(Material Mtr)
		{
			return this.MakeInner((Mtr != null) ? Mtr : MTRX.blend2MtrMesh(BLEND.NORMAL));
		}

		private MeshDrawer MakeInner(Material Mtr)
		{
			GameObject Gob = new GameObject(base.gameObject.name + "-mesh" + this.AMd.Count);
			Gob.layer = base.gameObject.layer;
			Gob.transform.SetParent(base.transform);
			Gob.transform.localPosition = new Vector3(0f, 0f, this.base_z);
			if (this.render_queue >= 0)
			{
				Mtr.renderQueue = this.render_queue;
			}
			MeshFilter Mf = MeshDrawer.makeNormalMeshRendererAndFilter(Gob, Mtr);
			MeshDrawer Md = new MeshDrawer();
			Md.connectMesh(Mf.mesh, Mtr);
			this.AMd.Add(Md);
			this.AGob.Add(Gob);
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

		public MeshRenderer GetMeshRenderer(MeshDrawer Md)
		{
			return this.GetGob(Md).GetComponent<MeshRenderer>();
		}

		public GameObject GetGob(MeshDrawer Md)
		{
			return this.AGob[this.AMd.IndexOf(Md)];
		}

		public GameObject GetGob(int index)
		{
			return this.AGob[index];
		}

		/// <summary>
		/// Puts the mesh of Md on layer and makes a camera that renders that layer into a w x h
		/// RenderTexture (the camera's targetTexture), centred on the mesh.
		/// </summary>
		public Camera initForRenderBuffer(MeshDrawer Md, int w, int h, int layer, Color32 bg, Camera Cam)
		{
			GameObject Gob = this.GetGob(Md);
			Gob.layer = layer;
			GameObject GobCam = new GameObject(base.gameObject.name + "-RenderBuffer");
			GobCam.layer = layer;
			Vector3 pos = Gob.transform.position;
			GobCam.transform.position = new Vector3(pos.x, pos.y, Cam.transform.position.z);
			Camera RCam = GobCam.AddComponent<Camera>();
			RCam.orthographicSize = h / 2f / Md.get_ppu();
			RCam.backgroundColor = bg;
			RenderTexture Rt = new RenderTexture();
			Rt.width = w;
			Rt.height = h;
			RCam.targetTexture = Rt;
			return RCam;
		}

		public void setMaterial(MeshDrawer Md, Material Mtr)
		{
			this.GetMeshRenderer(Md).material = Mtr;
			Md.Mtr = Mtr;
		}

		public void setPointsAlpha(float a)
		{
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
			for (int i = 0; i < this.AGob.Count; i++)
			{
				this.AGob[i].GetComponent<MeshRenderer>().enabled = f;
			}
		}

		/// <summary>
		/// Destroys the meshes from index keep on, keeping the first keep.
		/// </summary>
		public void Clear(int keep)
		{
			for (int i = keep; i < this.AGob.Count; i++)
			{
				UnityEngine.Object.Destroy(this.AGob[i]);
			}
			this.AGob.RemoveRange(keep, this.AGob.Count - keep);
			this.AMd.RemoveRange(keep, this.AMd.Count - keep);
		}

		private void OnDestroy()
		{
			this.Clear(0);
		}
	}
}
