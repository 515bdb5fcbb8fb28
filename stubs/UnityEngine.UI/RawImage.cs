using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
namespace UnityEngine.UI
{
	public class RawImage : MonoBehaviour
	{
		public Color color { get; set; }
		public Rect uvRect { get; set; }
		public Texture texture { get; set; }
	}
}
