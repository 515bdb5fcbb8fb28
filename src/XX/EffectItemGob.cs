using System;
using System.Collections.Generic;
using UnityEngine;
namespace XX
{
	/// <summary>
	/// The named mesh effects (Effect.setE) and particles (Effect.PtcN / PtcST).
	/// </summary>
	public static class EffectItemGob
	{
		private static Dictionary<string, EffectItem.Def> ODef = new Dictionary<string, EffectItem.Def>();
		public static void Regist(string key, FnEffectRun Fn, int maxt = -1)
		{
			EffectItemGob.ODef[key] = new EffectItem.Def(Fn, maxt);
		}
		public static EffectItem.Def getDef(string key)
		{
			EffectItem.Def def;
			if (!EffectItemGob.ODef.TryGetValue(key, out def))
			{
				return null;
			}
			return def;
		}
		/// <summary>
		/// The effects of the title scenes (copyright and title menu).
		/// </summary>
		public static void initEffectItemGobBasic()
		{
			EffectItemGob.Regist("copyright_brighter", new FnEffectRun(EffectItemGob.fnRunCopyrightBrighter), -1);
			EfParticle.Regist(new EfParticle("cr_stars_fill")
			{
				cnt = 10,
				maxt = 120,
				delay = 40,
				agR = 3.1415927f,
				agR_range = 1.8849556f,
				slen_min = 150f,
				slen_max = 450f,
				size_min = 6f,
				size_max = 14f,
				size_end = 0.5f,
				rotspd = 3f,
				fadein = 10,
				col0 = 0xFFFFFFFFU,
				col1 = 0x0088AAFFU
			});
			EfParticle.Regist(new EfParticle("cr_stars_fill_s")
			{
				cnt = 24,
				maxt = 100,
				delay = 60,
				agR = 3.1415927f,
				agR_range = 2.5132742f,
				slen_min = 100f,
				slen_max = 500f,
				size_min = 2f,
				size_max = 5f,
				rotspd = 4f,
				fadein = 6,
				col0 = 0xFFFFF8C0U,
				col1 = 0x00AACCFFU
			});
			EfParticle.Regist(new EfParticle("cr_stars_stroke")
			{
				cnt = 8,
				maxt = 140,
				delay = 30,
				agR = 3.1415927f,
				agR_range = 1.5707964f,
				slen_min = 120f,
				slen_max = 400f,
				size_min = 8f,
				size_max = 16f,
				size_end = 1.4f,
				thick = 1f,
				rotspd = -2f,
				fadein = 12,
				col0 = 0xFFD1CFFFU,
				col1 = 0x00FFFFFFU
			});
			EfParticle.Regist(new EfParticle("cr_stars_fill2")
			{
				cnt = 14,
				maxt = 110,
				delay = 20,
				slen_min = 80f,
				slen_max = 300f,
				size_min = 4f,
				size_max = 12f,
				size_end = 0.4f,
				rotspd = 3f,
				fadein = 8,
				col0 = 0xFFFFFFFFU,
				col1 = 0x00FFDDDDU
			});
			EfParticle.Regist(new EfParticle("cr_stars_stroke2")
			{
				cnt = 8,
				maxt = 100,
				delay = 10,
				slen_min = 100f,
				slen_max = 320f,
				size_min = 10f,
				size_max = 18f,
				size_end = 1.5f,
				thick = 1f,
				rotspd = -2f,
				fadein = 8,
				col0 = 0xFFFFF2FFU,
				col1 = 0x00FFFFFFU
			});
			// Vars: centre x and the reach (units); stars radiate from the centre and twinkle.
			EfParticle.Regist(new EfParticle("title_radiant_stars")
			{
				cnt = 2,
				maxt = 100,
				slen_min = 0.35f,
				slen_max = 1f,
				size_min = 2f,
				size_max = 6f,
				size_end = 0.3f,
				rotspd = 2f,
				fadein = 25,
				col0 = 0xFFFFFFFFU,
				col1 = 0x0099DCFFU,
				setter_intv = 6,
				FnInit = new FnPtcInit(EffectItemGob.fnInitTitleRadiantStars),
				FnExpand = new FnPtcExpand(EffectItemGob.fnExpandReach)
			});
		}
		/// <summary>
		/// The effects of the game scene; GM registers them when it builds the stage.
		/// </summary>
		public static void initEffectItemGob()
		{
			EffectItemGob.Regist("stage_blackout", new FnEffectRun(EffectItemGob.fnRunStageBlackout), -1);
			EffectItemGob.Regist("stage_tutorial", new FnEffectRun(EffectItemGob.fnRunStageTutorial), 270);
			EffectItemGob.Regist("stage_whiteout", new FnEffectRun(EffectItemGob.fnRunStageWhiteout), -1);
			EffectItemGob.Regist("stage_blackin", new FnEffectRun(EffectItemGob.fnRunStageBlackin), -1);
			EffectItemGob.Regist("score_digit", new FnEffectRun(EffectItemGob.fnRunScoreDigit), 45);
			EffectItemGob.Regist("mesh_bomb_explode", new FnEffectRun(EffectItemGob.fnRunMeshBombExplode), -1);
			// z: the radius in pixels.
			EfParticle.Regist(new EfParticle("bomb_explode_circle")
			{
				cnt = 1,
				maxt = 20,
				slen_max = 0f,
				thick = 10f,
				col0 = 0xFFFFC060U,
				col1 = 0x00FF6020U,
				FnDraw = new FnPtcDraw(EffectItemGob.fnDrawRingZ)
			});
			EfParticle.Regist(new EfParticle("bomb_explode_rest")
			{
				cnt = 16,
				maxt = 24,
				delay = 4,
				slen_min = 0.4f,
				slen_max = 1f,
				size_min = 6f,
				size_max = 12f,
				size_end = 0.3f,
				thick = 2f,
				shape = EfParticle.SHAPE.SPARK,
				col0 = 0xFFFFCC80U,
				col1 = 0x00FF2020U,
				FnExpand = new FnPtcExpand(EffectItemGob.fnExpandZ)
			});
			EfParticle.Regist(new EfParticle("drop_star")
			{
				cnt = 8,
				maxt = 30,
				agR = 1.5707964f,
				agR_range = 2.5132742f,
				slen_min = 20f,
				slen_max = 50f,
				gravity = 20f,
				size_min = 3f,
				size_max = 6f,
				rotspd = 4f,
				col0 = 0xFFFFE062U,
				col1 = 0x00FF8000U
			});
			EfParticle.Regist(new EfParticle("drop_item")
			{
				cnt = 8,
				maxt = 30,
				agR = 1.5707964f,
				agR_range = 2.5132742f,
				slen_min = 20f,
				slen_max = 50f,
				gravity = 20f,
				size_min = 2f,
				size_max = 4f,
				shape = EfParticle.SHAPE.CIRCLE,
				col0 = 0xFFB3FFC0U,
				col1 = 0x0040C040U
			});
			EfParticle.Regist(new EfParticle("clear_star")
			{
				cnt = 6,
				maxt = 40,
				agR = 1.5707964f,
				agR_range = 2.1991148f,
				slen_min = 40f,
				slen_max = 100f,
				size_min = 4f,
				size_max = 8f,
				size_end = 0.5f,
				rotspd = 4f,
				col0 = 0xFFFFF080U,
				col1 = 0x00FFA0A0U
			});
			EfParticle.Regist(new EfParticle("clear_star2")
			{
				cnt = 4,
				maxt = 44,
				agR = 1.5707964f,
				agR_range = 2.5132742f,
				slen_min = 50f,
				slen_max = 120f,
				size_min = 6f,
				size_max = 10f,
				thick = 1f,
				rotspd = -3f,
				col0 = 0xFFA0FFFFU,
				col1 = 0x00FFA0FFU
			});
			EfParticle.Regist(new EfParticle("get_star")
			{
				cnt = 8,
				maxt = 22,
				slen_min = 20f,
				slen_max = 50f,
				size_min = 3f,
				size_max = 6f,
				size_end = 0.4f,
				rotspd = 4f,
				col0 = 0xFFFFF060U,
				col1 = 0x00FFB020U
			});
			EfParticle.Regist(new EfParticle("get_star_l")
			{
				cnt = 16,
				maxt = 34,
				delay = 4,
				slen_min = 40f,
				slen_max = 110f,
				size_min = 5f,
				size_max = 10f,
				size_end = 0.4f,
				rotspd = 4f,
				col0 = 0xFFFFFFE0U,
				col1 = 0x00FFD040U
			});
			EfParticle.Regist(new EfParticle("get_item_cure")
			{
				cnt = 10,
				maxt = 30,
				agR = 1.5707964f,
				agR_range = 3.1415927f,
				slen_min = 30f,
				slen_max = 80f,
				size_min = 2f,
				size_max = 4f,
				shape = EfParticle.SHAPE.CIRCLE,
				col0 = 0xFFA0FFA0U,
				col1 = 0x00FF80C0U
			});
			// Vars: x, y, and the point (units) the sparks fly to.
			EfParticle.Regist(new EfParticle("get_item_spdup")
			{
				cnt = 10,
				maxt = 36,
				delay = 10,
				slen_min = 0f,
				slen_max = 24f,
				size_min = 4f,
				size_max = 8f,
				thick = 2f,
				shape = EfParticle.SHAPE.SPARK,
				col0 = 0xFFFFE480U,
				col1 = 0x00FF8000U,
				FnExpand = new FnPtcExpand(EffectItemGob.fnExpandToTarget)
			});
			EfParticle.Regist(new EfParticle("get_item_shield")
			{
				cnt = 1,
				maxt = 24,
				slen_max = 0f,
				size_min = 70f,
				size_max = 70f,
				thick = 4f,
				shape = EfParticle.SHAPE.RING,
				col0 = 0xFFA0F0FFU,
				col1 = 0x0080FFFFU
			});
			// Vars: x, y and the ground line (units); sparkles rise along the whole floor while
			// the shield lasts.
			EfParticle.Regist(new EfParticle("get_item_shield_ground")
			{
				cnt = 4,
				maxt = 40,
				slen_min = 10f,
				slen_max = 30f,
				size_min = 1.5f,
				size_max = 3f,
				shape = EfParticle.SHAPE.CIRCLE,
				fadein = 8,
				col0 = 0xFFA0FFFFU,
				col1 = 0x0080FFFFU,
				setter_intv = 8,
				FnSetterContinue = new Func<bool>(GM.isShieldActive),
				FnInit = new FnPtcInit(EffectItemGob.fnInitGround),
				FnExpand = new FnPtcExpand(EffectItemGob.fnExpandGround)
			});
			// Vars: the bottom line (units); circles rise from it across the screen.
			EfParticle.Regist(new EfParticle("result_bg_circles")
			{
				cnt = 2,
				maxt = 150,
				slen_min = 200f,
				slen_max = 500f,
				size_min = 8f,
				size_max = 40f,
				thick = 2f,
				shape = EfParticle.SHAPE.CIRCLE,
				fadein = 20,
				blend = BLEND.NORMAL,
				col0 = 0x80FFFFFFU,
				col1 = 0x00FFFFFFU,
				setter_intv = 12,
				FnInit = new FnPtcInit(EffectItemGob.fnInitBottomLine),
				FnExpand = new FnPtcExpand(EffectItemGob.fnExpandRise)
			});
			// z: how far (pixels) the stars spread.
			EfParticle.Regist(new EfParticle("rank_star_appear")
			{
				cnt = 12,
				maxt = 70,
				slen_min = 0.5f,
				slen_max = 1f,
				size_min = 6f,
				size_max = 12f,
				size_end = 0.2f,
				rotspd = 5f,
				col0 = 0xFFFFF060U,
				col1 = 0x00FFB020U,
				FnExpand = new FnPtcExpand(EffectItemGob.fnExpandZ)
			});
		}
		private static void fullRect(MeshDrawer Md, uint rgb, float alpha)
		{
			Md.Col = EfParticle.lerpColor(rgb, rgb, 0f);
			Md.Col.a = (byte)X.IntR(255f * X.ZLINE(alpha, 1f));
			Md.Rect(0f, 0f, IN.w, IN.h, false);
		}
		/// <summary>
		/// The copyright screen comes out of black, and its last 130 frames brighten with the glow.
		/// </summary>
		private static bool fnRunCopyrightBrighter(EffectItem E)
		{
			if (E.af < 40f)
			{
				EffectItemGob.fullRect(E.GetMesh(BLEND.NORMAL, true), 0U, 1f - X.ZLINE(E.af, 40f));
			}
			if (E.af >= 420f)
			{
				EffectItemGob.fullRect(E.GetMesh(BLEND.ADD, true), 0x00FFFFFFU, 0.35f * X.ZSIN(E.af - 420f, 130f));
			}
			return true;
		}
		/// <summary>
		/// Black while the tutorial card shows, then the stage fades in.
		/// </summary>
		private static bool fnRunStageBlackout(EffectItem E)
		{
			EffectItemGob.fullRect(E.GetMesh(BLEND.NORMAL, true), 0U, 1f - X.ZSIN(E.af - 120f, (float)(E.maxt - 120)));
			return true;
		}
		/// <summary>
		/// time: the stage number, whose card of GameUI/tutorial is shown.
		/// </summary>
		private static bool fnRunStageTutorial(EffectItem E)
		{
			Sprite sprite = MTR.AStageInitTuto[E.time];
			MeshDrawer mesh = E.GetMesh(MTRX.blend2Mtr(BLEND.NORMAL, sprite), true);
			mesh.Col = MTRX.ColWhite;
			mesh.Col.a = (byte)X.IntR(255f * X.ZLINE(E.af, 20f) * (1f - X.ZLINE(E.af - 200f, 60f)));
			mesh.DrawCen(0f, -20f * (1f - X.ZSIN(E.af, 30f)), sprite);
			return true;
		}
		/// <summary>
		/// z: the highest alpha (0-255); a white flash that rises quickly and fades out.
		/// </summary>
		private static bool fnRunStageWhiteout(EffectItem E)
		{
			float num = (float)E.maxt * 0.2f;
			float num2 = (E.af < num) ? X.ZSIN(E.af, num) : (1f - X.ZLINE(E.af - num, (float)E.maxt - num));
			EffectItemGob.fullRect(E.GetMesh(BLEND.NORMAL, true), 0x00FFFFFFU, E.z / 255f * num2);
			return true;
		}
		private static bool fnRunStageBlackin(EffectItem E)
		{
			EffectItemGob.fullRect(E.GetMesh(BLEND.NORMAL, true), 0U, X.ZLINE(E.af, (float)E.maxt));
			return true;
		}
		/// <summary>
		/// time: the score shown; z: how high (pixels, halved) the number rises.
		/// </summary>
		private static bool fnRunScoreDigit(EffectItem E)
		{
			BMListChars chrs = MTRX.getChrs("ChrL");
			MeshDrawer mesh = E.GetMesh(MTRX.blend2Mtr(BLEND.NORMAL, chrs.texture), true);
			mesh.Col = MTRX.ColWhite;
			mesh.Col.a = (byte)X.IntR(255f * (1f - X.ZLINE(E.af - 27f, 18f)));
			chrs.DrawScaleStringTo(mesh, E.time.ToString(), E.px, E.py + E.z * 0.5f * X.ZSIN(E.af, 30f), 1f, 1f, ALIGN.CENTER, ALIGNY.MIDDLE, false, 0f, 0f, null);
			return true;
		}
		private static bool fnRunMeshBombExplode(EffectItem E)
		{
			MeshDrawer mesh = E.GetMesh(BLEND.ADD, true);
			mesh.Col = EfParticle.lerpColor(0xFFFFFFE0U, 0x00FFA020U, E.tz);
			mesh.Circle(E.px, E.py, 90f * (0.6f + 0.4f * E.tz), 0f, false, 0f, 0f);
			return true;
		}
		private static bool fnInitTitleRadiantStars(EfParticle P, EfParticleVarContainer mde)
		{
			P.y = 0f;
			P.z = mde.Get(1, 0f) * IN.ppu;
			return true;
		}
		private static bool fnInitGround(EfParticle P, EfParticleVarContainer mde)
		{
			P.y = mde.Get(2, P.y);
			return true;
		}
		private static bool fnInitBottomLine(EfParticle P, EfParticleVarContainer mde)
		{
			P.x = 0f;
			P.y = mde.Get(0, 0f);
			return true;
		}
		/// <summary>
		/// Radial, slen being a fraction of the reach z (pixels).
		/// </summary>
		private static bool fnExpandReach(EffectItem E, EfParticle P, float slen, uint ran)
		{
			float num = E.z * (0.1f + 0.9f * X.RAN(ran, 13));
			return EfParticle.fnExpandRadial(E, P, num * (0.3f + 0.7f * slen), ran);
		}
		private static bool fnExpandZ(EffectItem E, EfParticle P, float slen, uint ran)
		{
			return EfParticle.fnExpandRadial(E, P, E.z * slen, ran);
		}
		private static bool fnExpandToTarget(EffectItem E, EfParticle P, float slen, uint ran)
		{
			float num = X.ZSIN2(P.tz, 1f);
			float num2 = P.Vars.Get(2, E.x) * IN.ppu;
			float num3 = P.Vars.Get(3, E.y) * IN.ppu;
			EfParticle.fnExpandRadial(E, P, slen * (1f - num), ran);
			P.px += (num2 - E.px) * num;
			P.py += (num3 - E.py) * num;
			P.agR_cur = (float)Math.Atan2((double)(num3 - E.py), (double)(num2 - E.px));
			return true;
		}
		private static bool fnExpandGround(EffectItem E, EfParticle P, float slen, uint ran)
		{
			P.px = ((float)GM.gamew) * (X.RAN(ran, 15) - 0.5f);
			P.py = E.py + slen;
			return true;
		}
		private static bool fnExpandRise(EffectItem E, EfParticle P, float slen, uint ran)
		{
			P.px = E.px + IN.w * (X.RAN(ran, 15) - 0.5f) + 20f * X.Sin(P.t * 0.05f + X.RAN(ran, 17) * 6.2831855f);
			P.py = E.py + slen;
			return true;
		}
		/// <summary>
		/// A ring growing to the radius z.
		/// </summary>
		private static bool fnDrawRingZ(EffectItem E, EfParticle P, uint ran)
		{
			P.Md.Col = P.getColor();
			P.Md.Circle(P.px, P.py, E.z * X.ZSIN(P.tz, 1f), X.Mx<float>(1f, P.thick * (1f - P.tz)), false, 0f, 0f);
			return true;
		}
	}
}
