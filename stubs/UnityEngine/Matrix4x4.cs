using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
namespace UnityEngine
{
	public struct Matrix4x4
	{
		public static Matrix4x4 identity { get; }
		public static Matrix4x4 Rotate(Quaternion q) { throw new NotImplementedException(); }
		public static Matrix4x4 Scale(Vector3 vector) { throw new NotImplementedException(); }
		public static Matrix4x4 Translate(Vector3 vector) { throw new NotImplementedException(); }
		public Vector3 MultiplyPoint3x4(Vector3 point) { throw new NotImplementedException(); }
		public static unsafe Matrix4x4 operator *(Matrix4x4 lhs, Matrix4x4 rhs) { throw new NotImplementedException(); }
	}
}
