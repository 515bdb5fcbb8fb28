using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Audio;
using Unity.Collections;
using XX;
using PixelLiner;
namespace XX
{
	public class MultiMeshRenderer : MonoBehaviour
	{
		public static Camera DestroyRenderBufferAndCamera(Camera Cam) { throw new NotImplementedException(); }
		public float base_z;
		public MeshDrawer Make(Color32 Col, BLEND blend = BLEND.NORMAL, Material Mtr = null) { throw new NotImplementedException(); }
		public MeshDrawer Make(BLEND blend, Sprite Img) { throw new NotImplementedException(); }
		public MeshDrawer Make(BLEND blend, Texture Tx) { throw new NotImplementedException(); }
		public MeshDrawer Make(Material Mtr) { throw new NotImplementedException(); }
		public MultiMeshRenderer Queue(int render_queue) { throw new NotImplementedException(); }
		public MeshRenderer GetMeshRenderer(MeshDrawer Md) { throw new NotImplementedException(); }
		public GameObject GetGob(MeshDrawer Md) { throw new NotImplementedException(); }
		public GameObject GetGob(int index) { throw new NotImplementedException(); }
		public Camera initForRenderBuffer(MeshDrawer Md, int w, int h, int layer, Color32 bg, Camera Cam) { throw new NotImplementedException(); }
		public void setMaterial(MeshDrawer Md, Material Mtr) { throw new NotImplementedException(); }
		public void setPointsAlpha(float a) { throw new NotImplementedException(); }
		public void activate() { throw new NotImplementedException(); }
		public void deactivate() { throw new NotImplementedException(); }
		public void Clear(int a0) { throw new NotImplementedException(); }
	}
}
