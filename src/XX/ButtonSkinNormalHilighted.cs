/*
 * Draws button skins and bitmap-font text. ButtonSkinNormalHilighted draws a dashed rounded
 * outline over the normal skin, shifted by the shadow offset, while ButtonSkinRadio only changes
 * the doughnut drawn by the check-box skin. ButtonSkinTransparent draws nothing and only keeps a
 * box collider and its own enabled flag. CharShower draws `text_` through a BMListChars into a
 * MeshDrawer. CharCounter builds a zero-padded number string and hands it to the same drawing
 * path. A CharShower draws only after Init has found a character set and a mesh.
 */
using PixelLiner;
using UnityEngine;

namespace XX
{
	public class ButtonSkinNormalHilighted : ButtonSkinNormal
	{
		public ButtonSkinNormalHilighted(aBtn _B, float _w = 0f, float _h = 0f) : base(_B, _w, _h)
		{
			this.fine_continue_flags |= ButtonSkin.FINE_NORMAL | ButtonSkin.FINE_CHECKED | ButtonSkin.FINE_LOCKED;
			this.auto_update = false;
		}
		public override ButtonSkin Fine()
		{
			// A fully transparent skin returns before the base skin or the outline is drawn.
			if (this.alpha == 0f)
			{
				return this;
			}
			base.Fine();
			// The mesh origin is saved here and restored after the outline, so the shadow shift
			// does not leak into later drawing on the same mesh.
			float base_x = this.Md.base_x;
			float base_y = this.Md.base_y;
			// The base colour switches between two values depending on X.ANM of the global frame
			// counter.
			this.base_color = ((X.ANM(IN.totalframe, 2, 15f) == 1) ? 0xFFE9E9E9U : 0xFFC4F1FFU);
			float pad = 0.5f;
			// Converts the size from units to pixels and adds half a pixel. For example, with w =
			// 2 and ppu = 64 the result is 128.5.
			float hpx = this.h * IN.ppu + pad;
			float wpx = this.w * IN.ppu + pad;
			// Only a button that is both pushed and hovered shifts the other way and grows by 8 px
			// on each axis. Every other state moves the origin by -shadow_shift in x and
			// +shadow_shift in y.
			if (!this.isPushed() || !this.isHovered())
			{
				this.Md.base_x -= this.shadow_shift;
				this.Md.base_y += this.shadow_shift;
			}
			else
			{
				this.Md.base_x += this.shadow_shift;
				this.Md.base_y -= this.shadow_shift;
				wpx += 8f;
				hpx += 8f;
			}
			// Hover without push picks the first colour, a push picks the second, and any other
			// state picks the third.
			this.Md.Col = C32.codeToColor32((this.isHovered() && !this.isPushed()) ? 0xFF88BCFFU : (this.isPushed() ? 0xFF7A7A7AU : 0xFF9A86FFU));
			// The dash phase comes from X.ANMP on the frame counter, so it changes from frame to
			// frame.
			this.Md.ButtonKadomaruDashed(0f, 0f, wpx, hpx, X.ANMP(IN.totalframe, 30, 1f), 16, 2f);
			this.Md.base_x = base_x;
			this.Md.base_y = base_y;
			this.Md.updateForMeshRenderer(false);
			return this;
		}
	}

    public class ButtonSkinRadio : ButtonSkinCheckBox
	{
		public ButtonSkinRadio(aBtn _B, float _w = 0f, float _h = 0f) : base(_B, _w, _h)
		{

		}
		protected override void DrawDoughnut(MeshDrawer Md, float pleft, bool black_border)
		{
				// The black-border call passes a smaller radius argument (5.5 against 6) and a
				// larger width argument (3 against 1). Both circles are centred 7 px right of
				// pleft.
				if (black_border)
				{
					Md.Circle(pleft + 7f, 0f, 5.5f, 3f, false, 0f, 0f);
					return;
				}
				Md.Circle(pleft + 7f, 0f, 6f, 1f, false, 0f, 0f);
		}
	}


