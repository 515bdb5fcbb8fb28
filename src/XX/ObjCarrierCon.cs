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
	public class ObjCarrierCon
	{
		public void BasePx(float x, float y) { throw new NotImplementedException(); }
		public ObjCarrierCon BoundsPx(float w, float h, int count) { throw new NotImplementedException(); }
		public ObjCarrierCon IntvPx(float x, float y, int count) { throw new NotImplementedException(); }
		public ObjCarrierCon Delay(float t) { throw new NotImplementedException(); }
		public ObjCarrierCon StartShiftPx(float x, float y, int t, string a3 = "") { throw new NotImplementedException(); }
	}
}
