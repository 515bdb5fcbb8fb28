using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
namespace UnityEngine
{
	public class RectTransform : Transform
	{
		public Rect rect { get; }
		public Vector2 sizeDelta { get; set; }
	}
}
