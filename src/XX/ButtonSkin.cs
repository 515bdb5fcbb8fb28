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
	public class ButtonSkin
	{
		public ButtonSkin(aBtn _B, float _w = 0, float _h = 0) { }
		protected aBtn B;
		protected MultiMeshRenderer MMRD;
		public string title;
		public string meshicon_name;
		public float w;
		public float h;
		public float swidth;
		public float sheight;
		public float alpha;
		public int af;
		public bool fine_flag;
		public uint fine_continue_flags;
		public virtual ButtonSkin Fine() { throw new NotImplementedException(); }
		public virtual void makeCollider() { throw new NotImplementedException(); }
		public virtual void enabledCollider(bool f) { throw new NotImplementedException(); }
		public virtual bool isEnable() { throw new NotImplementedException(); }
		protected virtual void setEnable(bool f) { throw new NotImplementedException(); }
		public virtual ButtonSkin setTitle(string str) { throw new NotImplementedException(); }
		protected MeshDrawer makeMesh(Material Mtr) { throw new NotImplementedException(); }
		protected void makeCollider2DComponent(ref BoxCollider2D Cl) { throw new NotImplementedException(); }
		public bool isHovered() { throw new NotImplementedException(); }
		public bool isPushed() { throw new NotImplementedException(); }
		public bool isPushDown() { throw new NotImplementedException(); }
		public bool isLocked() { throw new NotImplementedException(); }
	}
}
