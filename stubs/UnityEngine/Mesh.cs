using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
namespace UnityEngine
{
	public class Mesh : Object
	{
		public Vector3[] vertices { get; set; }
		public Vector2[] uv { get; set; }
		public int[] triangles { get; set; }
		public Color32[] colors32 { get; set; }
		public void Clear() { throw new NotImplementedException(); }
		public void RecalculateBounds() { throw new NotImplementedException(); }
		public void RecalculateNormals() { throw new NotImplementedException(); }
	}
}
