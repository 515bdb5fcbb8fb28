using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
namespace UnityEngine
{
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { }
		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) { }
		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain, bool linear) { }
		public void Apply() { throw new NotImplementedException(); }
		public void SetPixels32(Color32[] colors) { throw new NotImplementedException(); }
	}
}
