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
	public class BMListChars
	{
		public BMListChars(int a0, int a1) { }
		public Texture2D texture;
		public float ch;
		public float curx;
		public float cury;
		public float curscaley;
		public float frexible;
		public int marginw;
		public Sprite getChar(char c) { throw new NotImplementedException(); }
		public void addResourceA(string a0, string a1) { throw new NotImplementedException(); }
		public float DrawStringTo(MeshDrawer Md, string str, float x, float y, ALIGN align, ALIGNY aligny, bool a6, float a7, float a8, fnDrawOneCharacterMd fnDraw) { throw new NotImplementedException(); }
		public float DrawScaleStringTo(MeshDrawer Md, string str, float x, float y, float sx, float sy, ALIGN align, ALIGNY aligny, bool a8 = false, float a9 = 0, float a10 = 0, fnDrawOneCharacterMd fnDraw = null) { throw new NotImplementedException(); }
	}
	public delegate MeshDrawer fnDrawOneCharacterMd(MeshDrawer Md, BMListChars Chr, char the_char, int index, int line_index, int line_cnt);
}
