using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
namespace UnityEngine
{
	public class TextMesh : Component
	{
		public TextAlignment alignment { get; set; }
		public TextAnchor anchor { get; set; }
		public Font font { get; set; }
		public float lineSpacing { get; set; }
		public int fontSize { get; set; }
		public string text { get; set; }
		public Color color { get; set; }
	}
}
