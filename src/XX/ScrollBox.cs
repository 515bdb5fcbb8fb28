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
	public class ScrollBox : MonoBehaviour
	{
		public aBtnScrollableArea BView;
		public Sprite PatternSprite;
		public float pattern_w_px;
		public float pattern_h_px;
		public int stencil_ref;
		public Vector3 getCenterPos() { throw new NotImplementedException(); }
		public void AssignToInnerAt(Transform Tr, Vector3 Pos) { throw new NotImplementedException(); }
		public void setScrollLevelTo(float x, float y) { throw new NotImplementedException(); }
		public ScrollBox WHAllPx(float w, float h, float inner_w, float inner_h) { throw new NotImplementedException(); }
	}
}
