/*
 * Runs the end-of-stage result screen as a state machine that advances one frame per call.
 * initFade starts a fader over the filter drawer, and when redraw sees that fader finish it calls
 * initResult. initResult ranks the stage, records the high score, picks the cleared or failed
 * title and resets the frame counter t. Each runDraw call then compares t with the T_ constants to
 * stage the title, the row labels, the counted rows, the rank stars and the buttons, calls redraw,
 * and advances t and rankt. A button choice moves state to a leaving state; once redraw nulls Tf,
 * runDraw hands control to GM.
 */
using XX;
using UnityEngine;

public class ResultViewer
{
	public ResultViewer(GameObject _GobBase, Effect _EF)
	{
		this.ChrData = MTRX.getChrs("ChrL");
		this.row_max = MTR.AResultTitle.Length;
		this.GobBase = _GobBase;
		// Everything added to Actv is paused together by deactivate. That covers the CSPIC object,
		// its component and the multi-mesh renderer.
		this.Actv = new PauseMemContainer();
		this.MMRD = (this.GobBase.GetComponent<MultiMeshRenderer>()
		          );
		// The base object's layer is CSPIC while the background, sparkle and title drawers are
		// made, and UIG for those made after it. The filter's own object is then moved to UIGT.
		this.GobBase.layer = LayerMask.NameToLayer("CSPIC");
		this.MdBkg = this.MMRD.Make(MTRX.blend2MtrMesh(BLEND.MESHZW));
		this.MdKira = this.MMRD.Make(MTRX.ColWhite, BLEND.NORMAL, null);
		this.GobKira = this.MMRD.GetGob(this.MdKira);
		this.MdTitleShadow = this.MMRD.Make(MTRX.ColWhite, BLEND.NORMAL, null);
		this.MdTitle = this.MMRD.Make(MTRX.ColWhite, BLEND.NORMAL, null);
		this.MtrFailed = new Material(Shader.Find("Renvatia/ShaderBlurRadialGDT"));
		this.GobBase.layer = LayerMask.NameToLayer("UIG");
		this.MdRowTitle = this.MMRD.Make(MTR.MtrResultTitle);
		this.MdRow = this.MMRD.Make(MTRX.blend2Mtr(BLEND.NORMAL, this.ChrData.texture));
		// base_z is lowered between Make calls, so the row drawers and the rank stars sit at a
		// different depth from the drawers made earlier. The filter is lowered a further 0.5.
		this.MMRD.base_z -= 0.2f;
		this.Ranks = new RankStar();
		this.Ranks.Init(this.MMRD, -1);
		this.MdFilter = this.MMRD.Make(MTRX.blend2MtrMesh(BLEND.MESHZW));
		this.MMRD.GetGob(this.MdFilter).layer = LayerMask.NameToLayer("UIGT");
		this.MdFilter.base_z -= 0.5f;
		this.GobTitle = this.MMRD.GetGob(this.MdTitle);
		this.GobTitleShadow = this.MMRD.GetGob(this.MdTitleShadow);
		GameObject GobCsPic = GameObject.Find("ResultCSPIC");
		this.Actv.AddM(GobCsPic);
		this.CsPic = GobCsPic.GetComponent<CSPIC>();
		this.Actv.Add(this.CsPic);
		this.Actv.AddM(this.MMRD);
		this.KiraCon = new UiKirakiraContainer(this.MdKira, this.GobKira.transform, Screen.width);
		this.KiraCon.base_y = 0f;
		this.EF = _EF;
		// The constructor ends paused, with no buttons, so nothing shows until initFade or
		// initResult runs.
		this.deactivate();
	}

	/// <summary>
	/// Starts the fade into the results. The fader draws into MdFilter, and redraw switches to
	/// initResult when this fader's redraw returns false. The drawers are cleared so that nothing
	/// from a previous result stays on screen.
	/// </summary>
	public void initFade()
	{
		this.state = ResultViewer.STATE.FADEIN;
		this.t = 0;
		this.Tf = new TransFader(TFKEY.SC_STARDROP, 95, Screen.width, Screen.height, 1f);
		this.Tf.oneitem_maxt_level = 0.6f;
		this.Tf.resetAnim(TFANIM.R2L, false, 0.5f, 0);
		this.MdTitle.clear(false);
		this.MdTitleShadow.clear(false);
		this.MdKira.clear(false);
		this.MdRowTitle.clear(false);
		this.MdRow.clear(false);
		this.MdFilter.Col = MTRX.ColWhite;
		this.MMRD.GetMeshRenderer(this.MdFilter).enabled = true;
		this.draw_flag = true;
	}

	/// <summary>
	/// Leaves the results. redraw(0) draws the first frame of the opening filter hole without
	/// advancing t, because in FADEOUT redraw itself adds fcnt to t.
	/// </summary>
	public void initFadeOut()
	{
		this.state = ResultViewer.STATE.FADEOUT;
		this.t = 0;
		this.deactivate();
		this.Ranks.clearMesh();
		this.MMRD.GetMeshRenderer(this.MdFilter).enabled = true;
		this.MdFilter.Col = ResultViewer.FilterCol;
		this.EF.clear();
		this.Tf = null;
		this.draw_flag = true;
		this.redraw(0);
	}

