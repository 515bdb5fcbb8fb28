using System;
using System.Collections.Generic;
using UnityEngine;

namespace XX
{
	/// <summary>
	/// Bitmap font: one sprite per character, cells cw x ch pixels. Every character advances the
	/// cursor by the cell width times frexible plus marginw; one the font lacks draws nothing.
	/// </summary>
	public class BMListChars
	{
		public BMListChars(int cw, int ch)
		{
			this.cw = cw;
			this.ch = ch;
		}

		public Texture2D texture;
		private float cw;
		public float ch;
		// cursor of the character being drawn (pixels, bottom-left of its cell) and its height
		// scale; the per-character callback may change them
		public float curx;
		public float cury;
		public float curscaley = 1f;
		public float frexible = 1f;
		public int marginw;
		private Dictionary<char, Sprite> OChar = new Dictionary<char, Sprite>();

		// palette of the markup C0..C9
		private static readonly uint[] Apalette = new uint[]
		{
			0xFFFFFFFFu, 0xFF000000u, 0xFFFF4C4Cu, 0xFF5C7CFFu, 0xFF5CE06Cu,
			0xFFFFE85Cu, 0xFF8CE4FFu, 0xFFC77CFFu, 0xFF9A9A9Au, 0xFFFFA040u
		};

		public Sprite getChar(char c)
		{
			Sprite Img;
			return this.OChar.TryGetValue(c, out Img) ? Img : null;
		}

		/// <summary>
		/// Maps the sprites of the sheet at path, in order, to the characters of chars.
		/// </summary>
		public void addResourceA(string path, string chars)
		{
			Sprite[] AImg = Resources.LoadAll<Sprite>(path);
			for (int i = 0; i < chars.Length; i++)
			{
				this.OChar[chars[i]] = AImg[i];
			}
			this.texture = AImg[0].texture;
		}

		private float advance
		{
			get { return this.cw * this.frexible + this.marginw; }
		}

		public float DrawStringTo(MeshDrawer Md, string str, float x, float y, ALIGN align, ALIGNY aligny, bool use_color, float bounds_w, float bounds_h, fnDrawOneCharacterMd fnDraw)
		{
			return this.DrawScaleStringTo(Md, str, x, y, 1f, 1f, align, aligny, use_color, bounds_w, bounds_h, fnDraw);
		}

		/// <summary>
		/// Draws str into Md at sx, sy times the font size, or only measures it when Md is null;
		/// returns the unscaled width of its widest line. use_color: read the colour markup (C0..C9,
		/// C{AARRGGBB}; text between two '\' is taken as it is). bounds_w, bounds_h: the block's
		/// unscaled width and height for the alignment when known (0: measured). fnDraw may move the
		/// cursor, give another MeshDrawer to draw the character in, or return null to skip it.
		/// </summary>
		public float DrawScaleStringTo(MeshDrawer Md, string str, float x, float y, float sx, float sy, ALIGN align, ALIGNY aligny, bool use_color = false, float bounds_w = 0, float bounds_h = 0, fnDrawOneCharacterMd fnDraw = null)
		{
			if (str == null)
			{
				str = string.Empty;
			}
			float adv = this.advance;
			// measure
			int line_cnt = 1;
			float width = 0f;
			int line_chars = 0;
			bool literal = false;
			for (int i = 0; i < str.Length; i++)
			{
				int skip = this.markupLength(str, i, use_color, ref literal);
				if (skip > 0)
				{
					i += skip - 1;
					continue;
				}
				if (str[i] == '\n')
				{
					width = Math.Max(width, this.lineWidth(line_chars, adv));
					line_chars = 0;
					line_cnt++;
					continue;
				}
				line_chars++;
			}
			width = Math.Max(width, this.lineWidth(line_chars, adv));
			if (Md == null)
			{
				return width;
			}
			float bw = ((bounds_w > 0f) ? bounds_w : width) * sx;
			float bh = ((bounds_h > 0f) ? bounds_h : (this.ch * line_cnt)) * sy;
			float left = (align == ALIGN.LEFT) ? x : ((align == ALIGN.CENTER) ? (x - bw / 2f) : (x - bw));
			float top = (aligny == ALIGNY.TOP) ? y : ((aligny == ALIGNY.MIDDLE) ? (y + bh / 2f) : (y + bh));
			// draw
			Color32 ColBase = Md.Col;
			float cx = left;
			float cy = top - this.ch * sy;
			int index = 0;
			int line_index = 0;
			literal = false;
			for (int i = 0; i < str.Length; i++)
			{
				int skip = this.markupLength(str, i, use_color, ref literal);
				if (skip > 0)
				{
					if (skip > 1)
					{
						Md.Col = BMListChars.mulAlpha(BMListChars.markupColor(str, i, skip), ColBase.a);
					}
					i += skip - 1;
					continue;
				}
				char c = str[i];
				if (c == '\n')
				{
					cx = left;
					cy -= this.ch * sy;
					line_index++;
					continue;
				}
				this.curx = cx;
				this.cury = cy;
				this.curscaley = sy;
				// a character the font lacks only advances the cursor; the callback is not asked
				Sprite Img = this.getChar(c);
				MeshDrawer MdUse = (Img == null) ? null : ((fnDraw != null) ? fnDraw(Md, this, c, index, line_index, line_cnt) : Md);
				if (MdUse != null)
				{
					Rect R = Img.rect;
					MdUse.initForImg(Img);
					MdUse.RectBL(this.curx, this.cury + (this.ch * sy - this.ch * this.curscaley) / 2f, R.width * sx, R.height * this.curscaley, false);
				}
				cx += adv * sx;
				index++;
			}
			Md.Col = ColBase;
			return width;
		}

		// length of the colour markup starting at i (0: none); toggles literal on '\'
		private int markupLength(string str, int i, bool use_color, ref bool literal)
		{
			if (!use_color)
			{
				return 0;
			}
			char c = str[i];
			if (c == '\\')
			{
				literal = !literal;
				return 1;
			}
			if (literal || c != 'C' || i + 1 >= str.Length)
			{
				return 0;
			}
			char c1 = str[i + 1];
			if (c1 >= '0' && c1 <= '9')
			{
				return 2;
			}
			int close = (c1 == '{') ? str.IndexOf('}', i + 2) : -1;
			return (close > 0) ? (close - i + 1) : 0;
		}

		private static Color32 markupColor(string str, int i, int len)
		{
			if (len == 2)
			{
				return C32.codeToColor32(BMListChars.Apalette[str[i + 1] - '0']);
			}
			uint code;
			uint.TryParse(str.Substring(i + 2, len - 3), System.Globalization.NumberStyles.HexNumber, null, out code);
			return C32.codeToColor32(code);
		}

		private float lineWidth(int chars, float adv)
		{
			return (chars == 0) ? 0f : (adv * chars - this.marginw);
		}

		private static Color32 mulAlpha(Color32 C, byte a)
		{
			C.a = (byte)(C.a * a / 255);
			return C;
		}
	}

	public delegate MeshDrawer fnDrawOneCharacterMd(MeshDrawer Md, BMListChars Chr, char the_char, int index, int line_index, int line_cnt);
}
