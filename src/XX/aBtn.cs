using System;
using System.Collections.Generic;
using UnityEngine;
namespace XX
{
	/// <summary>
	/// A button: its skin draws it, the mouse (inside the skin's rectangle) and the keys (when it has
	/// the focus) push it. w and h are in pixels. A bound button takes input; a shown one is drawn.
	/// </summary>
	public class aBtn : MonoBehaviour
	{
		// a hidden button that is still shown turns itself off after this many frames
		private const int HIDE_MAXT = 90;

		private static List<aBtn> ABtnLive = new List<aBtn>();
		private static aBtn Focused;
		private static int nav_frame = -1;

		/// <summary>
		/// A null slot ends a list of callbacks: Fn goes into the first free slot, and the array
		/// grows when it is full.
		/// </summary>
		protected static void addFnT<T>(ref T[] AFn, T Fn)
		{
			if (AFn == null)
			{
				AFn = new T[2];
			}
			int L = AFn.Length;
			for (int i = 0; i < L; i++)
			{
				if (AFn[i] == null)
				{
					AFn[i] = Fn;
					return;
				}
			}
			Array.Resize<T>(ref AFn, L * 2);
			AFn[L] = Fn;
		}
		protected virtual void Awake()
		{
			aBtn.ABtnLive.Add(this);
		}
		protected virtual void Update()
		{
			ButtonSkin S = this.Skin;
			bool pre_hovered = this.is_hovered;
			bool pre_pushed = this.is_pushed;
			if (this.binded && this.shown)
			{
				if (this.af < 10000)
				{
					this.af++;
				}
				this.runInput(pre_hovered);
			}
			else
			{
				this.is_hovered = false;
				this.mouse_over = false;
				if (this.shown && !this.binded && this.af < 0)
				{
					if (--this.af <= -aBtn.HIDE_MAXT)
					{
						this.setShown(false);
					}
				}
			}
			S.af = this.af;
			if (this.is_hovered != pre_hovered || this.is_pushed != pre_pushed)
			{
				S.fine_flag = true;
			}
			if (this.shown && (S.fine_flag || (S.alpha > 0f && (S.fine_continue_flags & S.getStateFlag()) != 0U)))
			{
				S.Fine();
			}
		}
		private void OnDestroy()
		{
			aBtn.ABtnLive.Remove(this);
			if (aBtn.Focused == this)
			{
				aBtn.Focused = null;
			}
		}
		public virtual void hide()
		{
			this.binded = false;
			this.releaseIfPushed();
			this.af = -1;
			if (this.Skn != null)
			{
				this.Skn.enabledCollider(false);
				this.Skn.fine_flag = true;
			}
			if (!this.hiding_update && !this.hide_keep_shown)
			{
				this.setShown(false);
			}
		}
		public virtual ButtonSkin makeButtonSkin(string key)
		{
			switch (key)
			{
			case "normal_hilighted":
				return new ButtonSkinNormalHilighted(this, this.w, this.h);
			case "mini":
				return new ButtonSkinNormal(this, this.w, this.h, true);
			case "transparent":
				return new ButtonSkinTransparent(this, this.w, this.h);
			case "radio":
				return new ButtonSkinRadio(this, this.w, this.h);
			}
			return new ButtonSkinNormal(this, this.w, this.h);
		}
		public string title = "";
		public string skin = "";
		public string click_snd = "enter_small";
		public float w;
		public float h;
		public int carr_index;
		public bool hiding_update;
		public bool z_push_click = true;

		protected ButtonSkin Skn;
		private FnBtnBindings[] AFnClick;
		private FnBtnBindings[] AFnDown;
		private FnBtnBindings[] AFnUp;
		private FnBtnBindings[] AFnHover;
		private bool binded = true;
		private bool shown = true;
		private bool checked_;
		private bool locked_hover;
		private bool mouse_over;
		private bool pushed_by_mouse;
		private int af;
		private int bind_frame = -1;
		private float carr_alpha = 1f;
		internal bool is_hovered;
		internal bool is_pushed;
		internal bool is_locked;
		internal bool in_container;
		internal bool hide_keep_shown;
		internal FnBtnBindings FnConClick;