	/// <summary>
	/// Sets state to START and t to 0. rankt starts at -T_STAR_APPEAR, and since both counters rise
	/// together, rankt reaches 0 at t = 170, when the rank stars appear.
	/// </summary>
	public void initResult()
	{
		this.state = ResultViewer.STATE.START;
		this.EF.setLayer(LayerMask.NameToLayer("CSPIC"));
		this.t = 0;
		this.rankt = -ResultViewer.T_STAR_APPEAR;
		this.stage_num = GM.Stt.stagenum;
		this.clear_rank = SCX.calcRank(this.stage_num, GM.getScore());
		this.MMRD.activate();
		this.MdFilter.clear(false);
		this.MdBkg.Col = MTRX.ColWhite;
		this.MdBkg.clear(false);
		this.MdBkg.Rect(0f, 0f, (float)Screen.width, (float)Screen.height, false);
		this.MdBkg.updateForMeshRenderer(false);
		this.cleared = GM.isStageCleared();
		this.ChrMasterUp = MTRX.getChrs("ChrMasterUp");
		Transform TrsShadow = this.GobTitleShadow.transform;
		// When the stage is cleared, the shadow becomes a child of the title so that it follows
		// the title's moves and scaling. When it failed, the shadow hangs from the base and
		// fineTitlePosition moves it on its own.
		if (this.cleared)
		{
			SND.play("result_masterup");
			TrsShadow.SetParent(this.GobTitle.transform);
		}
		else
		{
			TrsShadow.SetParent(this.GobBase.transform);
		}
		// The high score is stored here, once, before any animation runs.
		SCX.setHiScore(this.stage_num, GM.getScore(), this.cleared);
		this.fineTitlePosition(0f);
		this.EF.clear();
		// A cleared run starts the sparkles enlarged (initKiraCon(false)) and resets the shadow
		// onto the title's origin. A failed run waits until T_CSPIC to start them.
		if (this.cleared)
		{
			this.initKiraCon(false);
			this.MMRD.setMaterial(this.MdTitle, MTR.MtrMasterUp);
			this.MMRD.setMaterial(this.MdTitleShadow, MTR.MtrMasterUpShadow);
			this.MdTitleShadow.Col = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, 0);
			Vector3 localPosition = TrsShadow.localPosition;
			localPosition.Set(0f, 0f, 0f);
			TrsShadow.localPosition = localPosition;
			TrsShadow.localRotation = Quaternion.identity;
			this.GobTitle.transform.localRotation = Quaternion.identity;
			return;
		}
		this.kiracon_state = ResultViewer.KIRACON_STATE.WAITING;
		// Resets scales that fineTitlePosition may have changed during an earlier cleared run.
		this.GobTitle.transform.localScale = new Vector3(1f, 1f, 1f);
		TrsShadow.localScale = new Vector3(1f, 1f, 1f);
	}

	/// <summary>
	/// The picture animation counts as a success when the stage is cleared. In endless mode, a rank
	/// at or above the one named "S" also counts.
	/// </summary>
	private void initResultAnimation()
	{
		bool success = this.cleared;
		if (GM.isEndless() && this.clear_rank >= SCX.getStringToRank("S"))
		{
			success = true;
		}
		this.CsPic.enabled = true;
		this.CsPic.GetComponent<MeshRenderer>().enabled = true;
		this.CsPic.initResultAnimation(success, GM.Stt.kocount > 0);
	}

	/// <summary>
	/// Called from START it moves to QUITING. Called from any other state it moves to
	/// PAUSING_RETRY, which also re-enables the filter renderer. runDraw calls GM.Instance.initS
	/// once redraw has nulled Tf. With progress_next the stage number is raised here, before that
	/// call reads it.
	/// </summary>
	public void stageRestartInit(bool progress_next = false)
	{
		this.state = ((this.state != ResultViewer.STATE.START) ? ResultViewer.STATE.PAUSING_RETRY : ResultViewer.STATE.QUITING);
		if (this.state == ResultViewer.STATE.PAUSING_RETRY)
		{
			this.MMRD.GetMeshRenderer(this.MdFilter).enabled = true;
		}
		this.MdFilter.Col = ResultViewer.FilterCol;
		if (this.Btns != null)
		{
			this.Btns.hide(false);
			this.BtnsStar.hide(false, 0f);
		}
		this.Tf = new TransFader(TFKEY.RECT56, 30, IN.w, IN.h, 1f);
		if (progress_next)
		{
			if (this.Btns != null)
			{
				this.Btns.Get("nextstage").SetChecked(true, true);
			}
			GM.Stt.stagenum++;
			this.Tf.resetAnim(TFANIM.ARROW_R, false, 0f, 0);
		}
		else
		{
			if (this.Btns != null)
			{
				this.Btns.Get("retry").SetChecked(true, true);
			}
			this.Tf.resetAnim(TFANIM.NANAMEDOOR_TR_BL, false, 0f, 0);
		}
		SND.play("gameinit");
	}

	/// <summary>
	/// Same pattern as stageRestartInit: START leads to BACK_TO_TITLE_TRANSPOSE and any other state
	/// to PAUSING_BACK_TO_TITLE_TRANSPOSE. The music fades out while the top-to-bottom fader runs.
	/// </summary>
	public void BackToTitleInit()
	{
		this.state = ((this.state != ResultViewer.STATE.START) ? ResultViewer.STATE.PAUSING_BACK_TO_TITLE_TRANSPOSE : ResultViewer.STATE.BACK_TO_TITLE_TRANSPOSE);
		if (this.Btns != null)
		{
			this.Btns.hide(false);
			this.BtnsStar.hide(false, 0f);
		}
		if (this.state == ResultViewer.STATE.PAUSING_BACK_TO_TITLE_TRANSPOSE)
		{
			this.MMRD.GetMeshRenderer(this.MdFilter).enabled = true;
		}
		this.MdFilter.Col = MTRX.ColBlack;
		this.Tf = new TransFader(TFKEY.SD, 80, IN.w, IN.h, 1f);
		this.Tf.resetAnim(TFANIM.T2B, false, 0f, 0);
		this.draw_flag = true;
		BGM.fadeout(string.Empty, 180, 0f, true);
	}

	/// <summary>
	/// Like BackToTitleInit, but it loads the ending music first. Its state makes runDraw call
	/// transposeTitle(true) when the fader ends.
	/// </summary>
	private void staffrollInit()
	{
		BGM.load("sn_ending");
		this.state = ResultViewer.STATE.STAFFROLL_TRANSPOSE;
		if (this.Btns != null)
		{
			this.Btns.hide(false);
			this.BtnsStar.hide(false, 0f);
		}
		this.MdFilter.Col = MTRX.ColBlack;
		this.Tf = new TransFader(TFKEY.SD, 80, IN.w, IN.h, 1f);
		this.Tf.resetAnim(TFANIM.EXPAND, false, 0f, 0);
		this.draw_flag = true;
		BGM.fadeout(string.Empty, 180, 0f, true);
	}

	public void runDraw()
	{
		ResultViewer.STATE state = this.state;
		// States outside the result sequence only wait for redraw to null Tf and then hand off to
		// GM. QUITING and the two transpose states still run the full timeline, so the rows and
		// buttons keep animating under the leaving fader.
		if (state != ResultViewer.STATE.START && state != ResultViewer.STATE.RANKDESC && state != ResultViewer.STATE.QUITING && state != ResultViewer.STATE.BACK_TO_TITLE_TRANSPOSE && state != ResultViewer.STATE.STAFFROLL_TRANSPOSE)
		{
			switch (state)
			{
			case ResultViewer.STATE.PAUSING_RETRY:
				if (this.Tf == null)
				{
					GM.Instance.initS(GM.Stt.stagenum);
				}
				break;
			case ResultViewer.STATE.PAUSING_BACK_TO_TITLE_TRANSPOSE:
				if (this.Tf == null)
				{
					GM.Instance.transposeTitle(false);
				}
				break;
			}
		}
		else
		{
			if (this.t == ResultViewer.T_TITLE_SMALLER)
			{
				this.EF.PtcST("result_bg_circles", new float[]
				{
					-4.21875f
				});
			}
			if (this.t >= ResultViewer.T_TITLE_SMALLER)
			{
				// Example: for a cleared stage, tz = (t − 80) / 50, so it is 0 at t = 80 and 1 at
				// t = 130. A failed stage spreads the same range over 140 frames.
				float tz = (float)(this.t - ResultViewer.T_TITLE_SMALLER) / (float)(this.cleared ? ResultViewer.T_TITLE_SMALL_ANIM : ResultViewer.T_TITLE_SMALL_ANIM_FAILED);
				if (X.BTWW(0f, tz, 1f))
				{
					this.fineTitlePosition(tz);
				}
			}
			if (this.t >= ResultViewer.T_RESULT_TITLE_APPEAR)
			{
				int titlet = this.t - ResultViewer.T_RESULT_TITLE_APPEAR;
				if (X.BTWW(0f, (float)titlet, ResultViewer.T_RESULT_TITLE_APPEAR_ANIM))
				{
					this.redrawResultRowTitle(titlet);
				}
			}
			if (this.t >= ResultViewer.T_RESULT_ROW_APPEAR)
			{
				int rowt = this.t - ResultViewer.T_RESULT_ROW_APPEAR;
				if (X.BTWW(0f, (float)rowt, 180f))
				{
					this.redrawResultRow(rowt);
				}
				// Enlarged sparkles are switched to their normal mode once the last sparkle has
				// passed 60 px beyond the left screen edge. Its x is divided by 6 because that
				// mode scales their object by kira_enlarge_scale.
				if (this.kiracon_state == ResultViewer.KIRACON_STATE.INIT && this.KiraCon.getLastStarX() / ResultViewer.kira_enlarge_scale < -(float)(Screen.width / 2 + 60) / IN.ppu)
				{
					this.initKiraCon(true);
				}
			}
			if (this.t == ResultViewer.T_CSPIC)
			{
				this.initResultAnimation();
				// In a failed run this is the only place the sparkles start, and WAITING makes
				// initKiraCon take its source from GM.UiKiraCon.
				if (this.kiracon_state == ResultViewer.KIRACON_STATE.WAITING)
				{
					this.initKiraCon(true);
				}
			}
			if (this.rankt >= 0)
			{
				// The stars slide left by up to 150 px as slide grows. Position, particles, sound
				// and the rank are set up only once, on the frame where rankt is 0.
				float slide = X.ZSIN((float)this.rankt, 70f);
				this.Ranks.base_px_x = 720f - IN.wh - slide * 150f;
				if (this.rankt == 0)
				{
					this.Ranks.base_px_y = 261f - IN.hh;
					this.EF.PtcN("rank_star_appear", this.Ranks.base_x, this.Ranks.base_y, 150f, 70, 0);
					this.Ranks.Init(null, this.clear_rank);
					SND.play("rankview");
					this.Ranks.redraw(X.AF);
				}
				if (X.D)
				{
					this.Ranks.redraw(X.AF);
				}
			}
			if (this.RankDesc != null && !this.RankDesc.run())
			{
				this.RankDesc = null;
			}
			if (this.t >= ResultViewer.T_BTN_APPEAR)
			{
				int btnt = this.t - ResultViewer.T_BTN_APPEAR;
				if (this.state == ResultViewer.STATE.START || this.state == ResultViewer.STATE.RANKDESC)
				{
					// Both button containers are built on the first button frame, t = 150, and
					// after that only run their carriers.
					if (btnt == 0 && this.Btns == null)
					{
						this.btnsInit();
					}
					this.Btns.runCarrier(btnt, null);
					this.BtnsStar.runCarrier(btnt, null);
					if (this.state == ResultViewer.STATE.START)
					{
						string clickedTitle = this.Btns.getClickedTitle(true);
						// A non-empty title from the main buttons is handled first. The star
						// button is checked only on frames where no main button was clicked.
						// "nextstage" is ignored on the final stage and in endless mode.
						if (clickedTitle != string.Empty)
						{
							if (clickedTitle != null)
							{
								if (clickedTitle == "backtotitle")
								{
									this.BackToTitleInit();
								}
								else if (clickedTitle == "nextstage")
								{
									if (!GM.isFinalStage() && !GM.isEndless())
									{
										this.stageRestartInit(true);
									}
								}
								else if (clickedTitle == "retry")
								{
									this.stageRestartInit(false);
								}
								else if (clickedTitle == "staffroll")
								{
									this.staffrollInit();
								}
							}
						}
						else
						{
							clickedTitle = this.BtnsStar.getClickedTitle(true);
							if (clickedTitle != string.Empty)
							{
								this.RankDescInit();
							}
						}
					}
					else if (!this.RankDesc.isActive())
					{
						this.state = ResultViewer.STATE.START;
						this.Btns.bind(false);
						this.BtnsStar.bind(false);
					}
				}
				else
				{
					if (this.Btns != null)
					{
						this.Btns.runCarrier(btnt, null);
						this.BtnsStar.runCarrier(btnt, null);
					}
					if (this.Tf == null)
					{
						if (this.state == ResultViewer.STATE.QUITING)
						{
							GM.Instance.initS(GM.Stt.stagenum);
						}
						if (this.state == ResultViewer.STATE.BACK_TO_TITLE_TRANSPOSE)
						{
							GM.Instance.transposeTitle(false);
						}
						if (this.state == ResultViewer.STATE.STAFFROLL_TRANSPOSE)
						{
							GM.Instance.transposeTitle(true);
						}
					}
				}
			}
		}
		// redraw runs every frame, after the timeline steps. t and rankt are advanced only after
		// that, so all the equality checks above see each value once.
		this.redraw(1);
		this.EF.runDrawDAF();
		this.t++;
		this.rankt++;
	}

	/// <summary>
	/// Replaces any open description with a new one, parented to the base. The buttons are hidden
	/// while it shows.
	/// </summary>
	private void RankDescInit()
	{
		if (this.RankDesc != null)
		{
			IN.DestroyOne(this.RankDesc);
			this.RankDesc = null;
		}
		this.state = ResultViewer.STATE.RANKDESC;
		this.RankDesc = IN.CreateGob(this.GobBase, "-RankDesc").AddComponent<RankDescShower>();
		this.RankDesc.redrawRanks(this.stage_num, this.clear_rank);
		this.Btns.hide(false);
		this.BtnsStar.hide(false, 0f);
	}

	/// <summary>
	/// Makes the retry button first, then next-stage or staff-roll, then back-to-title. Focus goes
	/// to index 1 when the next step is unlocked and to index 0 otherwise. Next step is unlocked
	/// when the stage is cleared, when SCX.canGoNext allows it, or always in endless mode.
	/// </summary>
	private void btnsInit()
	{
		this.Btns = new BtnContainer<aBtn>(this.GobBase, 0);
		this.Btns.binding_check = true;
		this.Btns.base_z = -0.4f;
		this.Btns.autoBind = true;
		this.Btns.autoEnable = true;
		this.Btns.default_w = 246f;
		bool unlocked = this.cleared;
		if (!this.cleared)
		{
			unlocked = SCX.canGoNext(this.stage_num);
		}
		if (GM.isEndless())
		{
			unlocked = true;
		}
		this.Btns.default_focus = (unlocked ? 1 : 0);
		this.Btns.Make("retry", string.Empty);
		aBtn aBtn;
		if (GM.isFinalStage() || GM.isEndless())
		{
			aBtn = this.Btns.Make("staffroll", unlocked ? "normal_hilighted" : "normal");
		}
		else
		{
			aBtn = this.Btns.Make("nextstage", unlocked ? "normal_hilighted" : "normal");
		}
		if (!unlocked)
		{
			aBtn.SetLocked(true, true, false);
			aBtn.Skin.meshicon_name = "lock";
		}
		this.Btns.Make("backtotitle", string.Empty);
		ObjCarrierCon objCarrierCon = new ObjCarrierCon();
		this.Btns.carr_alpha_tz = true;
		this.Btns.setCarrierContainer(objCarrierCon, true);
		// The main buttons start their carrier 8 frames in, and the star button starts at 40, so
		// it appears later.
		objCarrierCon.Delay(8f).BoundsPx(320f, -48f, 2).StartShiftPx(0f, 28f, 22, string.Empty).BasePx(-180f, -180f);

		this.BtnsStar = new BtnContainer<aBtn>(this.GobBase, 0);
		this.BtnsStar.binding_check = true;
		this.BtnsStar.base_z = -0.4f;
		this.BtnsStar.autoBind = true;
		this.BtnsStar.autoEnable = true;
		this.BtnsStar.default_w = (this.BtnsStar.default_h = 34f);
		this.BtnsStar.Make("question", "mini").carr_index = 1;
		objCarrierCon = new ObjCarrierCon();
		this.BtnsStar.carr_alpha_tz = true;
		this.BtnsStar.setCarrierContainer(objCarrierCon, true);
		objCarrierCon.Delay(40f).StartShiftPx(0f, -28f, 22, string.Empty).BasePx(610f - IN.wh, 220f - IN.hh);
	}

	/// <summary>
	/// Called with tz running from 0 to 1. When cleared, the title's position runs from 0 toward
	/// (−W/2 + 280, H/2 − 70) px and its scale from 1 toward 0.5, all with the same zsin factor.
	/// bob is added to y, and stretch only to the y scale. When failed, only the shadow moves, from
	/// 150 px above sy down to sy.
	/// </summary>
	private void fineTitlePosition(float tz)
	{
		if (this.cleared)
		{
			Transform Trs = this.GobTitle.transform;
			float x = (float)(-Screen.width / 2 + 280) / IN.ppu;
			float y = (float)(Screen.height / 2 - 70) / IN.ppu;
			float bob = X.SINI(tz - 0.08f, 1.84f) * 90f / IN.ppu;
			float stretch = -0.18f * X.ZSINV(tz, 0.08f) + 0.4f * X.ZSIN(tz - 0.07f, 0.3f) - 0.22f * X.ZCOS(tz - 0.34f, 0.67f);
			float zsin = X.ZSIN(tz - 0.12f, 0.88f);
			Trs.localPosition = new Vector3(X.NAIBUN_I(0f, x, zsin), X.NAIBUN_I(0f, y, zsin) + bob, 0f);
			float scale = X.NAIBUN_I(1f, 0.5f, zsin);
			Trs.localScale = new Vector3(scale, scale + stretch, 1f);
			return;
		}
		float sx = (float)(-Screen.width / 2 + 300) / IN.ppu;
		float sy = (float)(Screen.height / 2 - 55) / IN.ppu;
		Transform TrsShadow = this.GobTitleShadow.transform;
		float drop = X.ZSIN(tz - 0.2f, 0.68f) * 0.85f + X.ZSIN(tz) * 0.15f;
		TrsShadow.localPosition = new Vector3(sx, X.NAIBUN_I(sy + 150f / IN.ppu, sy, drop), 0f);
	}

	/// <summary>
	/// Redraws every label up to the current time. Row i starts T_ROW_DELAY·i frames later.
	/// Example: at t = 10, rows 0 to 2 get rt = 10, 6 and 2, and row 3 gets −2, which ends the
	/// loop. Each label slides in from 400 px to the right.
	/// </summary>
	private void redrawResultRowTitle(int t)
	{
		this.MdRowTitle.clear(false);
		float basex = (float)(-Screen.width / 2 + 150);
		float y = (float)(Screen.height / 2 + ResultViewer.PX_ROW_SHIFT_Y_FROM_TOP);
		float scale = 2f;
		for (int i = 0; i < this.row_max; i++)
		{
			float rt = (float)t - ResultViewer.T_ROW_DELAY * (float)i;
			if (rt <= 0f)
			{
				break;
			}
			float alpha = X.ZLINE(rt, 22f);
			float x = basex + 400f * (1f - X.ZSIN3(rt, 48f));
			Sprite dp = MTR.AResultTitle[i];
			this.MdRowTitle.Col.a = (byte)(alpha * 255f);
			this.MdRowTitle.DrawScaleGraph2(x, y, 0f, 1f, scale, scale, dp);
			// The gap before the last row is 48 px instead of 32.
			if (i == this.row_max - 2)
			{
				y -= ResultViewer.PX_ROW_INTV_Y_LAST;
				scale = 2f;
			}
			else
			{
				y -= ResultViewer.PX_ROW_INTV_Y;
			}
		}
		this.MdRowTitle.updateForMeshRenderer(false);
	}

	/// <summary>
	/// Uses the same row timing as the labels, with a 40 px slide. Rows with no text string are
	/// counted up: the value is multiplied by a factor of rt over countt (40 frames, 50 for the
	/// score) and flickers in alpha while rt &lt; countt.
	/// </summary>
	private void redrawResultRow(int t)
	{
		this.MdRow.clear(false);
		float basex = (float)(-Screen.width / 2 + 280 + 70);
		float y = (float)(Screen.height / 2 + ResultViewer.PX_ROW_SHIFT_Y_FROM_TOP - 36);
		float scale = 2f;
		int starCount = GM.getStarCount();
		int lostCount = GM.DropCon.getLostCount(GM.OBJ.STAR) + GM.DropCon.getLostCount(GM.OBJ.STARL);
		for (int i = 0; i < this.row_max; i++)
		{
			float rt = (float)t - ResultViewer.T_ROW_DELAY * (float)i;
			if (rt <= 0f)
			{
				break;
			}
			float alpha = X.ZLINE(rt, 22f);
			float x = basex + 40f * (1f - X.ZSIN3(rt, 38f));
			string str = string.Empty;
			float value = 0f;
			int digits = 0;
			float countt = 40f;
			string unit = string.Empty;
			// The loop index is cast straight to RSLT_ROW, so the row order must match the order
			// of MTR.AResultTitle. Any index past PLAYINGTIME falls to the score.
			ResultViewer.RSLT_ROW rslt_ROW = (ResultViewer.RSLT_ROW)i;
			switch (rslt_ROW)
			{
			case ResultViewer.RSLT_ROW.STAGE:
				str = ((!GM.isEndless()) ? (this.stage_num + 1).ToString() : "i");
				break;
			case ResultViewer.RSLT_ROW.GETSTAR:
				value = (float)GM.getStarCount();
				break;
			case ResultViewer.RSLT_ROW.DROPSTAR:
				value = (float)lostCount;
				break;
			case ResultViewer.RSLT_ROW.COLLECT:
			{
				// Example: 30 stars taken and 10 lost give 30 / 40 = 0.75, shown as 75.0 %. With
				// no stars at all, the rate is 0, so no division by zero happens.
				float rate = (float)lostCount + (float)starCount;
				rate = ((rate <= 0f) ? 0f : ((float)starCount / rate));
				digits = 1;
				value = rate * 100f;
				unit = "%";
				break;
			}
			case ResultViewer.RSLT_ROW.DAMAGED:
				value = (float)GM.Stt.hitBombCount;
				break;
			case ResultViewer.RSLT_ROW.KNOCKEDOUT:
				value = (float)GM.Stt.kocount;
				break;
			case ResultViewer.RSLT_ROW.PLAYINGTIME:
			{
				int frame = GM.Stt.frame;
				// Example: frame = 7500 gives 7500 / 3600 = 2 minutes and 7500 % 3600 / 60 = 5
				// seconds, written as two padded digits.
				str = frame / 3600 + "m" + X.spr0(frame % 3600 / 60, 2, '0') + "s";
				break;
			}
			default:
				value = GM.getScore();
				countt = 50f;
				break;
			}
			if (str == string.Empty)
			{
				if (rt < countt)
				{
					alpha *= 0.55f + 0.25f * X.COSI(rt + (float)i * 1.7f, 5.3f);
				}
				value *= X.ZLINE(rt, countt);
				if (digits <= 0)
				{
					str = X.IntC(value) + unit;
				}
				else
				{
					str = X.spr_after(value, digits) + unit;
				}
			}
			this.MdRow.Col.a = (byte)(alpha * 255f);
			this.ChrData.DrawScaleStringTo(this.MdRow, str, x, y, scale, scale, ALIGN.LEFT, ALIGNY.BOTTOM, true, 0f, 0f, null);
			if (i == this.row_max - 2)
			{
				y -= ResultViewer.PX_ROW_INTV_Y_LAST;
				scale = 2f;
			}
			else
			{
				y -= ResultViewer.PX_ROW_INTV_Y;
			}
		}
		this.MdRow.updateForMeshRenderer(false);
	}

	/// <summary>
	/// fcnt is the number of frames to advance the faders. In FADEOUT it also advances t, which
	/// runDraw does not do in that state.
	/// </summary>
	public void redraw(int fcnt = 1)
	{
		ResultViewer.STATE state = this.state;
		switch (state)
		{
		case ResultViewer.STATE.FADEIN:
			if (!this.Tf.redraw(this.MdFilter, fcnt))
			{
				// A pause opened during the fade is taken down as GM.initS does, and the results
				// start from the game's next frame, as they do without it.
				if (GM.isPause())
				{
					GM.pauseDeactivate();
					GM.PauseInstance.deactivate(true);
					GM.pauseInit();
					GM.UiBtnPause.hide();
					break;
				}
				GM.initResult();
				this.initResult();
			}
			break;
		case ResultViewer.STATE.START:
		case ResultViewer.STATE.RANKDESC:
		case ResultViewer.STATE.QUITING:
		case ResultViewer.STATE.BACK_TO_TITLE_TRANSPOSE:
		case ResultViewer.STATE.STAFFROLL_TRANSPOSE:
			if (this.cleared)
			{
				// The cleared title is rebuilt on every frame for the first 70 frames, then on
				// every tenth frame. The per-character callback also fills the shadow drawer.
				if (this.t <= 70 || (this.t - 70) % 10 == 0)
				{
					this.ChrMasterUp.DrawStringTo(this.MdTitle, "MASTER UP !!", 0f, 0f, ALIGN.CENTER, ALIGNY.MIDDLE, false, 0f, 0f, new fnDrawOneCharacterMd(this.fnDrawClearedTitle));
					this.MdTitle.updateForMeshRenderer(false);
					this.MdTitleShadow.updateForMeshRenderer(false);
				}
			}
			else
			{
				this.redrawFailedTitle0(this.t);
			}
			if (state == ResultViewer.STATE.QUITING || state == ResultViewer.STATE.BACK_TO_TITLE_TRANSPOSE || state == ResultViewer.STATE.STAFFROLL_TRANSPOSE)
			{
				if (this.Tf != null && !this.Tf.redraw(this.MdFilter, fcnt))
				{
					this.Tf = null;
				}
			}
			if (this.kiracon_state != ResultViewer.KIRACON_STATE.OFFLINE && this.kiracon_state != ResultViewer.KIRACON_STATE.WAITING)
			{
				this.KiraCon.run(1);
			}
			break;
		case ResultViewer.STATE.FADEOUT:
		{
			// Example: at t = 25 the doughnut's hole is half the screen in each direction. At t =
			// 50 the filter is cleared and disabled, and draw_flag is set to false.
			float tz = (float)this.t / 50f;
			if (tz >= 1f)
			{
				this.MdFilter.clear(false);
				this.MMRD.GetMeshRenderer(this.MdFilter).enabled = false;
				this.draw_flag = false;
			}
			else
			{
				this.MdFilter.RectDoughnut(0f, 0f, (float)Screen.width, (float)Screen.height, 0f, 0f, (float)Screen.width * tz, (float)Screen.height * tz, false);
			}
			this.MdFilter.updateForMeshRenderer(false);
			this.t += fcnt;
			break;
		}
		case ResultViewer.STATE.PAUSING_RETRY:
		case ResultViewer.STATE.PAUSING_BACK_TO_TITLE_TRANSPOSE:
			if (this.Tf != null && !this.Tf.redraw(this.MdFilter, fcnt))
			{
				this.Tf = null;
			}
			break;
		}
	}

	/// <summary>
	/// Per-character callback. Character index starts 2.5·index frames after t, so the characters
	/// appear one after another. It takes the top h pixels of the glyph's rect, since sprite rect y
	/// counts from the bottom. The colour index is reduced modulo the seven entries of
	/// AMasterUpCol. Adding 112, a multiple of 7, leaves the remainder unchanged while moving the
	/// sum up. The shadow copy is offset by (+6, −5).
	/// </summary>
	private MeshDrawer fnDrawClearedTitle(MeshDrawer _Md, BMListChars Chr, char the_char, int index, int line_index, int line_cnt)
	{
		Sprite ch = Chr.getChar(the_char);
		float ct = (float)this.t - (float)index * 2.5f;
		if (ct <= 0f)
		{
			return null;
		}
		float tz = X.ZLINE(ct, 22f);
		float width = ch.rect.width;
		float h = X.Mn<float>(Chr.ch * tz, ch.rect.height);
		_Md.initForImg(Chr.texture, ch.rect.x, ch.rect.y + ch.rect.height - h, width, h);
		_Md.Col = ResultViewer.AMasterUpCol[(X.ANM(this.t, 7, 10f) + 112 - index) % 7];
		_Md.RectBL(Chr.curx - width * 0.5f, -24f + Chr.cury, width, h, false);
		this.MdTitleShadow.initForImg(Chr.texture, ch.rect.x, ch.rect.y + ch.rect.height - h, width, h);
		this.MdTitleShadow.RectBL(Chr.curx - width * 0.5f + 6f, -24f + Chr.cury - 5f, width, h, false);
		return null;
	}

	/// <summary>
	/// Runs in stages on t. At t = 0 it sets up the materials, the shadow (turned by 2π/72, that is
	/// 5°), the quaker and a 6° tilt. Before t = 18 it scales the title from 6 down to 1. At t = 18
	/// the quake and the sound start. At t = 21 it switches to the multiply material. From t = 66
	/// the title falls for 70 frames.
	/// </summary>
	private void redrawFailedTitle0(int t)
	{
		MeshDrawer Md = this.MdTitle;
		Material Mtr = this.MtrFailed;
		Transform Trs = this.GobTitle.transform;
		if (t == 0)
		{
			Mtr.SetTexture("_MainTex", MTR.ImgUiFailed.texture);
			this.MMRD.setMaterial(Md, Mtr);
			Md.initForImg(MTR.ImgUiFailed);
			this.MMRD.setMaterial(this.MdTitleShadow, MTRX.blend2Mtr(BLEND.MUL, MTR.ImgUiFailedH));
			this.MdTitleShadow.clear(false);
			this.MdTitleShadow.Col = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
			this.MdTitleShadow.DrawRotaGraph(0f, 0f, 1f, 0.013888889f * X.PI2, MTR.ImgUiFailedH, false);
			this.MdTitleShadow.updateForMeshRenderer(false);
			this.QuFailed = new Quaker(Trs);
			Trs.localPosition = new Vector3(0f, 0f, 0f);
			Trs.localRotation = Quaternion.Euler(0f, 0f, 6f);
		}
		if (t < ResultViewer.failed_anim_appear_t)
		{
			Md.Col = MTRX.cola.White().blend(4278190080u, X.ZLINE((float)t, ResultViewer.failed_anim_appear_t)).C;
			// scale = 1 + 5·(1 − ZLINE factor), so it is 6 when that factor is 0 and 1 when it is
			// 1.
			float scale = 1f + (1f - X.ZLINE((float)t, ResultViewer.failed_anim_appear_t)) * 5f;
			Mtr.SetFloat("_Blend", 1f - X.ZSINV((float)t, ResultViewer.failed_anim_appear_t) * 0.6f);
			Md.DrawScaleGraph(0f, 0f, scale, scale, null);
			Md.updateForMeshRenderer(false);
			return;
		}
		if (t < ResultViewer.failed_fall_t)
		{
			if (t == ResultViewer.failed_anim_appear_t)
			{
				this.QuFailed.Vib(12f, ResultViewer.quake_t, 3f, 0);
				Md.updateForMeshRenderer(false);
				SND.play("result_failure");
			}
			// qt is −3 at t = 18, and the quaker runs every third frame from then on. After qt is
			// checked, nothing is redrawn past t = 48 until the fall begins.
			int qt = t - ResultViewer.failed_anim_appear_t - 3;
			if (qt % 3 == 0)
			{
				this.QuFailed.run(3);
			}
			if (qt < 0 || t > ResultViewer.failed_anim_qt)
			{
				return;
			}
			if (qt == 0)
			{
				Md.Col = MTRX.cola.White().C;
				this.MMRD.setMaterial(Md, MTRX.blend2Mtr(BLEND.MUL, MTR.ImgUiFailed));
				Md.DrawScaleGraph(0f, 0f, 1f, 1f, null);
				Md.updateForMeshRenderer(false);
				return;
			}
		}
		else
		{
			int ft = t - ResultViewer.failed_fall_t;
			if (ft >= 70)
			{
				return;
			}
			Trs.localRotation = Quaternion.Euler(0f, 0f, 0.06f * X.ZCOS((float)(ft - 5), 50f) * 360f + 6f);
			Vector3 localPosition = Trs.localPosition;
			localPosition.y = -(float)Screen.height * (-0.1f * X.ZSIN((float)ft, 28f) + 1.2f * X.ZPOW((float)(ft - 4), 49f)) / IN.ppu;
			Trs.localPosition = localPosition;
		}
	}

	/// <summary>
	/// Pauses everything in Actv and destroys the rank description and both button containers. The
	/// containers are made together in btnsInit, so checking Btns is enough.
	/// </summary>
	public void deactivate()
	{
		this.Actv.Pause();
		this.MdFilter.clear(false);
		this.MdFilter.Col = ResultViewer.FilterCol;
		if (this.RankDesc != null)
		{
			IN.DestroyOne(this.RankDesc);
			this.RankDesc = null;
		}
		if (this.Btns != null)
		{
			this.Btns.Destroy();
			this.BtnsStar.Destroy();
			this.Btns = null;
			this.BtnsStar = null;
		}
	}

	private void OnDestroy()
	{
		this.deactivate();
	}

	/// <summary>
	/// When after is false, the sparkles are scaled by 6, move fast and do not loop. When it is
	/// true, they are scaled by 1, sit at 36 % of the screen height, move slower and loop. If the
	/// container ends up holding no sparkles, the state becomes OFFLINE and redraw stops running
	/// it.
	/// </summary>
	public void initKiraCon(bool after)
	{
		this.GobKira.transform.localPosition = new Vector3(0f, 0f, 0f);
		float scale = after ? 1f : ResultViewer.kira_enlarge_scale;
		this.KiraCon.xmargin = (after ? 1.4f : 0.6f);
		this.KiraCon.base_y = (after ? ((float)Screen.height / IN.ppu * 0.36f) : 0f);
		this.GobKira.transform.localScale = new Vector3(scale, scale, 1f);
		// The source is GM.UiKiraCon for the enlarged start and for a failed run's first start.
		// When switching from INIT it is null, so the existing sparkles are kept.
		this.KiraCon.initResult((!after || this.kiracon_state == ResultViewer.KIRACON_STATE.WAITING) ? GM.UiKiraCon : null, (float)(Screen.width + 100) / IN.ppu / scale / 2f, after ? 0.35f : 0.6f);
		this.KiraCon.loop_enable = after;
		if (!after)
		{
			this.KiraCon.xspd = -4.8f * scale / IN.ppu;
			if (this.KiraCon.get_count() == 0)
			{
				this.kiracon_state = ResultViewer.KIRACON_STATE.OFFLINE;
				return;
			}
			this.kiracon_state = ResultViewer.KIRACON_STATE.INIT;
			return;
		}
		else
		{
			this.KiraCon.xspd = -2.2f * scale / IN.ppu;
			if (this.KiraCon.get_count() == 0)
			{
				this.kiracon_state = ResultViewer.KIRACON_STATE.OFFLINE;
				return;
			}
			this.kiracon_state = ResultViewer.KIRACON_STATE.AFTER;
			return;
		}
	}

	/// <summary>
	/// Depends on the STATE order: START and every state after it count as active, while FADEOUT,
	/// OFFLINE and FADEIN do not.
	/// </summary>
	public bool isActive()
	{
		return this.state >= ResultViewer.STATE.START;
	}

	public float base_z
	{
		get
		{
			return this.GobBase.transform.position.z;
		}
	}

	private GameObject GobBase;

	private MultiMeshRenderer MMRD;

	private MeshDrawer MdBkg;

	private MeshDrawer MdKira;

	private MeshDrawer MdTitle;

	private MeshDrawer MdTitleShadow;

	private MeshDrawer MdRowTitle;

	private MeshDrawer MdRow;

	private MeshDrawer MdFilter;

	private GameObject GobTitle;

	private GameObject GobTitleShadow;

	private GameObject GobKira;

	private Material MtrFailed;

	private Quaker QuFailed;

	/// <summary>
	/// Set by each transition. redraw nulls it when its redraw returns false, and runDraw waits for
	/// that null before leaving.
	/// </summary>
	private TransFader Tf;

	private Effect EF;

	private CSPIC CsPic;

	private PauseMemContainer Actv;

	private BtnContainer<aBtn> Btns;

	private BtnContainer<aBtn> BtnsStar;

	private RankDescShower RankDesc;

	private bool cleared;

	/// <summary>
	/// Starts at OFFLINE, so isActive is false until the results begin. The enum's order is used by
	/// isActive.
	/// </summary>
	private ResultViewer.STATE state = ResultViewer.STATE.OFFLINE;

	public static readonly Color32[] AMasterUpCol = new Color32[]
	{
		new Color32(253, 184, 184, 0),
		new Color32(byte.MaxValue, 192, 242, 0),
		new Color32(207, 192, byte.MaxValue, 0),
		new Color32(185, 227, byte.MaxValue, 0),
		new Color32(185, byte.MaxValue, 216, 0),
		new Color32(213, byte.MaxValue, 185, 0),
		new Color32(byte.MaxValue, 222, 172, 0)
	};

	/// <summary>
	/// Frame times on t for the title shrink, the row labels, the rows, the buttons, the picture
	/// and (through rankt) the stars.
	/// </summary>
	private const int T_TITLE_SMALLER = 80;

	private const int T_TITLE_SMALL_ANIM = 50;

	private const int T_TITLE_SMALL_ANIM_FAILED = 140;

	private const int T_RESULT_ROW_APPEAR = 132;

	private const int T_RESULT_TITLE_APPEAR = 122;

	private const int T_RESULT_TITLE_APPEAR_ANIM = 180;

	private const int T_BTN_APPEAR = 150;

	private const int T_STAR_APPEAR = 170;

	private const int T_ROW_DELAY = 4;

	private const int T_CSPIC = 115;

	private const int PX_ROW_SHIFT_Y_FROM_TOP = -118;

	private const int PX_ROW_INTV_Y = 32;

	private const int PX_ROW_INTV_Y_LAST = 48;

	private const int CLEAR_CHAR_ANIM_T = 10;

	/// <summary>
	/// Only INIT and AFTER make redraw run the sparkle container.
	/// </summary>
	private ResultViewer.KIRACON_STATE kiracon_state;

	private int stage_num;

	private int clear_rank;

	/// <summary>
	/// Frame counter of the results. Reset by initFade, initFadeOut and initResult.
	/// </summary>
	private int t;

	private int rankt;

	private RankStar Ranks;

	private UiKirakiraContainer KiraCon;

	private const float kira_enlarge_scale = 6f;

	private BMListChars ChrMasterUp;

	private BMListChars ChrData;

	/// <summary>
	/// Set from MTR.AResultTitle, so the number of rows follows the label sprites.
	/// </summary>
	public readonly int row_max;

	public const int col_max = 7;

	public static readonly Color32 FilterCol = C32.codeToColor32(4285889711u);

	/// <summary>
	/// Frame marks for the failed title: appear until 18, quake for 30, stop redrawing after 48,
	/// fall from 66.
	/// </summary>
	private const int failed_anim_appear_t = 18;

	private const int quake_t = 30;

	private const int failed_anim_qt = 48;

	private const int failed_fall_t = 66;

	/// <summary>
	/// Set to true by the fades and transitions, and to false when the fade-out ends.
	/// </summary>
	public bool draw_flag;

	public static int rscnt = 0;

	private enum KIRACON_STATE
	{
		OFFLINE,
		INIT,
		WAITING,
		AFTER
	}

	private enum RSLT_ROW
	{
		STAGE,
		GETSTAR,
		DROPSTAR,
		COLLECT,
		DAMAGED,
		KNOCKEDOUT,
		PLAYINGTIME,
		SCORE
	}

	/// <summary>
	/// The order matters: isActive compares with START.
	/// </summary>
	private enum STATE
	{
		FADEOUT,
		OFFLINE,
		FADEIN,
		START,
		RANKDESC,
		BTNWAIT,
		QUITING,
		BACK_TO_TITLE_TRANSPOSE,
		STAFFROLL_TRANSPOSE,
		PAUSING_RETRY,
		PAUSING_BACK_TO_TITLE_TRANSPOSE
	}
}
