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
	public class aBtn : MonoBehaviour
	{
		protected static void addFnT<T>(ref T[] AFn, T Fn) { throw new NotImplementedException(); }
		protected virtual void Awake() { throw new NotImplementedException(); }
		protected virtual void Update() { throw new NotImplementedException(); }
		public virtual void hide() { throw new NotImplementedException(); }
		public virtual ButtonSkin makeButtonSkin(string key) { throw new NotImplementedException(); }
		public string title;
		public string skin;
		public string click_snd;
		public float w;
		public float h;
		public int carr_index;
		public bool hiding_update;
		public bool z_push_click;
		public ButtonSkin get_Skin() { throw new NotImplementedException(); }
		public void initializeSkin(string skin_key, string title) { throw new NotImplementedException(); }
		public void addClickFn(FnBtnBindings Fn) { throw new NotImplementedException(); }
		public void addDownFn(FnBtnBindings Fn) { throw new NotImplementedException(); }
		public void addUpFn(FnBtnBindings Fn) { throw new NotImplementedException(); }
		public void addHoverFn(FnBtnBindings Fn) { throw new NotImplementedException(); }
		public void bind() { throw new NotImplementedException(); }
		public void Fine() { throw new NotImplementedException(); }
		public void Select() { throw new NotImplementedException(); }
		public void SelectSimulate() { throw new NotImplementedException(); }
		public bool isChecked() { throw new NotImplementedException(); }
		public void SetChecked(bool f, bool a1 = false) { throw new NotImplementedException(); }
		public void SetLocked(bool f, bool a1, bool a2) { throw new NotImplementedException(); }
	}
}
