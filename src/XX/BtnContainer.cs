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
	public class BtnContainer<T> where T : aBtn
	{
		public BtnContainer(GameObject Gob, int alloc = 0) { }
		public int Length;
		public int layer;
		public int hiding_layer;
		public int default_focus;
		public float base_z;
		public float default_w;
		public float default_h;
		public bool autoBind;
		public bool autoEnable;
		public bool binding_check;
		public bool carr_alpha_tz;
		public bool carr_hiding_reverse;
		public T Make(string title, string skin = "") { throw new NotImplementedException(); }
		public T Get(int index) { throw new NotImplementedException(); }
		public T Get(string title) { throw new NotImplementedException(); }
		public int getTitleIndex(string title) { throw new NotImplementedException(); }
		public string getClickedTitle(bool a0 = false) { throw new NotImplementedException(); }
		public void bind(bool a0 = false) { throw new NotImplementedException(); }
		public BtnContainer<T> hide(bool a0 = false, float a1 = 0) { throw new NotImplementedException(); }
		public void fineAll(bool a0) { throw new NotImplementedException(); }
		public void setEnable(bool a0, bool a1) { throw new NotImplementedException(); }
		public void setCarrierContainer(ObjCarrierCon Cc, bool a1 = false) { throw new NotImplementedException(); }
		public void runCarrier(int fcnt, object a1 = null) { throw new NotImplementedException(); }
		public void Destroy() { throw new NotImplementedException(); }
	}
}
