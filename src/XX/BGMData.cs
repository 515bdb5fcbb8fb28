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
	public class BGMData
	{
		public BGMData(string key, int index) { }
		public bool check_beat;
		public float bpm;
		public int shift;
		public void setValue(string key, string value) { throw new NotImplementedException(); }
	}
}
