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
	public class C32
	{
		public static Color32 codeToColor32(uint c) { throw new NotImplementedException(); }
		public static Color32 d2c(uint c) { throw new NotImplementedException(); }
		public static string Color32ToCodeText(Color32 c) { throw new NotImplementedException(); }
		public C32() { }
		public C32(Color32 c) { }
		public Color32 C;
		public byte r;
		public byte g;
		public byte b;
		public byte a;
		public C32 Set(uint c) { throw new NotImplementedException(); }
		public C32 Set(C32 c) { throw new NotImplementedException(); }
		public C32 Set(Color32 c) { throw new NotImplementedException(); }
		public C32 Set(float r, float g, float b, float a) { throw new NotImplementedException(); }
		public void Set2(float r, float g, float b, float a) { throw new NotImplementedException(); }
		public C32 setA1(float a) { throw new NotImplementedException(); }
		public C32 setA(float a) { throw new NotImplementedException(); }
		public C32 mulA(float a) { throw new NotImplementedException(); }
		public C32 White() { throw new NotImplementedException(); }
		public C32 Black() { throw new NotImplementedException(); }
		public C32 HSV(float h, float s, float v) { throw new NotImplementedException(); }
		public C32 blend(C32 c, float level) { throw new NotImplementedException(); }
		public C32 blend(uint c, float level) { throw new NotImplementedException(); }
		public C32 blend(Color32 c, float level) { throw new NotImplementedException(); }
		public C32 blend(float r, float g, float b, float a, float level) { throw new NotImplementedException(); }
	}
	public static class C32Extensions
	{
		public static Color32 d2c(this uint c) { throw new NotImplementedException(); }
	}
}
