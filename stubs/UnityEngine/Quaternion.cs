using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
namespace UnityEngine
{
	public struct Quaternion
	{
		public static Quaternion identity { get; }
		public static Quaternion Euler(float x, float y, float z) { throw new NotImplementedException(); }
		public static Quaternion AngleAxis(float angle, Vector3 axis) { throw new NotImplementedException(); }
	}
}
