using System;
using UnityEngine;

namespace XX
{
	/// <summary>
	/// A w x h Color32 bitmap over a pointer, row 0 at the bottom.
	/// </summary>
	public unsafe class BM
	{
		private Color32* P;
		private int w;
		private int h;

		/// <summary>
		/// Blends C over the pixel at P by its alpha.
		/// </summary>
		public static unsafe void blendPixel(Color32* P, Color32 C, bool f)
		{
			int a = C.a;
			int ia = 255 - a;
			P->r = (byte)((C.r * a + P->r * ia) / 255);
			P->g = (byte)((C.g * a + P->g * ia) / 255);
			P->b = (byte)((C.b * a + P->b * ia) / 255);
			P->a = (byte)(a + P->a * ia / 255);
		}

		public unsafe BM setPointer(Color32* P, int w, int h)
		{
			this.P = P;
			this.w = w;
			this.h = h;
			return this;
		}

		/// <summary>
		/// Fills the rect x, y, w, h with a gradation from C0 to C1 over span rows (TOP2BOTTOM: C0 on
		/// the top row).
		/// </summary>
		public void drawGradationC(GRD grd, int span, int x, int y, int w, int h, Color32 C0, Color32 C1, GRDSHT sht)
		{
			int top = y + h - 1;
			C32 Cb = new C32();
			for (int j = y; j < y + h; j++)
			{
				Color32 C = Cb.Set(C0).blend(C1, Math.Min(1f, (float)(top - j) / (span - 1))).C;
				Color32* Q = this.P + j * this.w + x;
				for (int i = 0; i < w; i++)
				{
					*Q = C;
					Q++;
				}
			}
		}

		/// <summary>
		/// Every pixel becomes channel * mulr..mula / 255 + addr..adda (r, g, b, a), clamped to 0..255.
		/// </summary>
		public void colorShift255(float mulr, float mulg, float mulb, float mula, float addr, float addg, float addb, float adda)
		{
			int n = this.w * this.h;
			Color32* Q = this.P;
			for (int i = 0; i < n; i++)
			{
				Q->r = BM.clamp255(Q->r * mulr / 255f + addr);
				Q->g = BM.clamp255(Q->g * mulg / 255f + addg);
				Q->b = BM.clamp255(Q->b * mulb / 255f + addb);
				Q->a = BM.clamp255(Q->a * mula / 255f + adda);
				Q++;
			}
		}

		private static byte clamp255(float v)
		{
			return (byte)((v <= 0f) ? 0 : ((v >= 255f) ? 255 : (int)v));
		}
	}
}
