/*
 * Shows a stage picker of nine square buttons over a dark curtain that fades in, then fades out
 * and destroys its GameObject after a cancel input. Update drives a frame counter t that is
 * non-negative while the picker is open and counts down from -1 while it closes. Callers poll
 * getClickedTitle for the chosen stage number as a string, and deactivate starts the close. The
 * static DrawBgCurtain is shared with the options and rank panels.
 */
using System;
using UnityEngine;
using XX;

public class StageSelector : MonoBehaviour
{
	private MultiMeshRenderer MMRD;
	private MeshDrawer MdBg;
	private MeshDrawer MdDesc;
	private BtnContainer<aBtnSc> Btns;
	public void Awake()
	{
		this.Chr = MTRX.getChrs("ChrM");
		this.MMRD = base.gameObject.AddComponent<MultiMeshRenderer>();
		this.MdBg = this.MMRD.Make(MTRX.ColWhite, BLEND.NORMAL, null);
		this.MdDesc = this.MMRD.Make(BLEND.NORMALBORDER8, this.Chr.texture).setMtrColor("_Color", C32.d2c(0xAA000000U));
		this.Btns = new BtnContainer<aBtnSc>(base.gameObject, 0);
		this.Btns.layer = LayerMask.NameToLayer("UIG");
		this.Btns.hiding_layer = 0;
		this.Btns.base_z = -0.4f;
		this.Btns.autoBind = true;
		this.Btns.autoEnable = true;
		this.Btns.default_w = (this.Btns.default_h = 84f);
		this.Btns.default_focus = 0;
		// Buttons are titled "0" to "8", so their titles parse back to stage indices in
		// getClickedTitle and fnHover. Endless stages get carrier index -7 and a position 80
		// pixels lower. They stay locked until SCX reports endless opened.
		for (int i = 0; i <= 8; i++)
		{
			aBtnSc aBtnSc = this.Btns.Make(string.Empty + i, "sc_stage_selector");
			aBtnSc.addHoverFn(new FnBtnBindings(this.fnHover));
			if (GM.isEndless(i))
			{
				aBtnSc.carr_index = -7;
				IN.PosP(aBtnSc.transform, 0f, -80f, 0f);
				if (!SCX.endlessOpened())
				{
					aBtnSc.SetLocked(true, true, true);
				}
			}
		}
		ObjCarrierCon Cc = new ObjCarrierCon();
		this.Btns.carr_alpha_tz = true;
		this.Btns.setCarrierContainer(Cc, true);
		Cc.Delay(2f).BoundsPx(780f, -148f, 4).StartShiftPx(0f, 0f, 22, string.Empty).BasePx(0f, 60f);
	}

	private int t;

	private int btnt;

	public void Update()
	{
		if (this.t >= 0)
		{
			float tz = X.ZSIN((float)this.t, 30f);
			if (this.t <= 35 && X.D)
			{
				global::StageSelector.DrawBgCurtain(tz, this.MdBg);
			}
			if (IN.cancel2())
			{
				this.deactivate();
			}
			else
			{
				this.t++;
			}
		}
		else
		{
			// Closing starts at t = -1, so the first frame evaluates X.ZSIN(1, 30) and moves t to
			// -2. The curtain is drawn at 1 - tz until tz reaches 1, and then the object is
			// destroyed.
			float tz = X.ZSIN((float)(-this.t--), 30f);
			if (tz >= 1f)
			{
				global::UnityEngine.Object.Destroy(base.gameObject);
				return;
			}
			if (X.D)
			{
				global::StageSelector.DrawBgCurtain(1f - tz, this.MdBg);
			}
		}
		// This runs every frame in both phases, so the buttons keep moving while the picker
		// closes.
		this.Btns.runCarrier(this.btnt++, null);
	}

	public string getClickedTitle(bool reset = true)
	{
		string clickedTitle = this.Btns.getClickedTitle(reset);
		// An empty title means no click. A click on a locked endless stage is also returned as
		// empty.
		if (clickedTitle == string.Empty)
		{
			return clickedTitle;
		}
		int stagenum = int.Parse(clickedTitle);
		if (GM.isEndless(stagenum) && !SCX.endlessOpened())
		{
			clickedTitle = string.Empty;
		}
		return clickedTitle;
	}

	private BMListChars Chr;
	private bool fnHover(aBtn B)
	{
		if (this.t < 0)
		{
			return true;
		}
		string title = B.title;
		int index = int.Parse(title);
		string val = string.Empty;
		if (GM.isEndless(index) && !SCX.endlessOpened())
		{
			val = "C{ffE6C9BE}\\CLEAR STAGES 1-8 TO OPEN\\";
		}
		else
		{
			int hiScore = SCX.getHiScore(index);
			val = B.Skin.title + " -- C0High Score : C2 " + hiScore;
			if (!GM.isEndless(index) && SCX.isStageCleared(index))
			{
				val += " (CLEARED!)";
			}
		}
		this.Chr.DrawScaleStringTo(this.MdDesc, val, 0f, -200f, 2f, 2f, ALIGN.CENTER, ALIGNY.BOTTOM, true, 0f, 0f, null);
		this.MdDesc.updateForMeshRenderer(false);
		return true;
	}

	public void hideForTranspose()
	{
		this.Btns.hide(false);
		this.Btns.carr_hiding_reverse = false;
	}

	public void deactivate()
	{
		this.Btns.hide(false).fineAll(false);
		this.MdDesc.clear(false);
		this.t = -1;
	}

	public bool isActive()
	{
		return this.t >= 0;
	}

	public static void DrawBgCurtain(float tz, MeshDrawer MdBg)
	{
		// Height, blur and colour alpha all scale with tz; for example, tz 0.5 gives h 140 and
		// blur 46.2. The gradient colour is the same colour with alpha 0.
		float h = 280f * tz;
		float blur = h * 0.33f;
		C32 c = MTRX.cola.Set(0xAA000000U).mulA(tz);
		MdBg.ColGrd.Set(c).setA(0f);
		MdBg.Col = c.C;
		MdBg.BluredCurtain(0f, 0f, IN.w, h, blur, true, false);
		MdBg.updateForMeshRenderer(false);
	}

	private void OnDestroy()
	{
		this.Btns.Destroy();
	}
}
