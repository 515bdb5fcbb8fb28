using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
namespace UnityEngine
{
	public class Material : Object
	{
		public Material(Shader shader) { }
		public Shader shader { get; set; }
		public Texture mainTexture { get; set; }
		public int renderQueue { get; set; }
		public void SetColor(string name, Color value) { throw new NotImplementedException(); }
		public void SetFloat(string name, float value) { throw new NotImplementedException(); }
		public void SetInt(string name, int value) { throw new NotImplementedException(); }
		public void SetTexture(string name, Texture value) { throw new NotImplementedException(); }
	}
}
