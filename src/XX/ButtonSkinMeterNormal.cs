namespace XX
{
	/// <summary>
	/// A horizontal bar w px wide with a tick per step (fnBtnMeterLine gives each tick's height) and
	/// a knob at the value; the title sits left of the bar, the value right of it. _w and _h are in
	/// pixels (0: the default size).
	/// </summary>
	public class ButtonSkinMeterNormal : ButtonSkin
	{
		private const float TITLE_MARGIN = 8f;

		public ButtonSkinMeterNormal(aBtnMeter _B, float _w, float _h)
			: base(_B, ((_w > 0f) ? _w : 120f) / IN.ppu, ((_h > 0f) ? _h : 16f) / IN.ppu)
		{
			this.Meter = _B;
			this.DefaultTitleChr = MTRX.getChrs("ChrM");
			this.Md = this.makeMesh(null);
			this.MdSpr = this.makeMesh(MTRX.blend2Mtr(BLEND.NORMAL, this.DefaultTitleChr.texture));
			this.setTitle(this.title);
		}
		protected aBtnMeter Meter;
		protected BMListChars DefaultTitleChr;
		protected float default_title_width;
		protected MeshDrawer Md;
		protected MeshDrawer MdSpr;

		/// <summary>
		/// default_title_width becomes the title's width in pixels (0 without a title).
		/// </summary>
		public override ButtonSkin setTitle(string str)
		{
			base.setTitle(str);
			this.default_title_width = this.DefaultTitleChr.DrawScaleStringTo(null, str, 0f, 0f, 1f, 1f, ALIGN.LEFT, ALIGNY.BOTTOM, false, 0f, 0f, null);
			return this;
		}
		public override ButtonSkin Fine()
		{
			base.Fine();
			this.Md.clear(false, false);
			this.MdSpr.clear(false, false);
			if (this.alpha > 0f)
			{
				float wpx = this.swidth;
				float hpx = this.sheight;
				float left = -wpx / 2f;
				float minval = this.Meter.minval;
				float range = this.Meter.maxval - minval;
				if (this.isHovered())
				{
					this.Md.Col = this.colA(0x3388BCFFU);
					this.Md.Rect(0f, 0f, wpx + 8f, hpx + 4f, false);
				}
				this.Md.Col = this.colA(0xFFBCBEC5U);
				this.Md.RectBL(left, -1f, wpx, 2f, false);
				int count = this.Meter.getStepCount();
				for (int i = 0; i < count; i++)
				{
					float val = minval + this.Meter.valintv * i;
					float ratio = (this.Meter.fnBtnMeterLine != null) ? this.Meter.fnBtnMeterLine(this.Meter, i, val) : ((i == 0 || i == count - 1) ? 1f : 0.5f);
					if (ratio > 0f)
					{
						float x = left + ((range > 0f) ? (wpx * (val - minval) / range) : 0f);
						this.Md.RectBL(x - 0.5f, -hpx * 0.5f * ratio, 1f, hpx * ratio, false);
					}
				}
				float kx = left + ((range > 0f) ? (wpx * (this.Meter.getValue() - minval) / range) : 0f);
				this.Md.Col = this.colA(this.isPushed() ? 0xFF726AB6U : (this.isHovered() ? 0xFF88BCFFU : 0xFFFFFFFFU));
				this.Md.Rect(kx, 0f, 6f, hpx, false);
				this.MdSpr.Col = this.colA(0xFFFFFFFFU);
				if (this.default_title_width > 0f)
				{
					this.DrawTitleSprite(this.MdSpr, left - ButtonSkinMeterNormal.TITLE_MARGIN - this.default_title_width / 2f, this.DefaultTitleChr.ch * 0.5f, 1f);
				}
				this.DefaultTitleChr.DrawScaleStringTo(this.MdSpr, X.IntR(this.Meter.getValue()).ToString(), -left + ButtonSkinMeterNormal.TITLE_MARGIN, 0f, 1f, 1f, ALIGN.LEFT, ALIGNY.MIDDLE, false, 0f, 0f, null);
			}
			this.Md.updateForMeshRenderer(false);
			this.MdSpr.updateForMeshRenderer(false);
			return this;
		}
		/// <summary>
		/// Draws the title centred on x with its top at y.
		/// </summary>
		protected virtual void DrawTitleSprite(MeshDrawer MdSpr, float x, float y, float scale = 1)
		{
			this.DefaultTitleChr.DrawScaleStringTo(MdSpr, this.title, x, y - this.DefaultTitleChr.ch * scale, scale, scale, ALIGN.CENTER, ALIGNY.BOTTOM, false, 0f, 0f, null);
		}
	}
}
