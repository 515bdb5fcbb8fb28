using System;
using System.Collections.Generic;
using UnityEngine;
namespace XX
{
	/// <summary>
	/// A set of buttons made as children of Gob. Bound buttons take input (the arrow keys move the
	/// focus between container buttons) and sit on layer; hidden ones go to hiding_layer (when 0 or
	/// more). With binding_check a click unbinds the whole set until the next bind.
	/// </summary>
	public class BtnContainer<T> where T : aBtn
	{
		// a carrier clock that starts at the next runCarrier
		private const int CARR_PENDING = int.MinValue;

		public BtnContainer(GameObject Gob, int alloc = 0)
		{
			this.Gob = Gob;
			this.AB = new List<T>(alloc);
			this.layer = Gob.layer;
		}
		protected GameObject Gob;
		protected List<T> AB;
		protected string default_skin = "";
		public int Length
		{
			get
			{
				return this.AB.Count;
			}
		}
		public int layer;
		public int hiding_layer = -1;
		public int default_focus = -1;
		public float base_z;
		public float default_w;
		public float default_h;
		public bool autoBind = true;
		public bool autoEnable = true;
		public bool binding_check;
		public bool carr_alpha_tz;
		public bool carr_hiding_reverse = true;
		private string clicked = "";
		private ObjCarrierCon Carr;
		private bool carr_hiding;
		private int carr_t0 = BtnContainer<T>.CARR_PENDING;
		private int carr_th0 = BtnContainer<T>.CARR_PENDING;