	public class ButtonSkinTransparent : ButtonSkin
	{
		/// <summary>
		/// The width and height are divided by IN.ppu, so callers pass pixels.
		/// </summary>
		public ButtonSkinTransparent(aBtn _B, float _w = 0f, float _h = 0f) : base(_B, _w / IN.ppu, _h / IN.ppu)
        {

        }
		public override void makeCollider()
		{
			base.makeCollider();
			this.makeCollider2DComponent(ref this.Cl);
			this.Cl.size = new UnityEngine.Vector2(this.w, this.h);
		}
		/// <summary>
		/// The collider is created lazily on the first enable. Disabling a skin that has no
		/// collider does nothing.
		/// </summary>
		public override void enabledCollider(bool f)
		{
			if (f)
			{
				if (this.Cl == null)
				{
					this.makeCollider();
				}
				this.Cl.enabled = true;
				return;
			}
			if (this.Cl == null)
			{
				return;
			}
			this.Cl.enabled = false;
		}
		/// <summary>
		/// The enabled state lives only in this class's own field.
		/// </summary>
		public override bool isEnable()
		{
			return this.enabled;
		}
		protected override void setEnable(bool f)
		{
			this.enabled = f;
		}

		private UnityEngine.BoxCollider2D Cl;
		private bool enabled;
	}

