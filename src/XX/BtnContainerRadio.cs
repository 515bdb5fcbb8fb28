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
	public class BtnContainerRadio<T> : BtnContainer<T> where T : aBtn
	{
		public delegate bool FnRadioBindings(BtnContainerRadio<T> _B, int pre_value, int cur_value);
		public BtnContainerRadio(GameObject Gob, int default_value, int alloc) : base(Gob, alloc) { }
		public void addChangedFn(BtnContainerRadio<T>.FnRadioBindings Fn) { throw new NotImplementedException(); }
		public BtnContainerRadio<T> BasePx(float x, float y) { throw new NotImplementedException(); }
		public BtnContainerRadio<T> BoundsPx(float w, float h, int count, bool a3) { throw new NotImplementedException(); }
		public void MakeCaption(MultiMeshRenderer Mmrd, string caption, float scale) { throw new NotImplementedException(); }
	}
}
