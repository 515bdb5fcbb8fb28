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
	public class TransFader
	{
		public TransFader(TFKEY key, int maxt, float w, float h, float a4 = 1) { }
		public float oneitem_maxt_level;
		public void resetAnim(TFANIM anim, bool a1 = false, float a2 = 0, int a3 = 0) { throw new NotImplementedException(); }
		public bool redraw(MeshDrawer Md, int fcnt = 1) { throw new NotImplementedException(); }
		public bool redrawDAF(MeshDrawer Md, bool D, int af) { throw new NotImplementedException(); }
	}
}
