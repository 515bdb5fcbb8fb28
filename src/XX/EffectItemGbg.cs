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
			int num = (int)E.z;
			uint num2;
			if (num >= 1000)
			{
				num2 = 0xFF80FFA0U;
			}
			else if (num == 1 || num == 2)
			{
				num2 = 0xFFFF5050U;
			}
			else if (num == 3)
			{
				num2 = 0xFFFFFFC0U;
			}
			else
			{
				num2 = 0xFFFFE066U;
			}
			Color32 color = EffectItemGbg.col(num2, ((int)E.af / 4 % 2 == 0) ? 1f : 0.5f);
			int num3 = X.IntR(E.x);
			int num4 = X.Mn<int>(X.IntR(E.y), effectGbg.bmh - 1);
			int num5 = 1 + (int)(3f * E.tz);
			for (int i = 0; i < num5; i++)
			{
				effectGbg.Dot(num3, num4 - i, color);
			}
			return true;
		}
		/// <summary>
		/// A ring of dots growing from the caught big star.
		/// </summary>
		private static bool fnRunGetStarL(EffectItem E)
		{
			EffectGbg effectGbg = (EffectGbg)E.EF;
			float num = 1f + 6f * X.ZSIN(E.tz, 1f);
			Color32 color = EffectItemGbg.col(0xFFFFF0A0U, 1f - E.tz);
			for (int i = 0; i < 12; i++)
			{
				float num2 = 6.2831855f * (float)i / 12f;
				effectGbg.Dot(X.IntR(E.x + X.Cos(num2) * num), X.IntR(E.y + X.Sin(num2) * num), color);
			}
			return true;
		}
		/// <summary>
		/// A firework: a spark at first, then a ring of dots in a colour of its own.
		/// </summary>
		private static bool fnRunHanabi(EffectItem E)
		{
			EffectGbg effectGbg = (EffectGbg)E.EF;
			uint[] array = new uint[] { 0xFFFF8080U, 0xFFFFE080U, 0xFF80C0FFU, 0xFFC0FF80U, 0xFFFF80FFU };
			Color32 color = EffectItemGbg.col(array[(int)(E.ran % (uint)array.Length)], 1f);
			int num = X.IntR(E.x);
			int num2 = X.IntR(E.y);
			if (E.af < 1f)
			{
				effectGbg.Dot(num, num2, color);
				return true;
			}
			float num3 = 1f + E.af * 1.2f;
			float num4 = 6.2831855f * X.RAN(E.ran, 3);
			for (int i = 0; i < 8; i++)
			{
				float num5 = num4 + 6.2831855f * (float)i / 8f;
				effectGbg.Dot(X.IntR((float)num + X.Cos(num5) * num3), X.IntR((float)num2 + X.Sin(num5) * num3), color);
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
			int num = (int)E.x;
			int num2 = (int)E.y;
			float num3 = 1f - E.z;
			for (int i = 0; i < 14; i++)
			{
				uint num4 = X.GETRAN2((int)(E.ran & 65535U) + i * 7, 5 + i);
				int num5 = (int)(X.RAN(num4, 1) * (float)num);
				int num6 = num2 - 1 - (int)(X.RAN(num4, 2) * (float)num2 * 0.6f);
				float num7 = 0.35f + 0.35f * X.Sin(E.af * 0.9f + (float)i * 2.1f);
				effectGbg.Dot(num5, num6, EffectItemGbg.col(0xFFFFFFE0U, num7 * num3));
			}
			float num8 = (float)E.time / 1024f;
			int num9 = X.IntR(num8 * (float)(num + 3)) - 2;
			int num10 = X.IntR((float)num2 * (0.55f + 0.3f * X.Sin(3.1415927f * num8)));
			Color32 color = EffectItemGbg.col(0xFFFFF4C0U, 1f - 0.7f * E.z);
			effectGbg.Dot(num9, num10, color);
			effectGbg.Dot(num9 + 1, num10, color);
			effectGbg.Dot(num9, num10 - 1, color);
			effectGbg.Dot(num9 + 1, num10 - 1, color);
			return true;
		}
	}
}
