// Stand-in for Unity's Color: components from 0 to 1.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Holds RGBA floats and converts to Color32 by clamping to 0–1 and rounding.
	/// </summary>
	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		private static byte To255(float f)
		{
			return (byte)Math.Round(Math.Clamp(f, 0f, 1f) * 255f);
		}

		public static implicit operator Color32(Color c)
		{
			return new Color32(To255(c.r), To255(c.g), To255(c.b), To255(c.a));
		}
	}
}
