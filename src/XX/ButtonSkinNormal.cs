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
	public class ButtonSkinNormal : ButtonSkin
	{
		public ButtonSkinNormal(aBtn _B, float _w, float _h) : base(_B, _w, _h) { }
		protected MeshDrawer Md;
		protected float shadow_shift;
		public uint base_color;
		public bool auto_update;
	}
}
