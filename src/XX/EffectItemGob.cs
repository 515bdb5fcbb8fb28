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
		public static readonly Dictionary<string, EffectItem.Def> ODef = new Dictionary<string, EffectItem.Def>();
		/// <summary>
		/// The effects of the title scenes (copyright and title menu).
		/// </summary>
		public static void initEffectItemGobBasic()
		{
			EffectItemGob.ODef["copyright_brighter"] = new EffectItem.Def(new FnEffectRun(EffectItemGob.fnRunCopyrightBrighter), 0);
			EfParticle.Regist(new EfParticle("cr_stars_fill", 10, 120, 150f, 450f, 6f, 14f, 0xFFFFFFFFU, 0x0088AAFFU)
			{
				delay = 40,
				agR = X.PI,
				agR_range = 1.8849556f,
				size_end = 0.5f,
				rotspd = 3f,
				fadein = 10
			});
			EfParticle.Regist(new EfParticle("cr_stars_fill_s", 24, 100, 100f, 500f, 2f, 5f, 0xFFFFF8C0U, 0x00AACCFFU)
			{
				delay = 60,
				agR = X.PI,
				agR_range = 2.5132742f,
				rotspd = 4f,
				fadein = 6
			});
			EfParticle.Regist(new EfParticle("cr_stars_stroke", 8, 140, 120f, 400f, 8f, 16f, 0xFFD1CFFFU, 0x00FFFFFFU)
			{
				delay = 30,
				agR = X.PI,
				agR_range = 1.5707964f,
				size_end = 1.4f,
				thick = 1f,
				rotspd = -2f,
				fadein = 12
			});
			EfParticle.Regist(new EfParticle("cr_stars_fill2", 14, 110, 80f, 300f, 4f, 12f, 0xFFFFFFFFU, 0x00FFDDDDU)
			{
				delay = 20,
				size_end = 0.4f,
				rotspd = 3f,
				fadein = 8
			});
			EfParticle.Regist(new EfParticle("cr_stars_stroke2", 8, 100, 100f, 320f, 10f, 18f, 0xFFFFF2FFU, 0x00FFFFFFU)
			{
				delay = 10,
				size_end = 1.5f,
				thick = 1f,
				rotspd = -2f,
				fadein = 8
			});
			// Vars: centre x and the reach (units); stars radiate from the centre and twinkle.
			EfParticle.Regist(new EfParticle("title_radiant_stars", 2, 100, 0.35f, 1f, 2f, 6f, 0xFFFFFFFFU, 0x0099DCFFU)
			{
				size_end = 0.3f,
				rotspd = 2f,
				fadein = 25,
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
			EffectItemGob.ODef["stage_blackout"] = new EffectItem.Def(new FnEffectRun(EffectItemGob.fnRunStageBlackout), 0);
			EffectItemGob.ODef["stage_tutorial"] = new EffectItem.Def(new FnEffectRun(EffectItemGob.fnRunStageTutorial), 270);
			EffectItemGob.ODef["stage_whiteout"] = new EffectItem.Def(new FnEffectRun(EffectItemGob.fnRunStageWhiteout), 0);
			EffectItemGob.ODef["stage_blackin"] = new EffectItem.Def(new FnEffectRun(EffectItemGob.fnRunStageBlackin), 0);
			EffectItemGob.ODef["score_digit"] = new EffectItem.Def(new FnEffectRun(EffectItemGob.fnRunScoreDigit), 45);
			EffectItemGob.ODef["mesh_bomb_explode"] = new EffectItem.Def(new FnEffectRun(EffectItemGob.fnRunMeshBombExplode), 0);
			// z: the radius in pixels.
			EfParticle.Regist(new EfParticle("bomb_explode_circle", 1, 20, 0f, 0f, 0f, 0f, 0xFFFFC060U, 0x00FF6020U)
			{
				thick = 10f,
				FnDraw = new FnPtcDraw(EffectItemGob.fnDrawRingZ)
			});
			EfParticle.Regist(new EfParticle("bomb_explode_rest", 16, 24, 0.4f, 1f, 6f, 12f, 0xFFFFCC80U, 0x00FF2020U)
			{
				delay = 4,
				size_end = 0.3f,
				thick = 2f,
				shape = EfParticle.SHAPE.SPARK,
				FnExpand = new FnPtcExpand(EffectItemGob.fnExpandZ)
			});
			EfParticle.Regist(new EfParticle("drop_star", 8, 30, 20f, 50f, 3f, 6f, 0xFFFFE062U, 0x00FF8000U)
			{
				agR = 1.5707964f,
				agR_range = 2.5132742f,
				gravity = 20f,
				rotspd = 4f
			});
			EfParticle.Regist(new EfParticle("drop_item", 8, 30, 20f, 50f, 2f, 4f, 0xFFB3FFC0U, 0x0040C040U)
			{
				agR = 1.5707964f,
				agR_range = 2.5132742f,
				gravity = 20f,
				shape = EfParticle.SHAPE.CIRCLE
			});
			EfParticle.Regist(new EfParticle("clear_star", 6, 40, 40f, 100f, 4f, 8f, 0xFFFFF080U, 0x00FFA0A0U)
			{
				agR = 1.5707964f,
				agR_range = 2.1991148f,
				size_end = 0.5f,
				rotspd = 4f
			});
			EfParticle.Regist(new EfParticle("clear_star2", 4, 44, 50f, 120f, 6f, 10f, 0xFFA0FFFFU, 0x00FFA0FFU)
			{
				agR = 1.5707964f,
				agR_range = 2.5132742f,
				thick = 1f,
				rotspd = -3f
			});
			EfParticle.Regist(new EfParticle("get_star", 8, 22, 20f, 50f, 3f, 6f, 0xFFFFF060U, 0x00FFB020U)
			{
				size_end = 0.4f,
				rotspd = 4f
			});
			EfParticle.Regist(new EfParticle("get_star_l", 16, 34, 40f, 110f, 5f, 10f, 0xFFFFFFE0U, 0x00FFD040U)
			{
				delay = 4,
				size_end = 0.4f,
				rotspd = 4f
			});
			EfParticle.Regist(new EfParticle("get_item_cure", 10, 30, 30f, 80f, 2f, 4f, 0xFFA0FFA0U, 0x00FF80C0U)
			{
				agR = 1.5707964f,
				agR_range = X.PI,
				shape = EfParticle.SHAPE.CIRCLE
			});
			// Vars: x, y, and the point (units) the sparks fly to.
			EfParticle.Regist(new EfParticle("get_item_spdup", 10, 36, 0f, 24f, 4f, 8f, 0xFFFFE480U, 0x00FF8000U)
			{
				delay = 10,
				thick = 2f,
				shape = EfParticle.SHAPE.SPARK,
				FnExpand = new FnPtcExpand(EffectItemGob.fnExpandToTarget)
			});
			EfParticle.Regist(new EfParticle("get_item_shield", 1, 24, 0f, 0f, 70f, 70f, 0xFFA0F0FFU, 0x0080FFFFU)
			{
				thick = 4f,
				shape = EfParticle.SHAPE.RING
			});
			// Vars: x, y and the ground line (units); sparkles rise along the whole floor while
			// the shield lasts.
			EfParticle.Regist(new EfParticle("get_item_shield_ground", 4, 40, 10f, 30f, 1.5f, 3f, 0xFFA0FFFFU, 0x0080FFFFU)
			{
				shape = EfParticle.SHAPE.CIRCLE,
				fadein = 8,
				setter_intv = 8,
				FnSetterContinue = new Func<bool>(GM.isShieldActive),
				FnInit = new FnPtcInit(EffectItemGob.fnInitGround),
				FnExpand = new FnPtcExpand(EffectItemGob.fnExpandGround)
			});
			// Vars: the bottom line (units); circles rise from it across the screen.
			EfParticle.Regist(new EfParticle("result_bg_circles", 2, 150, 200f, 500f, 8f, 40f, 0x80FFFFFFU, 0x00FFFFFFU)
			{
				thick = 2f,
				shape = EfParticle.SHAPE.CIRCLE,
				fadein = 20,
				blend = BLEND.NORMAL,
				setter_intv = 12,
				FnInit = new FnPtcInit(EffectItemGob.fnInitBottomLine),
				FnExpand = new FnPtcExpand(EffectItemGob.fnExpandRise)
			});
			// z: how far (pixels) the stars spread.
			EfParticle.Regist(new EfParticle("rank_star_appear", 12, 70, 0.5f, 1f, 6f, 12f, 0xFFFFF060U, 0x00FFB020U)
			{
				size_end = 0.2f,
				rotspd = 5f,
				FnExpand = new FnPtcExpand(EffectItemGob.fnExpandZ)
			});
		}
		/// <summary>
		/// Covers the screen with rgb (0xRRGGBB) at alpha (0..1).
		/// </summary>
		private static void fullRect(EffectItem E, BLEND blend, uint rgb, float alpha)
		{
			MeshDrawer mesh = E.GetMesh(blend);
			mesh.Col = C32.codeToColor32(rgb);
			mesh.Col.a = (byte)X.IntR(255f * X.ZLINE(alpha, 1f));
			mesh.Rect(0f, 0f, IN.w, IN.h, false);
		}
		/// <summary>
		/// The copyright screen comes out of black, and its last 130 frames brighten with the glow.
		/// </summary>
		private static bool fnRunCopyrightBrighter(EffectItem E)
		{
			if (E.af < 40f)
			{
				EffectItemGob.fullRect(E, BLEND.NORMAL, 0U, 1f - X.ZLINE(E.af, 40f));
			}
			if (E.af >= 420f)
			{
				EffectItemGob.fullRect(E, BLEND.ADD, 0x00FFFFFFU, 0.35f * X.ZSIN(E.af - 420f, 130f));
			}
			return true;
		}
		/// <summary>
		/// Black while the tutorial card shows, then the stage fades in.
		/// </summary>
		private static bool fnRunStageBlackout(EffectItem E)
		{
			EffectItemGob.fullRect(E, BLEND.NORMAL, 0U, 1f - X.ZSIN(E.af - 120f, (float)(E.maxt - 120)));
			return true;
		}
		/// <summary>
		/// time: the stage number, whose card of GameUI/tutorial is shown.
		/// </summary>
		private static bool fnRunStageTutorial(EffectItem E)
		{
			Sprite sprite = MTR.AStageInitTuto[E.time];
			MeshDrawer mesh = E.GetMesh(MTRX.blend2Mtr(BLEND.NORMAL, sprite));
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
			float peak = (float)E.maxt * 0.2f;
			float lv = (E.af < peak) ? X.ZSIN(E.af, peak) : (1f - X.ZLINE(E.af - peak, (float)E.maxt - peak));
			EffectItemGob.fullRect(E, BLEND.NORMAL, 0x00FFFFFFU, E.z / 255f * lv);
			return true;
		}
		private static bool fnRunStageBlackin(EffectItem E)
		{
			EffectItemGob.fullRect(E, BLEND.NORMAL, 0U, E.tz);
			return true;
		}
		/// <summary>
		/// time: the score shown; z: how high (pixels, halved) the number rises.
		/// </summary>
		private static bool fnRunScoreDigit(EffectItem E)
		{
			BMListChars chrs = MTRX.getChrs("ChrL");
			MeshDrawer mesh = E.GetMesh(MTRX.blend2Mtr(BLEND.NORMAL, chrs.texture));
			mesh.Col = MTRX.ColWhite;
			mesh.Col.a = (byte)X.IntR(255f * (1f - X.ZLINE(E.af - 27f, 18f)));
			chrs.DrawScaleStringTo(mesh, E.time.ToString(), E.px, E.py + E.z * 0.5f * X.ZSIN(E.af, 30f), 1f, 1f, ALIGN.CENTER, ALIGNY.MIDDLE, false, 0f, 0f, null);
			return true;
		}
		private static bool fnRunMeshBombExplode(EffectItem E)
		{
			MeshDrawer mesh = E.GetMesh(BLEND.ADD);
			mesh.Col = EfParticle.lerpColor(0xFFFFFFE0U, 0x00FFA020U, E.tz);
			mesh.Circle(E.px, E.py, 90f * (0.6f + 0.4f * E.tz), 0f, false, 0f, 0f);
			return true;
		}
		private static bool fnInitTitleRadiantStars(EfParticle P, EfParticleVarContainer mde)
		{
			P.y = 0f;
			P.z = mde.Get(1) * IN.ppu;
			return true;
		}
		private static bool fnInitGround(EfParticle P, EfParticleVarContainer mde)
		{
			P.y = mde.Get(2);
			return true;
		}
		private static bool fnInitBottomLine(EfParticle P, EfParticleVarContainer mde)
		{
			P.x = 0f;
			P.y = mde.Get(0);
			return true;
		}
		/// <summary>
		/// Radial, slen being a fraction of the reach z (pixels).
		/// </summary>
		private static bool fnExpandReach(EffectItem E, EfParticle P, float slen, uint ran)
		{
			float reach = E.z * (0.1f + 0.9f * X.RAN(ran, 13));
			return EfParticle.fnExpandRadial(E, P, reach * (0.3f + 0.7f * slen), ran);
		}
		private static bool fnExpandZ(EffectItem E, EfParticle P, float slen, uint ran)
		{
			return EfParticle.fnExpandRadial(E, P, E.z * slen, ran);
		}
		private static bool fnExpandToTarget(EffectItem E, EfParticle P, float slen, uint ran)
		{
			float lv = X.ZSIN2(P.tz, 1f);
			float tx = P.Vars.Get(2) * IN.ppu;
			float ty = P.Vars.Get(3) * IN.ppu;
			EfParticle.fnExpandRadial(E, P, slen * (1f - lv), ran);
			P.px += (tx - E.px) * lv;
			P.py += (ty - E.py) * lv;
			P.agR_cur = (float)Math.Atan2((double)(ty - E.py), (double)(tx - E.px));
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
			P.px = E.px + IN.w * (X.RAN(ran, 15) - 0.5f) + 20f * X.Sin(P.t * 0.05f + X.RAN(ran, 17) * X.PI2);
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
