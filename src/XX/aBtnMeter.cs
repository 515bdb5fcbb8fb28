namespace XX
{
	/// <summary>
	/// A meter from minval to maxval in steps of valintv. While it has the focus the left and right
	/// keys move it a step; the mouse drags it along the bar. Each change made this way runs the
	/// changed callbacks, and a false return puts the old value back.
	/// </summary>
	public class aBtnMeter : aBtn
	{
		public delegate bool FnMeterBindings(aBtnMeter B, float pre_value, float cur_value);
		public ButtonSkin Skin
		{
			get
			{
				return this.Skn;
			}
		}
		public FnBtnMeterLine fnBtnMeterLine;
		public bool hover_to_select;
		public float default_value;
		public float minval;
		public float maxval;
		public float valintv = 1f;
		private float value = float.NaN;
		private FnMeterBindings[] AFnChanged;

		protected override void Awake()
		{
			base.Awake();
			this.click_snd = "";
		}
		protected override void Update()
		{
			base.Update();
			if (!this.isBinded() || !this.isShown())
			{
				return;
			}
			if (this.isPushedByMouse())
			{
				float level = X.MMX<float>(0f, (IN.getMousePos().x - base.transform.position.x) / (this.Skn.w * base.transform.lossyScale.x) + 0.5f, 1f);
				this.changeValue(this.snap(this.minval + level * (this.maxval - this.minval)));
			}
			else if (this.isFocused())
			{
				if (IN.isLeftPushDown())
				{
					this.changeValue(this.snap(this.getValue() - this.valintv));
				}
				else if (IN.isRightPushDown())
				{
					this.changeValue(this.snap(this.getValue() + this.valintv));
				}
			}
		}
		public override ButtonSkin makeButtonSkin(string key)
		{
			return new ButtonSkinMeterNormal(this, this.w, this.h);
		}
		internal override bool canFocusByHover()
		{
			return base.canFocusByHover() || this.hover_to_select;
		}
		internal override bool isUsingLR()
		{
			return true;
		}
		public void addChangedFn(aBtnMeter.FnMeterBindings Fn)
		{
			aBtn.addFnT<aBtnMeter.FnMeterBindings>(ref this.AFnChanged, Fn);
		}
		public void initMeter(float minval, float maxval, float valintv, float value, float default_value)
		{
			this.minval = minval;
			this.maxval = maxval;
			this.valintv = valintv;
			this.default_value = default_value;
			this.setValue(value);
		}
		/// <summary>
		/// Sets the value (kept within minval..maxval) without running the changed callbacks.
		/// </summary>
		public void setValue(float v)
		{
			this.value = this.clamp(v);
			this.Skn.fine_flag = true;
		}
		public float getCurrentIndex()
		{
			return (this.getValue() - this.minval) / this.valintv;
		}
		// the value, default_value until one is set
		internal float getValue()
		{
			if (float.IsNaN(this.value))
			{
				this.value = this.clamp(this.default_value);
			}
			return this.value;
		}
		internal int getStepCount()
		{
			return X.IntR((this.maxval - this.minval) / this.valintv) + 1;
		}
		private float clamp(float v)
		{
			return X.MMX<float>(this.minval, v, this.maxval);
		}
		private float snap(float v)
		{
			return this.clamp(this.minval + X.IntR((v - this.minval) / this.valintv) * this.valintv);
		}
		private void changeValue(float v)
		{
			float pre = this.getValue();
			if (v == pre)
			{
				return;
			}
			this.value = v;
			if (this.AFnChanged != null)
			{
				bool r = true;
				for (int i = 0; i < this.AFnChanged.Length; i++)
				{
					if (this.AFnChanged[i] == null)
					{
						break;
					}
					r = this.AFnChanged[i](this, pre, v) && r;
				}
				if (!r)
				{
					this.value = pre;
				}
			}
			this.Skn.fine_flag = true;
		}
	}
}
