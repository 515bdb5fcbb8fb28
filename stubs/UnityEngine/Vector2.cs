using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;
		public Vector2(float x, float y) { }
		public static Vector2 zero { get; }
		public void Set(float newX, float newY) { throw new NotImplementedException(); }
		public static Vector2 operator -(Vector2 a, Vector2 b) { throw new NotImplementedException(); }
		public static implicit operator Vector2(Vector3 v) { throw new NotImplementedException(); }
		public static implicit operator Vector3(Vector2 v) { throw new NotImplementedException(); }
	}
}
