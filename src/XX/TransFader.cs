using System;
using System.Collections.Generic;
using UnityEngine;

namespace XX
{
	/// <summary>
	/// Screen transition of maxt frames drawn into a MeshDrawer (centred on its origin, w x h
	/// pixels) in the MeshDrawer's colour: the shapes of the key cover the screen in the order of the
	/// animation until it is wholly covered.
	/// </summary>
	public class TransFader
	{
		public TransFader(TFKEY key, int maxt, float w, float h, float a4 = 1)
		{
			this.key = key;
			this.maxt = maxt;
			this.w = w;
			this.h = h;
		}

		/// <summary>
		/// Share of the whole time one item (blind, square, star) takes to grow; the items start one
		/// after another over the rest.
		/// </summary>
		public float oneitem_maxt_level = 0.5f;

		private TFKEY key;
		private TFANIM anim;
		private int maxt;
		private int t;
		private float w;
		private float h;
		private float random_level;

		private const float BLIND_W = 48f;
		private const float RECT_W = 56f;
		private const float STAR_W = 96f;

		/// <summary>
		/// Starts the transition: random_level (0..1) shuffles the order of the items, t is the
		/// starting frame.
		/// </summary>
		public void resetAnim(TFANIM anim, bool a1 = false, float random_level = 0, int t = 0)
		{
			this.anim = anim;
			this.random_level = random_level;
			this.t = t;
		}

		/// <summary>
		/// Advances fcnt frames and draws; false once the transition has finished.
		/// </summary>
		public bool redraw(MeshDrawer Md, int fcnt = 1)
		{
			this.t += fcnt;
			this.drawAt(Md, X.ZLINE((float)this.t, (float)this.maxt));
			return this.t < this.maxt;
		}

		/// <summary>
		/// redraw on drawing frames (D) by af frames; other frames only report.
		/// </summary>
		public bool redrawDAF(MeshDrawer Md, bool D, int af)
		{
			if (!D)
			{
				return this.t < this.maxt;
			}
			return this.redraw(Md, af);
		}

		private void drawAt(MeshDrawer Md, float p)
		{
			Color32 C = Md.Col;
			Color32 G0 = Md.ColGrd.C;
			Md.ColGrd.Set(C);
			if (p >= 1f)
			{
				Md.Rect(0f, 0f, this.w, this.h, false);
			}
			else if (p > 0f)
			{
				switch (this.key)
				{
				case TFKEY.SD:
				case TFKEY.SD2:
					this.drawSlide(Md, p);
					break;
				case TFKEY.MOVE_BLIND_2:
					this.drawBlinds(Md, p);
					break;
				default:
					this.drawCells(Md, p, (this.key == TFKEY.RECT56) ? RECT_W : STAR_W);
					break;
				}
			}
			Md.ColGrd.Set(G0);
			Md.updateForMeshRenderer(false);
		}

		// lines a*nx + b*ny + c over the screen (nx, ny 0..1 from the bottom-left) whose maximum
		// gives the order 0..1 in which a point is covered
		private float[][] orderLines()
		{
			switch (this.anim)
			{
			case TFANIM.L2R: return new float[][] { new float[] { 1f, 0f, 0f } };
			case TFANIM.R2L: return new float[][] { new float[] { -1f, 0f, 1f } };
			case TFANIM.T2B: return new float[][] { new float[] { 0f, -1f, 1f } };
			case TFANIM.EXPAND: return new float[][] { new float[] { 2f, 0f, -1f }, new float[] { -2f, 0f, 1f }, new float[] { 0f, 2f, -1f }, new float[] { 0f, -2f, 1f } };
			case TFANIM.ARROW_R: return new float[][] { new float[] { 0.75f, 0.5f, -0.25f }, new float[] { 0.75f, -0.5f, 0.25f } };
			case TFANIM.NANAMEDOOR_TR_BL: return new float[][] { new float[] { -0.5f, -0.5f, 1f } };
			}
			return new float[0][];
		}

		private float order(float x, float y)
		{
			float nx = x / this.w + 0.5f, ny = y / this.h + 0.5f;
			float o = 0f;
			foreach (float[] L in this.orderLines())
			{
				o = Math.Max(o, L[0] * nx + L[1] * ny + L[2]);
			}
			return X.ZLINE(o);
		}

