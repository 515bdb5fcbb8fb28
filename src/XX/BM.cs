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
	public class BM
	{
		public static unsafe void blendPixel(Color32* P, Color32 C, bool f) { throw new NotImplementedException(); }
		public unsafe BM setPointer(Color32* P, int w, int h) { throw new NotImplementedException(); }
		public void drawGradationC(GRD grd, int a1, int x, int y, int w, int h, Color32 C0, Color32 C1, GRDSHT sht) { throw new NotImplementedException(); }
		public void colorShift255(float a0, float a1, float a2, float a3, float a4, float a5, float a6, float a7) { throw new NotImplementedException(); }
	}
}
