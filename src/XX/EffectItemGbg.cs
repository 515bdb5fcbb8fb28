using System.Collections.Generic;
using UnityEngine;
namespace XX
{
	/// <summary>
	/// The named effects drawn into the background bitmap (EffectGbg.setEGbg); positions and sizes
	/// are in bitmap pixels.
	/// </summary>
	public static class EffectItemGbg
	{
		public static readonly Dictionary<string, EffectItem.Def> ODef = new Dictionary<string, EffectItem.Def>();
		public static void initEffectItemGbg()
		{
			EffectItemGbg.ODef["prepare_star"] = new EffectItem.Def(new FnEffectRun(EffectItemGbg.fnRunPrepareStar), 0);
			EffectItemGbg.ODef["get_star_l"] = new EffectItem.Def(new FnEffectRun(EffectItemGbg.fnRunGetStarL), 24);
			EffectItemGbg.ODef["hanabi"] = new EffectItem.Def(new FnEffectRun(EffectItemGbg.fnRunHanabi), 0);
			EffectItemGbg.ODef["efb_basic"] = new EffectItem.Def(new FnEffectRun(EffectItemGbg.fnRunEfbBasic), 0);
		}
		/// <summary>
		/// c (0xAARRGGBB) with its alpha multiplied by alpha (0..1).
		/// </summary>
		private static Color32 col(uint c, float alpha)
		{
			Color32 color = C32.codeToColor32(c);
			color.a = (byte)X.IntR((float)color.a * X.ZLINE(alpha, 1f));
			return color;
		}
		/// <summary>
		/// z: the kind of the object about to drop (GM.OBJ); a blinking bar at the top of its
		/// column that grows until it drops.
		/// </summary>
		private static bool fnRunPrepareStar(EffectItem E)
		{
			EffectGbg effectGbg = (EffectGbg)E.EF;
			int kind = (int)E.z;
			uint c;
			if (kind >= 1000)
			{
				c = 0xFF80FFA0U;
			}
			else if (kind == 1 || kind == 2)
			{
				c = 0xFFFF5050U;
			}
			else if (kind == 3)
			{
				c = 0xFFFFFFC0U;
			}
			else
			{
				c = 0xFFFFE066U;
			}
			Color32 color = EffectItemGbg.col(c, ((int)E.af / 4 % 2 == 0) ? 1f : 0.5f);
			int x = X.IntR(E.x);
			int y = X.Mn<int>(X.IntR(E.y), effectGbg.bmh - 1);
			int len = 1 + (int)(3f * E.tz);
			for (int i = 0; i < len; i++)
			{
				effectGbg.Dot(x, y - i, color);
			}
			return true;
		}
		/// <summary>
		/// A ring of dots growing from the caught big star.
		/// </summary>
		private static bool fnRunGetStarL(EffectItem E)
		{
			EffectGbg effectGbg = (EffectGbg)E.EF;
			float r = 1f + 6f * X.ZSIN(E.tz, 1f);
			Color32 color = EffectItemGbg.col(0xFFFFF0A0U, 1f - E.tz);
			for (int i = 0; i < 12; i++)
			{
				float agR = X.PI2 * (float)i / 12f;
				effectGbg.Dot(X.IntR(E.x + X.Cos(agR) * r), X.IntR(E.y + X.Sin(agR) * r), color);
			}
			return true;
		}
		/// <summary>
		/// A firework: a spark at first, then a ring of dots in a colour of its own.
		/// </summary>
		private static bool fnRunHanabi(EffectItem E)
		{
			EffectGbg effectGbg = (EffectGbg)E.EF;
			uint[] Acol = new uint[] { 0xFFFF8080U, 0xFFFFE080U, 0xFF80C0FFU, 0xFFC0FF80U, 0xFFFF80FFU };
			Color32 color = EffectItemGbg.col(Acol[(int)(E.ran % (uint)Acol.Length)], 1f);
			int x = X.IntR(E.x);
			int y = X.IntR(E.y);
			if (E.af < 1f)
			{
				effectGbg.Dot(x, y, color);
				return true;
			}
			float r = 1f + E.af * 1.2f;
			float agR0 = X.PI2 * X.RAN(E.ran, 3);
			for (int i = 0; i < 8; i++)
			{
				float agR = agR0 + X.PI2 * (float)i / 8f;
				effectGbg.Dot(X.IntR((float)x + X.Cos(agR) * r), X.IntR((float)y + X.Sin(agR) * r), color);
			}
			return true;
		}
		/// <summary>
		/// The night sky: x, y the bitmap size, z the morning level that fades it, time the stage
		/// progress (0-1024) that moves the moon across; it twinkles one step a beat and never ends.
		/// </summary>
		private static bool fnRunEfbBasic(EffectItem E)
		{
			EffectGbg effectGbg = (EffectGbg)E.EF;
			int w = (int)E.x;
			int h = (int)E.y;
			float night = 1f - E.z;
			for (int i = 0; i < 14; i++)
			{
				uint ran = X.GETRAN2((int)(E.ran & 65535U) + i * 7, 5 + i);
				int x = (int)(X.RAN(ran, 1) * (float)w);
				int y = h - 1 - (int)(X.RAN(ran, 2) * (float)h * 0.6f);
				float lv = 0.35f + 0.35f * X.Sin(E.af * 0.9f + (float)i * 2.1f);
				effectGbg.Dot(x, y, EffectItemGbg.col(0xFFFFFFE0U, lv * night));
			}
			float prog = (float)E.time / 1024f;
			int mx = X.IntR(prog * (float)(w + 3)) - 2;
			int my = X.IntR((float)h * (0.55f + 0.3f * X.Sin(X.PI * prog)));
			Color32 color = EffectItemGbg.col(0xFFFFF4C0U, 1f - 0.7f * E.z);
			effectGbg.Dot(mx, my, color);
			effectGbg.Dot(mx + 1, my, color);
			effectGbg.Dot(mx, my - 1, color);
			effectGbg.Dot(mx + 1, my - 1, color);
			return true;
		}
	}
}