		// progress 0..1 of an item at x, y (pixels)
		private float itemLevel(float p, float x, float y, int index)
		{
			float o = this.order(x, y);
			if (this.random_level > 0f)
			{
				uint r = (uint)(index + 1) * 2654435761u;
				o = o * (1f - this.random_level) + (float)((r >> 8) & 0xFFFF) / 65535f * this.random_level;
			}
			float L = this.oneitem_maxt_level;
			return X.ZLINE(p - o * (1f - L), L);
		}

		// SD, SD2: the part of the screen whose order is at most p; WHOLE fades the whole screen in
		private void drawSlide(MeshDrawer Md, float p)
		{
			if (this.anim != TFANIM.WHOLE)
			{
				this.drawRegion(Md, p);
				return;
			}
			Color32 C = Md.Col;
			Md.Col.a = (byte)(C.a * p);
			Md.Rect(0f, 0f, this.w, this.h, false);
			Md.Col = C;
		}

		private void drawRegion(MeshDrawer Md, float p)
		{
			float hw = this.w / 2f, hh = this.h / 2f;
			List<float[]> APt = new List<float[]>();
			APt.Add(new float[] { -hw, -hh });
			APt.Add(new float[] { hw, -hh });
			APt.Add(new float[] { hw, hh });
			APt.Add(new float[] { -hw, hh });
			foreach (float[] L in this.orderLines())
			{
				// a*nx + b*ny + c <= p in pixels
				float ax = L[0] / this.w, ay = L[1] / this.h, k = (L[0] + L[1]) * 0.5f + L[2] - p;
				APt = TransFader.clipHalf(APt, ax, ay, k);
				if (APt.Count < 3)
				{
					return;
				}
			}
			int n = APt.Count;
			for (int i = 1; i < n - 1; i++)
			{
				Md.Tri(0).Tri(i).Tri(i + 1);
			}
			for (int i = 0; i < n; i++)
			{
				Md.PosD(APt[i][0], APt[i][1], null);
			}
		}

		// the part of a convex polygon where ax * x + ay * y + k <= 0
		private static List<float[]> clipHalf(List<float[]> APt, float ax, float ay, float k)
		{
			List<float[]> R = new List<float[]>();
			int n = APt.Count;
			for (int i = 0; i < n; i++)
			{
				float[] P = APt[i], Q = APt[(i + 1) % n];
				float dp = ax * P[0] + ay * P[1] + k, dq = ax * Q[0] + ay * Q[1] + k;
				if (dp <= 0f)
				{
					R.Add(P);
				}
				if ((dp < 0f && dq > 0f) || (dp > 0f && dq < 0f))
				{
					float r = dp / (dp - dq);
					R.Add(new float[] { P[0] + (Q[0] - P[0]) * r, P[1] + (Q[1] - P[1]) * r });
				}
			}
			return R;
		}

		// strips BLIND_W wide, each widening from its left edge, one after another
		private void drawBlinds(MeshDrawer Md, float p)
		{
			float l0 = -this.w / 2f;
			int m = (int)Math.Ceiling(this.w / BLIND_W);
			for (int i = 0; i < m; i++)
			{
				float l = l0 + i * BLIND_W;
				float lv = this.itemLevel(p, l + BLIND_W / 2f, 0f, i);
				if (lv > 0f)
				{
					Md.RectBL(l, -this.h / 2f, BLIND_W * lv, this.h, false);
				}
			}
		}

		// grid of cells: squares growing from their centre (RECT56) or stars falling into place
		// (SC_STARDROP), each cell filled once its star has landed
		private void drawCells(MeshDrawer Md, float p, float cell)
		{
			int cols = (int)Math.Ceiling(this.w / cell), rows = (int)Math.Ceiling(this.h / cell);
			float l = -this.w / 2f, top = this.h / 2f;
			for (int j = 0; j < rows; j++)
			{
				for (int i = 0; i < cols; i++)
				{
					float cx = l + (i + 0.5f) * cell, cy = top - (j + 0.5f) * cell;
					float lv = this.itemLevel(p, cx, cy, j * cols + i);
					if (lv <= 0f)
					{
						continue;
					}
					if (this.key == TFKEY.RECT56 || lv >= 1f)
					{
						Md.Rect(cx, cy, cell * lv, cell * lv, false);
						continue;
					}
					Md.Star(cx, cy + (1f - lv) * cell, cell * 1.45f * lv, (1f - lv) * X.PI, 5, 0.5f);
				}
			}
		}
	}
}
