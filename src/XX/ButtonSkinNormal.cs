/*
 * Draws a raised button face with a drop shadow, an optional icon and a centred title, rebuilt in
 * full on each Fine. The shadow and the face are the same rectangle drawn twice, with Md's base
 * shifted between the two draws and restored afterwards. The title mesh copies the face's shifted
 * base, so the text moves with the face.
 */
namespace XX
{
	/// <summary>
	/// A face with a drop shadow and the title in ChrM. _w and _h are in pixels (0: the default
	/// size); mini makes the small variant.
	/// </summary>
	public class ButtonSkinNormal : ButtonSkin
	{
		public ButtonSkinNormal(aBtn _B, float _w, float _h, bool mini = false)
			: base(_B, ((_w > 0f) ? _w : (mini ? 40f : 120f)) / IN.ppu, ((_h > 0f) ? _h : (mini ? 19f : 28f)) / IN.ppu)
		{
			this.Chr = MTRX.getChrs("ChrM");
			this.Md = this.makeMesh(null);
			this.MdTitle = this.makeMesh(MTRX.blend2Mtr(BLEND.NORMAL, this.Chr.texture));
			this.shadow_shift = (mini ? 1f : 3f) / IN.ppu;
			// Hovered and pushed are the states in which Fine runs on every frame; the pulsing
			// hover outline needs this to animate.
			this.fine_continue_flags = ButtonSkin.FINE_HOVERED | ButtonSkin.FINE_PUSHED;
		}
		protected MeshDrawer Md;
		protected MeshDrawer MdTitle;
		protected BMListChars Chr;
		protected float shadow_shift;
		public uint base_color = 0xFFE9E9E9U;
		/// <summary>
		/// When false, Fine leaves Md's mesh unsent, so the caller must call updateForMeshRenderer
		/// on Md itself.
		/// </summary>
		public bool auto_update = true;

		public override ButtonSkin Fine()
		{
			base.Fine();
			this.Md.clear(false, false);
			this.MdTitle.clear(false, false);
			if (this.alpha > 0f)
			{
				float wpx = this.swidth;
				float hpx = this.sheight;
				bool pushed_in = this.isPushed() && this.isHovered();
				// The base is shifted by shadow_shift down-right for the shadow. The face is
				// shifted up-left when idle, or onto the shadow when pushed_in, which makes a
				// press look sunk.
				float base_x = this.Md.base_x;
				float base_y = this.Md.base_y;
				this.Md.base_x = base_x + this.shadow_shift;
				this.Md.base_y = base_y - this.shadow_shift;
				this.Md.Col = this.colA(0x66000000U);
				this.Md.Rect(0f, 0f, wpx, hpx, false);
				float s = pushed_in ? this.shadow_shift : (-this.shadow_shift);
				this.Md.base_x = base_x + s;
				this.Md.base_y = base_y - s;
				// Only one face colour applies, in this order: locked, then pushed with the
				// pointer over it, then checked, else base_color.
				uint face = this.base_color;
				if (this.isLocked())
				{
					face = 0xFF888888U;
				}
				else if (pushed_in)
				{
					face = 0xFFB8B8BCU;
				}
				else if (this.B.isChecked())
				{
					face = 0xFFC4F1FFU;
				}
				this.Md.Col = this.colA(face);
				this.Md.Rect(0f, 0f, wpx, hpx, false);
				if (this.isHovered())
				{
					this.Md.Col = this.colA(0xFF88BCFFU, 0.6f + 0.4f * X.COSI(IN.totalframe, 40f));
					this.Md.Box(0f, 0f, wpx, hpx, 2f, false);
				}
				else
				{
					this.Md.Col = this.colA(0xFF3A4860U);
					this.Md.Box(0f, 0f, wpx, hpx, 1f, false);
				}
				if (this.B.isChecked())
				{
					this.Md.Col = this.colA(0xFF726AB6U);
					this.Md.RectBL(-wpx / 2f + 3f, -hpx / 2f + 3f, 3f, hpx - 6f, false);
				}
				if (!string.IsNullOrEmpty(this.meshicon_name))
				{
					this.Md.Col = this.colA(0xFF3A4860U);
					this.Md.MIcon(-wpx / 2f + hpx * 0.5f, 0f, hpx * 0.6f, this.meshicon_name);
				}
				if (!string.IsNullOrEmpty(this.title))
				{
					float tw = this.Chr.DrawScaleStringTo(null, this.title, 0f, 0f, 1f, 1f, ALIGN.CENTER, ALIGNY.MIDDLE, false, 0f, 0f, null);
					// a title wider than the face is drawn smaller
					float scale = (tw > wpx - 6f && tw > 0f) ? X.Mx<float>(0.25f, (wpx - 6f) / tw) : 1f;
					this.MdTitle.base_x = this.Md.base_x;
					this.MdTitle.base_y = this.Md.base_y;
					this.MdTitle.Col = this.colA(this.isLocked() ? 0xFF6A6A6AU : 0xFF2D2C35U);
					this.Chr.DrawScaleStringTo(this.MdTitle, this.title, 0f, 0f, scale, scale, ALIGN.CENTER, ALIGNY.MIDDLE, false, 0f, 0f, null);
				}
				// The base is restored so that the next Fine starts from the unshifted position.
				this.Md.base_x = base_x;
				this.Md.base_y = base_y;
			}
			this.MdTitle.updateForMeshRenderer(false);
			if (this.auto_update)
			{
				this.Md.updateForMeshRenderer(false);
			}
			return this;
		}
	}
}
