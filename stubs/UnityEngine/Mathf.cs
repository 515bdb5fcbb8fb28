using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
namespace UnityEngine
{
	public static class Mathf
	{
		public static float Floor(float f) { throw new NotImplementedException(); }
		public static float Ceil(float f) { throw new NotImplementedException(); }
		public static float Sqrt(float f) { throw new NotImplementedException(); }
		public static int Max(int a, int b) { throw new NotImplementedException(); }
		public static int RoundToInt(float f) { throw new NotImplementedException(); }
	}
}
