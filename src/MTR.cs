/*
 * Holds sprites, materials and fonts loaded from Resources for the title and game scenes in static
 * fields. initT and initG each load only once, guarded by a field that is still null. preparedT
 * and preparedG report readiness. preparedG also waits for PxlsLoader's asynchronous character
 * loads, which is why GM's INIT state polls it every frame.
 */
using UnityEngine;
using XX;

public class MTR
{
	public static Sprite ImgCrTamakiBase;
	public static Sprite ImgCrTamakiOver;
	public static Sprite[] AImgCrTamakiAdd;
	public static FrameDrawer FrmRoundCircleKnockOuted;
	public static Sprite ImgTitTamaki;
	public static Sprite[] AImgTitLogo;
	public static Sprite ImgTitLogoSutema;

	public static Sprite[] AStageInitTuto;
	public static Sprite[] ACntTitles;
	public static Sprite[] AUiClock;
	public static Sprite[] ADropStarL;
	public static float clock_s_pivot_x;
	public static float clock_l_pivot_x;

	public static Sprite[] AResultTitle;

	public static Material MtrMasterUp;
	public static Material MtrResultTitle;
	public static Material MtrMasterUpShadow;

	public static Sprite ImgUiFailed;
	public static Sprite ImgUiFailedH;

	public static void init1()
	{
	}


	public static void initT()
	{
		// Skips reloading when the first sprite is already loaded, so repeated scene loads reuse
		// the assets.
		if (ImgCrTamakiBase != null) return;

		ImgCrTamakiBase = Resources.Load<Sprite>("Title/cr_eye_base");
		ImgCrTamakiOver = Resources.Load<Sprite>("Title/cr_eye_over");
		AImgCrTamakiAdd = Resources.LoadAll<Sprite>("Title/cr_eye_add");
		ImgTitTamaki = Resources.Load<Sprite>("Title/tit_tamaki");
		Sprite[] AsrFrmRC = Resources.LoadAll<Sprite>("Title/tit_frm_round_circle");
		// Uses the first sprite's texture and sprites 0, 1 and 2 for BL, H and V, so the sheet
		// needs at least three sprites.
		FrmRoundCircleKnockOuted = new FrameDrawer(AsrFrmRC[0].texture);
		FrmRoundCircleKnockOuted.BL(AsrFrmRC[0]).H(AsrFrmRC[1]).V(AsrFrmRC[2]);

		AImgTitLogo = Resources.LoadAll<Sprite>("Title/tit_logo");
		ImgTitLogoSutema = Resources.Load<Sprite>("Title/tit_logo_stm");
	}



	public static void initG()
	{
		// AStageInitTuto is assigned first, so after this line preparedG depends only on the
		// asynchronous loader.
		if (AStageInitTuto != null) return;

		AStageInitTuto = Resources.LoadAll<Sprite>("GameUI/tutorial");
		ADropStarL = Resources.LoadAll<Sprite>("Drop/starl");
		ACntTitles = Resources.LoadAll<Sprite>("GameUI/counter_titles");
		// Builds a bitmap font limited to the characters of "MASTERUP!" and registers it as
		// "ChrMasterUp". The shadow material reuses the same shader and texture with a fixed tint.
		BMListChars Chr = new BMListChars(42, 79);
		Chr.addResourceA("FontSprite/sprite_masterup", "MASTERUP!");
		Chr.marginw = 12;
		Chr.frexible = 0.58f;
		MTRX.addChrs("ChrMasterUp", Chr);
		MtrMasterUp = new Material(Shader.Find("Renvatia/ChrMasterUp"));
		MtrMasterUp.SetTexture("_MainTex", Chr.texture);
		MtrMasterUpShadow = new Material(MtrMasterUp.shader);
		MtrMasterUpShadow.SetTexture("_MainTex", Chr.texture);
		MtrMasterUpShadow.SetColor("_Color", new Color32(173, 188, 228, 255));

		AResultTitle = Resources.LoadAll<Sprite>("GameUI/result_titles");
		MtrResultTitle = MTRX.blend2Mtr(BLEND.NORMAL, AResultTitle[0]);

		AUiClock = Resources.LoadAll<Sprite>("GameUI/clock_base");
		// Turns pixel pivots into fractions of sprite width: 3 pixels over sprite 2 and 4 pixels
		// over sprite 1. For example, a 60-pixel-wide sprite gives 0.05.
		clock_l_pivot_x = 3 / AUiClock[2].rect.width;
		clock_s_pivot_x = 4 / AUiClock[1].rect.width;

		ImgUiFailed = Resources.Load<Sprite>("GameUI/result_failed");
		ImgUiFailedH = Resources.Load<Sprite>("GameUI/result_failed_h");

		// Starts an asynchronous character load. The returned object is not kept; completion is
		// checked through isLoadCompletedAll in preparedG.
		PixelLiner.PxlCharacter PChr = PixelLiner.PxlsLoader.loadCharacterASyncFromResources("_a", "_a.pxls", true, XX.IN.ppu);

		XX.BGM.load("sc_game");
	}

	public static bool preparedT
	{
		get
		{
			return ImgCrTamakiBase != null;
		}
	}

	public static bool preparedG
	{
		get
		{
			return AStageInitTuto != null && PixelLiner.PxlsLoader.isLoadCompletedAll();
		}
	}
}
