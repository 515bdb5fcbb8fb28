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
			return new Color32((byte)((c >> 16) & 255U), (byte)((c >> 8) & 255U), (byte)(c & 255U), (byte)((c >> 24) & 255U));
		}

		public static Color32 d2c(uint c)
		{
			return C32.codeToColor32(c);
		}

		public static string Color32ToCodeText(Color32 c)
		{
			return c.a.ToString("X2") + c.r.ToString("X2") + c.g.ToString("X2") + c.b.ToString("X2");
		}

		public C32()
		{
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
			this.C.a = C32.toByte((float)this.C.a * a);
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
			h %= 360f;
			if (h < 0f)
			{
				h += 360f;
			}
			s = X.MMX(0f, s, 100f) / 100f;
			v = X.MMX(0f, v, 100f) / 100f;
			float num = h / 60f;
			int num2 = X.Int(num) % 6;
			float num3 = num - (float)X.Int(num);
			float num4 = v * (1f - s);
			float num5 = v * (1f - s * num3);
			float num6 = v * (1f - s * (1f - num3));
			float num7;
			float num8;
			float num9;
			switch (num2)
			{
			case 0:
				num7 = v;
				num8 = num6;
				num9 = num4;
				break;
			case 1:
				num7 = num5;
				num8 = v;
				num9 = num4;
				break;
			case 2:
				num7 = num4;
				num8 = v;
				num9 = num6;
				break;
			case 3:
				num7 = num4;
				num8 = num5;
				num9 = v;
				break;
			case 4:
				num7 = num6;
				num8 = num4;
				num9 = v;
				break;
			default:
				num7 = v;
				num8 = num4;
				num9 = num5;
				break;
			}
			return this.Set(num7 * 255f, num8 * 255f, num9 * 255f, (float)this.C.a);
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
			return this.blend((float)c.r, (float)c.g, (float)c.b, (float)c.a, level);
		}

		/// <summary>
		/// Moves each channel toward the given one: level 0 keeps this colour, 1 gives the other.
		/// </summary>
		public C32 blend(float r, float g, float b, float a, float level)
		{
			return this.Set(X.NAIBUN_I((float)this.C.r, r, level), X.NAIBUN_I((float)this.C.g, g, level), X.NAIBUN_I((float)this.C.b, b, level), X.NAIBUN_I((float)this.C.a, a, level));
		}
	}

	public static class C32Extensions
	{
		public static Color32 d2c(this uint c)
		{
			return C32.codeToColor32(c);
		}
	}
}
