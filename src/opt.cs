/*
 * Builds an options panel of radio groups and volume meters over the stage selector's fading
 * curtain. Each control writes straight into a global setting as it changes. Update runs the
 * fade-in and, after a cancel input, the fade-out that destroys the GameObject; deactivate applies
 * the window mode and destroys the controls. writeOptString and readOptString turn the settings
 * into a comma-separated string and back. fineFullScreen applies window_mode to the screen.
 */
using System;
using UnityEngine;
using XX;

public class OPT : MonoBehaviour
{
	private MultiMeshRenderer MMRD;
	private MeshDrawer MdBg;
	private int t;
	private BtnContainer<aBtnMeter> Btns;
	private BtnContainerRadio<aBtn> RadioFps;
	private BtnContainerRadio<aBtn> RadioUiPos;
	private BtnContainerRadio<aBtn> RadioFS;
	public static bool window_mode = false;

	public void Awake()
	{
		MMRD = base.gameObject.AddComponent<MultiMeshRenderer>();
		base.gameObject.layer = LayerMask.NameToLayer("UIG");
		this.MdBg = this.MMRD.Make(MTRX.ColWhite, BLEND.NORMAL, null);
		this.MdBg.base_z = 0.01f;
		this.Btns = new BtnContainer<aBtnMeter>(base.gameObject, 0);
		this.Btns.base_z = -0.4f;
		this.Btns.autoBind = true;
		this.Btns.autoEnable = true;
		this.Btns.default_w = 120f;
		this.Btns.default_h = 16f;
		int add_y = 0;
		// The full screen/window radio exists only when IN.isPlayer() is true. When it does, add_y
		// moves every control below it down 30 pixels.
		if (IN.isPlayer())
		{
			this.RadioFS = new BtnContainerRadio<aBtn>(base.gameObject, OPT.window_mode ? 1 : 0, 4);
			this.RadioFS.autoBind = true;
			this.RadioFS.autoEnable = true;
			this.RadioFS.addChangedFn(new BtnContainerRadio<aBtn>.FnRadioBindings(this.fnChangedRadio));
			this.RadioFS.default_focus = 0;
			this.RadioFS.Make("Full Screen", string.Empty);
			this.RadioFS.Make("Window", string.Empty);
			this.RadioFS.BasePx(0f, 130f).BoundsPx(180f, -20f, 2, false);
			add_y -= 30;
		}
		// The selected index is X.AF - 1, and fnChangedRadio sets X.AF = index + 1. So the labels
		// 60, 30, 20 and 15fps map to X.AF values 1 to 4; for example, "20fps" at index 2 gives
		// X.AF 3.
		this.RadioFps = new BtnContainerRadio<aBtn>(base.gameObject, X.AF - 1, 4);
		this.RadioFps.autoBind = true;
		this.RadioFps.autoEnable = true;
		this.RadioFps.addChangedFn(new BtnContainerRadio<aBtn>.FnRadioBindings(this.fnChangedRadio));
		if (!IN.isPlayer())
		{
			this.RadioFps.default_focus = 0;
		}
		this.RadioFps.Make("60fps", string.Empty);
		this.RadioFps.Make("30fps", string.Empty);
		this.RadioFps.Make("20fps", string.Empty);
		this.RadioFps.Make("15fps", string.Empty);
		this.RadioFps.BasePx(0f, (float)(100 + add_y)).BoundsPx(180f, -40f, 2, true).MakeCaption(this.MMRD, "Effect FPS", 2f);
		// Index 0 is left, which matches GM.ui_left = post == 0 in fnChangedRadio.
		this.RadioUiPos = new BtnContainerRadio<aBtn>(base.gameObject, GM.ui_left ? 0 : 1, 4);
		this.RadioUiPos.autoBind = true;
		this.RadioUiPos.autoEnable = true;
		this.RadioUiPos.addChangedFn(new BtnContainerRadio<aBtn>.FnRadioBindings(this.fnChangedRadio));
		this.RadioUiPos.Make("left", string.Empty);
		this.RadioUiPos.Make("right", string.Empty);
		this.RadioUiPos.BasePx(0f, (float)(30 + add_y)).BoundsPx(180f, -40f, 2, true).MakeCaption(this.MMRD, "UI Position", 2f);
		aBtnMeter B = this.Btns.Make("SE volume", string.Empty);
		B.addChangedFn(new aBtnMeter.FnMeterBindings(this.fnChangedMeter));
		// Both meters run from 0 to 100 in steps of 10 and start at the current volume.
		B.initMeter(0f, 100f, 10f, (float)SND.volume_int, 0f);
		IN.Scl(B, 2f, 2f, 1f);
		IN.PosP(B, 0f, (float)(-40 + add_y), 0f);
		B = this.Btns.Make("Bgm volume", string.Empty);
		B.addChangedFn(new aBtnMeter.FnMeterBindings(this.fnChangedMeter));
		B.initMeter(0f, 100f, 10f, (float)BGM.volume, 0f);
		IN.PosP(B, 0f, (float)(-110 + add_y), 0f);
		IN.Scl(B, 2f, 2f, 1f);
	}

