using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Audio;
using Unity.Collections;
using XX;
using PixelLiner.PixelLinerLib;
namespace PixelLiner
{
	public class PxlCharaAnimator : MonoBehaviour
	{
		public string pose_title;
		public AIM pose_aim;
		public Color32 color;
		public Texture2D getCurrentTexture() { throw new NotImplementedException(); }
		public void setPose(string title, int a1) { throw new NotImplementedException(); }
		public void setAim(AIM aim, int a1) { throw new NotImplementedException(); }
	}
}
