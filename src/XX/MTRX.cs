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
	public static class MTRX
	{
		public static bool prepared;
		public static void init1() { throw new NotImplementedException(); }
		public static C32 cola;
		public static Color32 ColWhite;
		public static Color32 ColBlack;
		public static Color32 ColTrnsp;
		public static Font FontLogoTypeGoghic;
		public static Material MtrAdd;
		public static Material MtrNormal;
		public static Material MtrMeshNormal;
		public static Material MtrMeshZW;
		public static Material MtrSpriteAdd;
		public static Material MtrSpriteNormal;
		public static Sprite ImgMadeByUnity;
		public static Sprite ImgStellaLogoL;
		public static Sprite[] ADotKira;
		public static Sprite[] AImgAdComics;
		public static Sprite[] APattern;
		public static Sprite[] ARankStarChar;
		public static Material blend2Mtr(BLEND blend, Texture Tx) { throw new NotImplementedException(); }
		public static Material blend2Mtr(BLEND blend, Sprite Img) { throw new NotImplementedException(); }
		public static Material blend2Mtr(BLEND blend, Sprite[] AImg) { throw new NotImplementedException(); }
		public static Material blend2MtrMesh(BLEND blend) { throw new NotImplementedException(); }
		public static Sprite getButtonTitleSprite(string key) { throw new NotImplementedException(); }
		public static BMListChars getChrs(string key) { throw new NotImplementedException(); }
		public static void addChrs(string key, BMListChars Chr) { throw new NotImplementedException(); }
	}
}
