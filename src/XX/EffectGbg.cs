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
	public class EffectGbg : Effect
	{
		public BM BmBuffer;
		public bool auto_clear;
		public float base_pos_x;
		public float base_pos_y;
		public float ppu;
		public int bmw;
		public int bmh;
		public bool isActive() { throw new NotImplementedException(); }
		public EffectItem setEGbg(string etype, float x, float y, float z, int time, int saf, bool convert_pos) { throw new NotImplementedException(); }
		public unsafe void runDrawPointer(Color32* P, int progress) { throw new NotImplementedException(); }
	}
}
