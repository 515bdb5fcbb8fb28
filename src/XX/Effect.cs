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
	public class Effect : MonoBehaviour
	{
		public int MaxCount;
		public float topBaseZ;
		public float bottomBaseZ;
		public int layer_effect_top;
		public int layer_effect_bottom;
		public Camera CameraForMesh;
		public Effect setLayer(int layer) { throw new NotImplementedException(); }
		public void initEffect(Camera Cam) { throw new NotImplementedException(); }
		public Camera initForRenderBufferAndCamera(int w, int h, int layer, Color32 bg, Camera Cam) { throw new NotImplementedException(); }
		public void clear() { throw new NotImplementedException(); }
		public void Identity() { throw new NotImplementedException(); }
		public void runDraw(int a0 = 0) { throw new NotImplementedException(); }
		public void runDrawDAF() { throw new NotImplementedException(); }
		public void runDrawOrRedrawMesh(bool D, int af) { throw new NotImplementedException(); }
		public void setE(string type, float x, float y, float z, int time, int saf) { throw new NotImplementedException(); }
		public EfParticle PtcN(string type, float x, float y, float z, int time, int saf) { throw new NotImplementedException(); }
		public void PtcST(string type, float[] Av) { throw new NotImplementedException(); }
		public void PtcST(string type, float x, float y, float z = 0, float a4 = 0) { throw new NotImplementedException(); }
		public EfParticle getRunningPtcST(string type) { throw new NotImplementedException(); }
	}
}
