using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
namespace UnityEngine
{
	public struct Color
	{
		public Color(float r, float g, float b, float a) { }
		public static implicit operator Color32(Color c) { throw new NotImplementedException(); }
	}
}