		public ButtonSkin Skin
		{
			get
			{
				if (this.Skn == null)
				{
					this.initializeSkin(null, null);
				}
				return this.Skn;
			}
		}
		/// <summary>
		/// Makes the skin from skin_key (null: the skin field); a title that is not empty replaces
		/// the button's title.
		/// </summary>
		public void initializeSkin(string skin_key, string title)
		{
			if (skin_key == null)
			{
				skin_key = this.skin;
			}
			this.skin = skin_key;
			if (!string.IsNullOrEmpty(title))
			{
				this.title = title;
			}
			if (this.Skn != null)
			{
				this.Skn.setVisible(false);
				this.Skn.enabledCollider(false);
			}
			this.Skn = this.makeButtonSkin(skin_key);
			this.Skn.af = this.af;
			this.Skn.alpha = this.carr_alpha;
			this.Skn.setVisible(this.shown);
			this.Skn.enabledCollider(this.binded);
		}
		public void addClickFn(FnBtnBindings Fn)
		{
			aBtn.addFnT<FnBtnBindings>(ref this.AFnClick, Fn);
		}
		public void addDownFn(FnBtnBindings Fn)
		{
			aBtn.addFnT<FnBtnBindings>(ref this.AFnDown, Fn);
		}
		public void addUpFn(FnBtnBindings Fn)
		{
			aBtn.addFnT<FnBtnBindings>(ref this.AFnUp, Fn);
		}
		public void addHoverFn(FnBtnBindings Fn)
		{
			aBtn.addFnT<FnBtnBindings>(ref this.AFnHover, Fn);
		}
		public void bind()
		{
			this.binded = true;
			this.bind_frame = IN.totalframe;
			this.af = 0;
			this.setShown(true);
			this.Skin.enabledCollider(true);
			this.Skn.fine_flag = true;
		}
		/// <summary>
		/// Redraws the skin now.
		/// </summary>
		public void Fine()
		{
			this.Skin.Fine();
		}
		public void Select()
		{
			if (this.isFocusable())
			{
				aBtn.setFocus(this);
			}
		}
		/// <summary>
		/// Takes the focus even while the button is not bound yet.
		/// </summary>
		public void SelectSimulate()
		{
			aBtn.setFocus(this);
		}
		public bool isChecked()
		{
			return this.checked_;
		}
		public void SetChecked(bool f, bool fine_now = false)
		{
			this.checked_ = f;
			this.fineOrFlag(fine_now);
		}
		/// <summary>
		/// A locked button is shown but takes no push; the arrow keys still move the focus onto it,
		/// and the mouse hovers it (and its hover callbacks run) only when hoverable.
		/// </summary>
		public void SetLocked(bool f, bool fine_now, bool hoverable)
		{
			this.is_locked = f;
			this.locked_hover = hoverable;
			if (f)
			{
				this.releaseIfPushed();
			}
			this.fineOrFlag(fine_now);
		}

		private void fineOrFlag(bool fine_now)
		{
			ButtonSkin S = this.Skin;
			if (fine_now)
			{
				S.Fine();
				return;
			}
			S.fine_flag = true;
		}
		internal void setShown(bool f)
		{
			this.shown = f;
			if (this.Skn != null)
			{
				this.Skn.setVisible(f);
			}
		}
		internal bool isShown()
		{
			return this.shown;
		}
		internal bool isBinded()
		{
			return this.binded;
		}
		// input off, the drawing as it is
		internal void unbind()
		{
			this.binded = false;
			this.releaseIfPushed();
			if (this.Skn != null)
			{
				this.Skn.enabledCollider(false);
			}
		}
		internal void setAnimEnd()
		{
			this.af = 10000;
		}
		internal void setCarrAlpha(float a)
		{
			if (this.carr_alpha == a)
			{
				return;
			}
			this.carr_alpha = a;
			if (this.Skn != null)
			{
				this.Skn.alpha = a;
				this.Skn.fine_flag = true;
			}
		}
		internal bool isFocusable()
		{
			return this.isNavigable() && (!this.is_locked || this.locked_hover);
		}
		internal bool isNavigable()
		{
			return this.binded && this.shown && base.enabled;
		}
		internal bool isFocused()
		{
			return aBtn.Focused == this;
		}
		internal static aBtn getFocused()
		{
			return aBtn.Focused;
		}
		internal bool isPushedByMouse()
		{
			return this.is_pushed && this.pushed_by_mouse;
		}
		internal virtual bool canFocusByHover()
		{
			return this.in_container;
		}
		// a meter takes the left and right keys for itself
		internal virtual bool isUsingLR()
		{
			return false;
		}
		private static void setFocus(aBtn B)
		{
			if (aBtn.Focused == B)
			{
				return;
			}
			if (aBtn.Focused != null && aBtn.Focused.Skn != null)
			{
				aBtn.Focused.Skn.fine_flag = true;
			}
			aBtn.Focused = B;
			if (B != null && B.Skn != null)
			{
				B.Skn.fine_flag = true;
			}
		}
		private static bool runFns(FnBtnBindings[] AFn, aBtn B)
		{
			if (AFn == null)
			{
				return true;
			}
			bool r = true;
			for (int i = 0; i < AFn.Length; i++)
			{
				if (AFn[i] == null)
				{
					break;
				}
				r = AFn[i](B) && r;
			}
			return r;
		}

