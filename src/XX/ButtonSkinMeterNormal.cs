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
	public class ButtonSkinMeterNormal : ButtonSkin
	{
		public ButtonSkinMeterNormal(aBtnMeter _B, float _w, float _h) : base(_B, _w, _h) { }
		protected aBtnMeter Meter;
		protected BMListChars DefaultTitleChr;
		protected float default_title_width;
		protected virtual void DrawTitleSprite(MeshDrawer MdSpr, float x, float y, float scale = 1) { throw new NotImplementedException(); }
	}
}
