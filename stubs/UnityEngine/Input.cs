using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
namespace UnityEngine
{
	public static class Input
	{
		public static Vector3 mousePosition { get; }
		public static bool GetKeyDown(KeyCode key) { throw new NotImplementedException(); }
		public static bool GetKeyUp(KeyCode key) { throw new NotImplementedException(); }
		public static bool GetMouseButton(int button) { throw new NotImplementedException(); }
		public static bool GetMouseButtonDown(int button) { throw new NotImplementedException(); }
		public static bool GetMouseButtonUp(int button) { throw new NotImplementedException(); }
		public static float GetAxis(string axisName) { throw new NotImplementedException(); }
	}
}
