namespace XX
{
	/// <summary>
	/// A 14 px mark at the left (DrawDoughnut), filled with a dot when checked, and the title in
	/// ChrM after it. _w and _h are in pixels (0: as wide as the title needs, 20 px high).
	/// </summary>
	public abstract class ButtonSkinCheckBox : ButtonSkin
	{
		private const float MARK_W = 14f;
		private const float TITLE_MARGIN = 6f;

		public ButtonSkinCheckBox(aBtn _B, float _w, float _h) : base(_B, _w / IN.ppu, ((_h > 0f) ? _h : 20f) / IN.ppu)
		{
			this.Chr = MTRX.getChrs("ChrM");
			this.Md = this.makeMesh(null);
			this.MdTitle = this.makeMesh(MTRX.blend2Mtr(BLEND.NORMAL, this.Chr.texture));
			if (_w <= 0f)
			{
				float tw = this.Chr.DrawScaleStringTo(null, this.title, 0f, 0f, 1f, 1f, ALIGN.LEFT, ALIGNY.MIDDLE, false, 0f, 0f, null);
				this.w = (ButtonSkinCheckBox.MARK_W + ButtonSkinCheckBox.TITLE_MARGIN * 2f + tw) / IN.ppu;
			}
		}
		protected MeshDrawer Md;
		protected MeshDrawer MdTitle;
		protected BMListChars Chr;

		public override ButtonSkin Fine()
		{
			base.Fine();
			this.Md.clear(false, false);
			this.MdTitle.clear(false, false);
			if (this.alpha > 0f)
			{
				float wpx = this.swidth;
				float hpx = this.sheight;
				float pleft = -wpx / 2f;
				if (this.isHovered())
				{
					this.Md.Col = this.colA(this.isPushed() ? 0x5588BCFFU : 0x3388BCFFU);
					this.Md.Rect(0f, 0f, wpx, hpx, false);
				}
				this.Md.Col = this.colA(0xFF2D2C35U);
				this.DrawDoughnut(this.Md, pleft, true);
				this.Md.Col = this.colA(this.isHovered() ? 0xFF88BCFFU : 0xFFFFFFFFU);
				this.DrawDoughnut(this.Md, pleft, false);
				if (this.B.isChecked())
				{
					this.Md.Col = this.colA(0xFFC4F1FFU);
					this.Md.Circle(pleft + ButtonSkinCheckBox.MARK_W / 2f, 0f, 2.5f, 0f, false, 0f, 0f);
				}
				this.MdTitle.Col = this.colA(this.B.isChecked() ? 0xFFC4F1FFU : 0xFFFFFFFFU);
				this.Chr.DrawScaleStringTo(this.MdTitle, this.title, pleft + ButtonSkinCheckBox.MARK_W + ButtonSkinCheckBox.TITLE_MARGIN, 0f, 1f, 1f, ALIGN.LEFT, ALIGNY.MIDDLE, false, 0f, 0f, null);
			}
			this.Md.updateForMeshRenderer(false);
			this.MdTitle.updateForMeshRenderer(false);
			return this;
		}
		/// <summary>
		/// The mark's outline centred 7 px right of pleft: the thick dark border, or the thin light
		/// line over it.
		/// </summary>
		protected abstract void DrawDoughnut(MeshDrawer Md, float pleft, bool black_border);
	}
}