		private void runInput(bool pre_hovered)
		{
			bool over = this.isMouseOver();
			if (over && !this.mouse_over && this.canFocusByHover() && this.isFocusable())
			{
				aBtn.setFocus(this);
			}
			this.mouse_over = over;
			// the press that bound this button this frame does not push it too
			if (!this.is_pushed && this.bind_frame != IN.totalframe)
			{
				if (over && IN.isMousePushDown())
				{
					this.push(true);
				}
				else if (aBtn.Focused == this && this.z_push_click && IN.isZPushDown())
				{
					this.push(false);
				}
			}
			else if (this.is_pushed && (this.pushed_by_mouse ? !IN.isMouseOn() : !IN.isZOn()))
			{
				this.releaseIfPushed();
			}
			if (aBtn.Focused == this && this.binded)
			{
				this.runNavigation();
			}
			this.is_hovered = this.binded && (aBtn.Focused == this || (over && (!this.is_locked || this.locked_hover)));
			if (this.is_hovered && !pre_hovered)
			{
				aBtn.runFns(this.AFnHover, this);
			}
		}
		private void push(bool by_mouse)
		{
			if (this.is_locked || !aBtn.runFns(this.AFnDown, this))
			{
				return;
			}
			this.is_pushed = true;
			this.pushed_by_mouse = by_mouse;
			if (aBtn.runFns(this.AFnClick, this))
			{
				// a click that no one listens to makes no sound (the scroll area)
				if (this.AFnClick != null || this.FnConClick != null)
				{
					SND.play(this.click_snd);
				}
				if (this.FnConClick != null)
				{
					this.FnConClick(this);
				}
			}
		}
		private void releaseIfPushed()
		{
			if (!this.is_pushed)
			{
				return;
			}
			this.is_pushed = false;
			aBtn.runFns(this.AFnUp, this);
		}
		// arrow keys move the focus to the nearest focusable container button in their direction
		private void runNavigation()
		{
			if (aBtn.nav_frame == IN.totalframe)
			{
				return;
			}
			float dx = 0f;
			float dy = 0f;
			if (!this.isUsingLR())
			{
				if (IN.isLeftPushDown())
				{
					dx = -1f;
				}
				else if (IN.isRightPushDown())
				{
					dx = 1f;
				}
			}
			if (dx == 0f)
			{
				if (IN.isTopPushDown())
				{
					dy = 1f;
				}
				else if (IN.isBottomPushDown())
				{
					dy = -1f;
				}
			}
			if (dx == 0f && dy == 0f)
			{
				return;
			}
			aBtn.nav_frame = IN.totalframe;
			Vector3 P = base.transform.position;
			aBtn Best = null;
			float best = 0f;
			for (int i = 0; i < aBtn.ABtnLive.Count; i++)
			{
				aBtn B = aBtn.ABtnLive[i];
				if (B == this || !B.in_container || !B.isNavigable())
				{
					continue;
				}
				Vector3 Q = B.transform.position;
				float vx = Q.x - P.x;
				float vy = Q.y - P.y;
				float along = vx * dx + vy * dy;
				float perp = X.Abs(vx * dy - vy * dx);
				if (along <= 0.001f || along < perp * 0.25f)
				{
					continue;
				}
				float score = along + perp * 2f;
				if (Best == null || score < best)
				{
					Best = B;
					best = score;
				}
			}
			if (Best != null)
			{
				aBtn.setFocus(Best);
			}
		}
		private bool isMouseOver()
		{
			Vector3 S = base.transform.lossyScale;
			Vector2 M = IN.getMousePos();
			Vector3 P = base.transform.position;
			return X.Abs(M.x - P.x) <= this.Skn.w * S.x * 0.5f && X.Abs(M.y - P.y) <= this.Skn.h * S.y * 0.5f;
		}
	}
}
