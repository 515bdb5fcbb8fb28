/*
 * Holds one mutable Color32 and gives chainable setters, blending and HSV conversion. These write
 * into C in place, so a single instance can be reused across calls. Static helpers convert between
 * 0xAARRGGBB codes, Color32 values and hex text.
 */
using UnityEngine;

namespace XX
{
	/// <summary>
	/// A reusable colour: every setter changes C in place and returns this for chaining. Integer
	/// codes are 0xAARRGGBB; float channels run 0..255.
	/// </summary>
	public class C32
	{
		public Color32 C;

		public static Color32 codeToColor32(uint c)
		{
			// The alpha comes from the top byte, then red, green and blue. For example, 0x80FF0000
			// gives r 255, g 0, b 0, a 128.
			return new Color32((byte)((c >> 16) & 255U), (byte)((c >> 8) & 255U), (byte)(c & 255U), (byte)((c >> 24) & 255U));
		}

		public static Color32 d2c(uint c)
		{
			return C32.codeToColor32(c);
		}

		public static string Color32ToCodeText(Color32 c)
		{
			// Writes eight hex digits in AARRGGBB order with no prefix, the reverse of
			// codeToColor32.
			return c.a.ToString("X2") + c.r.ToString("X2") + c.g.ToString("X2") + c.b.ToString("X2");
		}

		public C32()
		{
			// A new C32 starts as opaque white.
			this.White();
		}

		public C32(Color32 c)
		{
			this.C = c;
		}

		public byte r
		{
			get
			{
				return this.C.r;
			}
		}

		public byte g
		{
			get
			{
				return this.C.g;
			}
		}

		public byte b
		{
			get
			{
				return this.C.b;
			}
		}

		public byte a
		{
			get
			{
				return this.C.a;
			}
		}

		private static byte toByte(float v)
		{
			// Out-of-range channel values are clamped by X.MMX to 0..255, so 300 becomes 255 and
			// -5 becomes 0.
			return (byte)X.MMX(0, X.IntR(v), 255);
		}

		public C32 Set(uint c)
		{
			this.C = C32.codeToColor32(c);
			return this;
		}

		public C32 Set(C32 c)
		{
			this.C = c.C;
			return this;
		}

		public C32 Set(Color32 c)
		{
			this.C = c;
			return this;
		}

		public C32 Set(float r, float g, float b, float a)
		{
			this.C = new Color32(C32.toByte(r), C32.toByte(g), C32.toByte(b), C32.toByte(a));
			return this;
		}

		public void Set2(float r, float g, float b, float a)
		{
			this.Set(r, g, b, a);
		}

		public C32 setA1(float a)
		{
			// setA1 takes alpha as 0..1, while setA takes it as 0..255.
			this.C.a = C32.toByte(a * 255f);
			return this;
		}

		public C32 setA(float a)
		{
			this.C.a = C32.toByte(a);
			return this;
		}

		public C32 mulA(float a)
		{
			// For example, an alpha of 200 with a = 0.5 becomes 100.
			this.C.a = C32.toByte(this.C.a * a);
			return this;
		}

		public C32 White()
		{
			this.C = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
			return this;
		}

		public C32 Black()
		{
			this.C = new Color32(0, 0, 0, byte.MaxValue);
			return this;
		}

		/// <summary>
		/// Hue in degrees (wraps), saturation and value in 0..100; alpha is kept.
		/// </summary>
		public C32 HSV(float h, float s, float v)
		{
			// A worked case: h -30 becomes 330, so hh is 5.5, i is 5 and f is 0.5. With s and v
			// both 100, p is 0, q is 0.5 and t is 0.5. Case 5 then gives r 1, g 0 and b 0.5, which
			// scale to 255, 0 and 127.5 before rounding.
			h %= 360f;
			if (h < 0f)
			{
				h += 360f;
			}
			s = X.MMX(0f, s, 100f) / 100f;
			v = X.MMX(0f, v, 100f) / 100f;
			float hh = h / 60f;
			int i = X.Int(hh) % 6;
			float f = hh - X.Int(hh);
			float p = v * (1f - s);
			float q = v * (1f - s * f);
			float t = v * (1f - s * (1f - f));
			float r;
			float g;
			float b;
			switch (i)
			{
			case 0:
				r = v;
				g = t;
				b = p;
				break;
			case 1:
				r = q;
				g = v;
				b = p;
				break;
			case 2:
				r = p;
				g = v;
				b = t;
				break;
			case 3:
				r = p;
				g = q;
				b = v;
				break;
			case 4:
				r = t;
				g = p;
				b = v;
				break;
			default:
				r = v;
				g = p;
				b = q;
				break;
			}
			// The current alpha is passed back in, so HSV never changes transparency.
			return this.Set(r * 255f, g * 255f, b * 255f, this.C.a);
		}

		public C32 blend(C32 c, float level)
		{
			return this.blend(c.C, level);
		}

		public C32 blend(uint c, float level)
		{
			return this.blend(C32.codeToColor32(c), level);
		}

		public C32 blend(Color32 c, float level)
		{
			return this.blend(c.r, c.g, c.b, c.a, level);
		}

		/// <summary>
		/// Moves each channel toward the given one: level 0 keeps this colour, 1 gives the other.
		/// </summary>
		public C32 blend(float r, float g, float b, float a, float level)
		{
			return this.Set(X.NAIBUN_I(this.C.r, r, level), X.NAIBUN_I(this.C.g, g, level), X.NAIBUN_I(this.C.b, b, level), X.NAIBUN_I(this.C.a, a, level));
		}
	}

	/// <summary>
	/// Lets a uint code convert itself, as in 0xFF000000U.d2c().
	/// </summary>
	public static class C32Extensions
	{
		public static Color32 d2c(this uint c)
		{
			return C32.codeToColor32(c);
		}
	}
}