	public void Update()
	{
		if (this.t >= 0)
		{
			// t goes up by 1 per frame (below), so the 30-step fade-in lasts 30 frames and the
			// curtain stops redrawing after t passes 35.
			float tz = X.ZSIN((float)this.t, 30f);
			if (this.t <= 35 && X.D)
			{
				global::StageSelector.DrawBgCurtain(tz, this.MdBg);
			}
			if (IN.cancel2())
			{
				this.deactivate();
				return;
			}
			this.t++;
			return;
		}
		else
		{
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
			return;
		}
	}

	public void deactivate()
	{
		OPT.fineFullScreen();
		this.RadioFps.Destroy();
		this.RadioUiPos.Destroy();
		if (this.RadioFS != null)
		{
			this.RadioFS.Destroy();
		}
		this.Btns.Destroy();
		this.t = -1;
	}

	public bool isActive()
	{
		return this.t >= 0;
	}

	private bool fnChangedMeter(aBtnMeter B, float pre, float post)
	{
		// Meters are told apart by title, so these strings must match the titles given to Make in
		// Awake.
		if (B.title == "SE volume")
		{
			SND.volume_int = (int)post;
			SND.play("talk_progress");
		}
		if (B.title == "Bgm volume")
		{
			BGM.volume = (int)post;
		}
		return true;
	}

	private bool fnChangedRadio(BtnContainerRadio<aBtn> R, int pre, int post)
	{
		if (R == this.RadioFps)
		{
			X.AF = post + 1;
		}
		if (R == this.RadioUiPos)
		{
			GM.ui_left = post == 0;
		}
		// RadioFS is null when the code is not running as a player.
		if (R == this.RadioFS && this.RadioFS != null)
		{
			OPT.window_mode = post == 1;
		}
		return true;
	}

	private void OnDestroy()
	{
		this.deactivate();
	}

	public static string writeOptString()
	{
		// The field order is X.AF, SE volume, BGM volume, UI side and window flag. readOptString
		// reads the fields by the same positions, and a UI side of "0" means left.
		return string.Concat(
			X.AF, ",",
			SND.volume_int, ",",
			BGM.volume, ",",
			GM.ui_left ? "0" : "1", ",",
			OPT.window_mode ? "1" : "0");
	}

	public static void readOptString(string str)
	{
		try
		{
			string[] A = str.Split(new char[]
			{
				','
			});
			// X.AF is clamped to 1–4 and the volumes to 0–100. For example, "2,80,70,0,1" gives
			// X.AF 2, SE 80, BGM 70, UI on the left and window mode on. A string with fewer than
			// five fields throws part way through, and the catch keeps the fields already set.
			X.AF = (int)X.MMX(1f, X.Nm(A[0], 1f), 4f);
			SND.volume_int = (int)X.MMX(0f, X.Nm(A[1], 80f), 100f);
			BGM.volume = (int)X.MMX(0f, X.Nm(A[2], 80f), 100f);
			GM.ui_left = X.Nm(A[3], 0f) == 0f;
			OPT.window_mode = A[4] == "1";
		}
		catch
		{
		}
		OPT.fineFullScreen();
	}

	public static void fineFullScreen()
	{
		// Acts only when the current mode differs from window_mode and IN.isPlayer() is true. It
		// then sets the resolution to IN.w × IN.h.
		if ((Screen.fullScreenMode == FullScreenMode.Windowed) != OPT.window_mode && IN.isPlayer())
		{
			try
			{
				Screen.SetResolution((int)IN.w, (int)IN.h, OPT.window_mode ? FullScreenMode.Windowed : FullScreenMode.FullScreenWindow, 60);
			}
			catch
			{
			}
		}
	}
}