	public class CharCounter : CharShower
	{
		public CharCounter()
		{

		}
		public override void Init(MeshDrawer _Md, string _chr_name)
		{
			// With max_value left at its default of -1 (below min_value 0), digit 3 sets max_value
			// to 999. A larger preset max_value is capped at that value.
			if (this.digit > 0)
			{
				if (this.max_value < this.min_value)
				{
					this.max_value = X.Pow(10f, this.digit) - 1f;
				}
				else
				{
					this.max_value = X.Mn<float>(this.max_value, X.Pow(10f, this.digit) - 1f);
				}
			}
			this.useColor = true;
			// A single space makes `text_` non-empty, so base.Init calls rewriteValue. While
			// fine_flag is still true, that call builds the counter text.
			this.text_ = " ";
			base.Init(_Md, _chr_name);
		}
		public override void rewriteValue()
		{
			if (!this.enabled)
			{
				return;
			}
			// A pending fine_flag rebuilds the counter string instead of drawing the current text.
			if (this.fine_flag)
			{
				this.fine_flag = false;
				this.fineCounter(false);
				return;
			}
			base.rewriteValue();
		}
		public virtual void fineCounter(bool no_rewrite = false)
		{
			this.counter_value = X.Mn<float>(this.max_value, this.counter_value);
			string val = this.counter_value.ToString();
			// For digit 4 and counter_value 42, pad is 2, giving the prefix, then "00" in
			// ColorOut, then "42" in ColorIn, then the suffix. A value longer than digit gets no
			// padding.
			int pad = this.digit - val.Length;
			string str = this.prefix;
			if (pad > 0)
			{
				str = str + "C{" + C32.Color32ToCodeText(this.ColorOut) + "}";
				for (int i = 0; i < pad; i++)
				{
					str += this.character_for_outdigit.ToString();
				}
			}
			str = str + "C{" + C32.Color32ToCodeText(this.ColorIn) + "}";
			str = str + val + "C0" + this.suffix;
			// This must be cleared so that `rewriteValue` below draws the text instead of calling
			// `fineCounter` again. The field is set directly, since the setter would draw too.
			this.fine_flag = false;
			this.text_ = str;
			// With no_rewrite set, the string is only stored and is drawn on the next
			// rewriteValue.
			if (!no_rewrite)
			{
				this.rewriteValue();
			}
		}
		public float get_counter_value()
		{
			return this.counter_value;
		}
		public int digit;
		public float counter_value;
		public float min_value;
		public float max_value = -1f;
		public char character_for_outdigit = '0';
		public UnityEngine.Color32 ColorIn = new UnityEngine.Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
		public UnityEngine.Color32 ColorOut = new UnityEngine.Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, 40);
		public string prefix = string.Empty;
		public string suffix = string.Empty;
		public bool fine_flag = true;
	}
	

	public class CharShower
	{
		public CharShower()
		{

		}
		public virtual void Init(MeshDrawer _Md, string _chr_name)
		{
			// An empty name keeps the current Chr. If no Chr is found, Init returns before Md is
			// assigned.
			if (_chr_name != string.Empty)
			{
				this.Chr = MTRX.getChrs(_chr_name);
			}
			if (this.Chr == null)
			{
				X.de("BMListChars が不明: " + _chr_name, null);
				return;
			}
			if (_Md != null)
			{
				this.Md = _Md;
			}
			if (this.text_ != string.Empty)
			{
				this.rewriteValue();
			}
		}
		public void Init(MultiMeshRenderer MMRD, string _chr_name)
		{
			if (_chr_name != string.Empty)
			{
				this.Chr = MTRX.getChrs(_chr_name);
			}
			if (this.Chr == null)
			{
				X.de("BMListChars が不明: " + _chr_name, null);
				return;
			}
			// Passing an empty name to the virtual Init keeps the Chr that was just loaded.
			this.Init(MMRD.Make(MTRX.blend2Mtr(BLEND.NORMAL, this.Chr.texture)), string.Empty);
		}
		public void Init(UnityEngine.GameObject _Gob, string _chr_name)
		{
			if (this.Md == null)
			{
				// This reads Chr.texture before `_chr_name` is resolved, so Chr must already be
				// loaded whenever Md is null.
				UnityEngine.Material rendMtr = MTRX.blend2Mtr(BLEND.NORMAL, this.Chr.texture);
				this.Md = MeshDrawer.prepareMeshRenderer(_Gob, rendMtr, 0f, -1);
			}
			this.Init(this.Md, _chr_name);
		}
		public virtual void rewriteValue()
		{
			if (this.Md == null)
			{
				return;
			}
			// With no_clear_on_rewrite set, this draw is appended to whatever the mesh already
			// holds. The mesh is then not pushed to its renderer here.
			if (!this.no_clear_on_rewrite)
			{
				this.Md.clear(false, false);
			}
			if (this.useColor)
			{
				this.Md.White();
			}
			// The width returned by the draw is kept for the swidth property.
			this.swidth_ = this.Chr.DrawScaleStringTo(this.Md, this.text_, this.base_px_x, this.base_px_y, this.scale, this.scale, this.alignX, this.alignY, this.useColor, this.bounds_w, this.bounds_h, this.fnDrawOnBMList);
			if (!this.no_clear_on_rewrite)
			{
				this.Md.updateForMeshRenderer(true);
			}
		}
		public MeshDrawer get_Md()
		{
			return this.Md;
		}
		public string text
		{
			get
			{
				return this.text_;
			}
			set
			{
				this.text_ = value;
				// Assigning an empty string stores it without redrawing, so glyphs drawn earlier
				// stay on the mesh.
				if (this.text_ != string.Empty && this.Md != null)
				{
					this.rewriteValue();
				}
			}
		}
		public float base_x
		{
			get
			{
				// The conversion uses the mesh's ppu, so Md must be set before base_x is read or
				// written.
				return this.base_px_x / this.Md.get_ppu();
			}
			set
			{
				this.base_px_x = value * this.Md.get_ppu();
			}
		}
		public float base_y
		{
			get
			{
				return this.base_px_y / this.Md.get_ppu();
			}
			set
			{
				this.base_px_y = value * this.Md.get_ppu();
			}
		}
		public float Md_base_x
		{
			get
			{
				return this.Md.base_x;
			}
			set
			{
				this.Md.base_x = value;
			}
		}
		public float Md_base_y
		{
			get
			{
				return this.Md.base_y;
			}
			set
			{
				this.Md.base_y = value;
			}
		}
		public float Md_base_px_x
		{
			get
			{
				return this.Md.base_px_x;
			}
			set
			{
				this.Md.base_px_x = value;
			}
		}
		public float Md_base_px_y
		{
			get
			{
				return this.Md.base_px_y;
			}
			set
			{
				this.Md.base_px_y = value;
			}
		}
		public float swidth
		{
			get
			{
				// The stored width is scaled by `scale` on each read.
				return this.swidth_ * this.scale;
			}
		}
		public float sheight
		{
			get
			{
				return this.Chr.ch * this.scale;
			}
		}
		public ALIGN alignX;
		public ALIGNY alignY = ALIGNY.BOTTOM;
		public bool useColor;
		public fnDrawOneCharacterMd fnDrawOnBMList;
		public bool enabled = true;
		public bool no_clear_on_rewrite;
		protected BMListChars Chr;
		protected MeshDrawer Md;
		protected string text_ = string.Empty;
		public float base_px_x;
		public float base_px_y;
		protected string chrName = "ChrL";
		private float bounds_w;
		private float bounds_h;
		private float swidth_;
		public float scale = 1f;
	}
}
