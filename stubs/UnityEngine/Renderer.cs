using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled { get; set; }
		public Material material { get; set; }
		public Material[] materials { get; set; }
		public int sortingOrder { get; set; }
		public string sortingLayerName { get; set; }
	}
}
