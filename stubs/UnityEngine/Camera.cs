using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public static Camera main { get; }
		public static Camera current { get; }
		public Color backgroundColor { get; set; }
		public Rect rect { get; set; }
		public RenderTexture targetTexture { get; set; }
		public float orthographicSize { get; set; }
		public Matrix4x4 projectionMatrix { get; set; }
		public Vector3 ScreenToWorldPoint(Vector3 position) { throw new NotImplementedException(); }
		public void ResetProjectionMatrix() { throw new NotImplementedException(); }
	}
}
