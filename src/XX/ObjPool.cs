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
	public class ObjPool<T> where T : Component
	{
		public ObjPool(GameObject _Gob, Transform _Base, int array_max, int init_pool_count) { }
		protected T[] AItem;
		protected int LEN_ACT;
		protected T Next() { throw new NotImplementedException(); }
		protected void Pool(int count, T Item) { throw new NotImplementedException(); }
		public void ReleaseAll() { throw new NotImplementedException(); }
		public void setEnabled<TC>(bool f) { throw new NotImplementedException(); }
	}
}