		public T Make(string title, string skin = "")
		{
			GameObject G = IN.CreateGob(this.Gob, "-" + title);
			G.transform.localPosition = new Vector3(0f, 0f, this.base_z);
			T B = G.AddComponent<T>();
			if (this.default_w > 0f)
			{
				B.w = this.default_w;
			}
			if (this.default_h > 0f)
			{
				B.h = this.default_h;
			}
			B.carr_index = this.AB.Count;
			B.in_container = true;
			B.FnConClick = new FnBtnBindings(this.fnClicked);
			this.AB.Add(B);
			B.initializeSkin((skin == "") ? this.default_skin : skin, title);
			if (this.autoBind)
			{
				B.bind();
			}
			else
			{
				B.unbind();
				B.setShown(this.autoEnable);
			}
			this.initMadeButton(B);
			BtnContainer<T>.setLayer(G.transform, (this.autoBind || this.autoEnable || this.hiding_layer < 0) ? this.layer : this.hiding_layer);
			if (this.AB.Count - 1 == this.default_focus)
			{
				this.focusDefault(true);
			}
			return B;
		}
		protected virtual void initMadeButton(T B)
		{
		}
		public T Get(int index)
		{
			return (index >= 0 && index < this.AB.Count) ? this.AB[index] : null;
		}
		public T Get(string title)
		{
			return this.Get(this.getTitleIndex(title));
		}
		public int getTitleIndex(string title)
		{
			for (int i = 0; i < this.AB.Count; i++)
			{
				if (this.AB[i].title == title)
				{
					return i;
				}
			}
			return -1;
		}
		/// <summary>
		/// The title clicked since the last call, or "".
		/// </summary>
		public string getClickedTitle(bool a0 = true)
		{
			string s = this.clicked;
			this.clicked = "";
			return s;
		}
		private bool fnClicked(aBtn B)
		{
			this.clicked = B.title;
			if (this.binding_check)
			{
				for (int i = 0; i < this.AB.Count; i++)
				{
					this.AB[i].unbind();
				}
			}
			this.onClicked((T)B);
			return true;
		}
		protected virtual void onClicked(T B)
		{
		}
		/// <summary>
		/// Shows the buttons and lets them take input; the carrier starts its slide-in again, and
		/// the skins skip their own animation when immediate.
		/// </summary>
		public void bind(bool immediate = false)
		{
			this.clicked = "";
			this.carr_hiding = false;
			this.carr_t0 = BtnContainer<T>.CARR_PENDING;
			for (int i = 0; i < this.AB.Count; i++)
			{
				T B = this.AB[i];
				B.bind();
				if (immediate)
				{
					B.setAnimEnd();
				}
				BtnContainer<T>.setLayer(B.transform, this.layer);
			}
			this.focusDefault(false);
		}
		/// <summary>
		/// Takes the input away and hides the buttons: at once when immediate, else through the
		/// reversed carrier (carr_hiding_reverse) or the skin's own animation (hiding_update).
		/// </summary>
		public BtnContainer<T> hide(bool immediate = false, float a1 = 0)
		{
			bool keep = !immediate && this.Carr != null && this.carr_hiding_reverse;
			this.carr_hiding = keep;
			this.carr_th0 = BtnContainer<T>.CARR_PENDING;
			for (int i = 0; i < this.AB.Count; i++)
			{
				T B = this.AB[i];
				B.hide_keep_shown = keep;
				B.hide();
				B.hide_keep_shown = false;
				if (immediate)
				{
					B.setShown(false);
				}
				if (this.hiding_layer >= 0)
				{
					BtnContainer<T>.setLayer(B.transform, this.hiding_layer);
				}
			}
			return this;
		}
		/// <summary>
		/// Redraws every button now.
		/// </summary>
		public void fineAll(bool a0)
		{
			for (int i = 0; i < this.AB.Count; i++)
			{
				this.AB[i].Fine();
			}
		}
		/// <summary>
		/// true: as bind. false: the buttons stop taking input but stay drawn, unless immediate
		/// hides them too.
		/// </summary>
		public void setEnable(bool f, bool immediate)
		{
			if (f)
			{
				this.bind(immediate);
				return;
			}
			if (immediate)
			{
				this.hide(true, 0f);
				return;
			}
			for (int i = 0; i < this.AB.Count; i++)
			{
				this.AB[i].unbind();
			}
		}
		/// <summary>
		/// init: the buttons stay transparent (with carr_alpha_tz) until the carrier first runs.
		/// </summary>
		public void setCarrierContainer(ObjCarrierCon Cc, bool init = false)
		{
			this.Carr = Cc;
			if (init && this.carr_alpha_tz)
			{
				for (int i = 0; i < this.AB.Count; i++)
				{
					this.AB[i].setCarrAlpha(0f);
				}
			}
		}
		/// <summary>
		/// Places the buttons for frame fcnt of the caller's clock; the slide starts at the first call
		/// after a bind (or a hide, reversed). A button with a negative carr_index keeps its own
		/// place and only fades.
		/// </summary>
		public void runCarrier(int fcnt, object a1 = null)
		{
			if (this.Carr == null)
			{
				return;
			}
			int count = 0;
			for (int i = 0; i < this.AB.Count; i++)
			{
				count = X.Mx<int>(count, this.AB[i].carr_index + 1);
			}
			if (!this.carr_hiding)
			{
				if (this.carr_t0 == BtnContainer<T>.CARR_PENDING)
				{
					this.carr_t0 = fcnt;
				}
				float t = fcnt - this.carr_t0;
				for (int i = 0; i < this.AB.Count; i++)
				{
					T B = this.AB[i];
					if (B.isShown())
					{
						this.place(B, this.Carr.getTz(t, Math.Abs(B.carr_index)), count);
					}
				}
				return;
			}
			if (!this.carr_hiding_reverse)
			{
				return;
			}
			if (this.carr_th0 == BtnContainer<T>.CARR_PENDING)
			{
				this.carr_th0 = fcnt;
			}
			float th = fcnt - this.carr_th0;
			for (int i = 0; i < this.AB.Count; i++)
			{
				T B = this.AB[i];
				if (!B.isShown() || B.isBinded())
				{
					continue;
				}
				float tz = 1f - this.Carr.getTz(th, Math.Abs(B.carr_index));
				this.place(B, tz, count);
				if (tz <= 0f)
				{
					B.setShown(false);
				}
			}
		}
		private void place(T B, float tz, int count)
		{
			if (B.carr_index >= 0)
			{
				float x;
				float y;
				this.Carr.getPosPx(B.carr_index, count, out x, out y);
				B.transform.localPosition = new Vector3((x + this.Carr.shiftPxX(tz)) / IN.ppu, (y + this.Carr.shiftPxY(tz)) / IN.ppu, this.base_z);
			}
			if (this.carr_alpha_tz)
			{
				B.setCarrAlpha(tz);
			}
		}
		// the focus goes to default_focus unless a focusable button of this container has it
		private void focusDefault(bool simulate)
		{
			T B = this.Get(this.default_focus);
			if (B == null)
			{
				return;
			}
			T F = aBtn.getFocused() as T;
			if (F != null && F.isFocusable() && this.AB.Contains(F))
			{
				return;
			}
			if (simulate)
			{
				B.SelectSimulate();
				return;
			}
			B.Select();
		}
		private static void setLayer(Transform Tr, int layer)
		{
			Tr.gameObject.layer = layer;
			foreach (Transform Child in Tr)
			{
				BtnContainer<T>.setLayer(Child, layer);
			}
		}
		public virtual void Destroy()
		{
			for (int i = 0; i < this.AB.Count; i++)
			{
				T B = this.AB[i];
				if (B != null)
				{
					UnityEngine.Object.Destroy(B.gameObject);
				}
			}
			this.AB.Clear();
		}
	}
}
