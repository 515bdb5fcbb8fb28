using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
namespace UnityEngine
{
	public struct Vector3
	{
		public float x;
		public float y;
		public float z;
		public Vector3(float x, float y, float z) { }
		public Vector3(float x, float y) { }
		public static Vector3 zero { get; }
		public void Set(float newX, float newY, float newZ) { throw new NotImplementedException(); }
		public static Vector3 operator +(Vector3 a, Vector3 b) { throw new NotImplementedException(); }
	}
}
