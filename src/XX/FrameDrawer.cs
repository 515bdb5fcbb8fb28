using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Audio;
using Unity.Collections;
using XX;
using PixelLiner;
namespace XX
{
	public class FrameDrawer
	{
		public FrameDrawer(Texture2D Tx) { }
		public Texture2D texture;
		public FrameDrawer BL(Sprite Img) { throw new NotImplementedException(); }
		public FrameDrawer H(Sprite Img) { throw new NotImplementedException(); }
		public void V(Sprite Img) { throw new NotImplementedException(); }
		public void DrawTo(MeshDrawer Md, int x, int y, float w, float h) { throw new NotImplementedException(); }
	}
}
