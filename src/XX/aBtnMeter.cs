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
	public class aBtnMeter : aBtn
	{
		public delegate bool FnMeterBindings(aBtnMeter B, float pre_value, float cur_value);
		public ButtonSkin Skin;
		public FnBtnMeterLine fnBtnMeterLine;
		public bool hover_to_select;
		public float default_value;
		public float minval;
		public float maxval;
		public float valintv;
		public void addChangedFn(aBtnMeter.FnMeterBindings Fn) { throw new NotImplementedException(); }
		public void initMeter(float minval, float maxval, float valintv, float value, float a4) { throw new NotImplementedException(); }
		public void setValue(float v) { throw new NotImplementedException(); }
		public float getCurrentIndex() { throw new NotImplementedException(); }
	}
}
