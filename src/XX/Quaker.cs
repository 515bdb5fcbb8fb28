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
	public class Quaker
	{
		public Quaker(Transform Tr) { }
		public float x;
		public float y;
		public void AttachTransform(Transform Tr) { throw new NotImplementedException(); }
		public void clear() { throw new NotImplementedException(); }
		public void run(int fcnt = 1) { throw new NotImplementedException(); }
		public Quaker Vib(float level, float time, float a2 = -1, int a3 = 0) { throw new NotImplementedException(); }
		public void SinV(float level, int time, float a2, int a3) { throw new NotImplementedException(); }
	}
}
