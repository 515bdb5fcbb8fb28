using System;
using System.Collections.Generic;
using UnityEngine;

namespace XX
{
	/// <summary>
	/// Copies of one GameObject under a base Transform: the active items are AItem[0..LEN_ACT),
	/// released ones wait inactive until Next hands them out again.
	/// </summary>
	public class ObjPool<T> where T : Component
	{
		protected T[] AItem;
		protected int LEN_ACT;
		private readonly GameObject Gob;
		private readonly Transform Base;
		private readonly List<T> APooled = new List<T>();

		public ObjPool(GameObject _Gob, Transform _Base, int array_max, int init_pool_count)
		{
			this.Gob = _Gob;
			this.Base = _Base;
			this.AItem = new T[array_max];
			if (init_pool_count > 0)
			{
				this.Pool(init_pool_count, null);
			}
		}

		private T Create()
		{
			return IN.AttachZero(this.Gob, this.Base).GetComponent<T>();
		}

		protected T Next()
		{
			T t;
			int count = this.APooled.Count;
			if (count > 0)
			{
				t = this.APooled[count - 1];
				this.APooled.RemoveAt(count - 1);
			}
			else
			{
				t = this.Create();
			}
			t.gameObject.SetActive(true);
			if (this.LEN_ACT >= this.AItem.Length)
			{
				Array.Resize<T>(ref this.AItem, this.AItem.Length * 2);
			}
			this.AItem[this.LEN_ACT++] = t;
			return t;
		}

		/// <summary>
		/// Deactivates Item and keeps it for Next; with no Item, makes count new inactive copies.
		/// The caller takes a given Item out of AItem itself.
		/// </summary>
		protected void Pool(int count, T Item)
		{
			if (Item != null)
			{
				Item.gameObject.SetActive(false);
				this.APooled.Add(Item);
				return;
			}
			while (--count >= 0)
			{
				T t = this.Create();
				t.gameObject.SetActive(false);
				this.APooled.Add(t);
			}
		}

		public void ReleaseAll()
		{
			for (int i = 0; i < this.LEN_ACT; i++)
			{
				this.Pool(1, this.AItem[i]);
				this.AItem[i] = null;
			}
			this.LEN_ACT = 0;
		}

		public void setEnabled<TC>(bool f) where TC : Behaviour
		{
			for (int i = 0; i < this.LEN_ACT; i++)
			{
				this.AItem[i].GetComponent<TC>().enabled = f;
			}
		}
	}
}
