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
	public class ButtonSkinCheckBox : ButtonSkin
	{
		public ButtonSkinCheckBox(aBtn _B, float _w, float _h) : base(_B, _w, _h) { }
		protected virtual void DrawDoughnut(MeshDrawer Md, float pleft, bool black_border) { throw new NotImplementedException(); }
	}
}
