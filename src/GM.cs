/*
 * Runs one Unity game scene as a singleton. Awake claims the static Instance slot and starts
 * loading game resources through MTR.initG, and Update then drives a state machine of INIT, GAME,
 * PAUSE, PAUSE_DEACTIVATION and RESULT. Once resources are ready, initializeCharacters builds the
 * player, stage, effects, UI and pause bookkeeping into static fields, lays out the cameras and
 * starts a stage with initS. During GAME, runMain steps stage logic, clock and player once per
 * simulated frame, then redraws effects and gauges once for the whole batch. The static fields
 * serve as a shared hub for other classes, and OnDestroy clears them. Pixel constants are divided
 * by ppu (64) to give Unity units.
 */
using UnityEngine;
using XX;
using System;
using UnityEngine.SceneManagement;
using PixelLiner;


public class GM : MonoBehaviour
{
	public ScPlayer PrefabPlayer;
	public GameObject PrefabStar;
	public GameObject PrefabBomb;
	public GameObject PrefabStarL;
	public GameObject PrefabItemCure;
	public GameObject PrefabItemSpeedup;
	public GameObject PrefabItemShield;
	public GameObject PrefabEffect;
	public GameObject PrefabPause;
	public GameObject PrefabGbg;
	public GameObject PrefabUiBase;
	public GameObject PrefabUiG;
	public GameObject PrefabUiGT;
	/// <summary>
	/// Width of the play area in screen pixels. The rest of the screen width becomes the UI column
	/// (uiw in initializeCharacters).
	/// </summary>
	public const int gamew = 900;
	public const int h = 540;
	/// <summary>
	/// Set by resetUIPosition to the play area's horizontal pixel offset from the screen centre.
	/// For example, a 1280-wide screen with the UI on the left gives 640 - 450 = 190.
	/// </summary>
	public static float gamex;

	/// <summary>
	/// _ITEM_BASE shares 1000 with ITEM_CURE and every item kind is at or above it. DEF and ALL
	/// share -1, so the two cannot be told apart by value.
	/// </summary>
	public enum OBJ : int
	{
		DEF = -1, // 未定義
		STAR = 0,
		BOMB = 1,
		FASTBOMB = 2,
		STARL = 3,
		_ITEM_BASE=1000,
		ITEM_CURE = 1000,
		ITEM_SPEEDUP = 1001,
		ITEM_SHIELD = 1002, 
		ALL=-1, // 全てが成り立つ(isAlive() にしか使わない想定)
	};

	public const int speedUpTime = 420;
	public static readonly int T_SPDUP_FINE = 2; // fpsが2段階でスピードアップ画像エフェクトを更新する
	public static readonly int SPDUP_AFTERIMAGE_SIZE = 12; // ゴースト残像数

	public const int shieldTime = 400;
	public const int shieldStarOne = 160;
	public const int initWait = 150;
	public const int endWait = 60;
	public const float ppu = 64f;
	public enum STARPOS : int
	{
		HIGH = 0,
		MIDDLEHIGH=1,
		MIDDLE  = 2,
		LOW  = 3,
		DROPPED  = 4
	};
	/// <summary>
	/// Scores are keyed by the STARPOS names, and they are not ordered by height: LOW is the
	/// largest at 1000.
	/// </summary>
	public enum SCORE : int
	{
		HIGH = 800,
		MIDDLEHIGH = 500,
		MIDDLE = 300,
		LOW = 1000,
		DROPPED = 100
	};
	public const float px_underpos_star = -156;
	public const float px_initpos_star = 380;
	public const int gameh = 426;
	public const int px_game_center_y = 57;
	/// <summary>
	/// 57 / 64 = 0.890625 units.
	/// </summary>
	public const float game_center_y = (float)px_game_center_y / ppu;
	/// <summary>
	/// Starts at -2.4375 (-156 / 64). initializeCharacters overwrites it with the top edge of the
	/// ground rect.
	/// </summary>
	public static float underpos = -2.4375f;
	public const float px_lmargin = 30;
	public const float px_left = -440;
	public const float px_right = 440;
	public const float px_width = 880;
	/// <summary>
	/// 900 / 64 = 14.0625 units. The pos_left and pos_right values below come to ±440 / 64 =
	/// ±6.875.
	/// </summary>
	public const float gamew_gu = (float)gamew / ppu;
	public const float h_gu = (float)h / ppu;
	public const float underpos_star = px_underpos_star / ppu;
	public const float initpos_star = px_initpos_star / ppu;
	public const float pos_left = px_left / ppu;
	public const float pos_right = px_right / ppu;
	public const float pos_width = px_width / ppu;
	public const float pos_margin = px_lmargin / ppu;
	public const float px_starline_top = 241;
	public const float px_starline_middle = 130;
	public const float px_starline_under = 47;
	/// <summary>
	/// 241 / 64 ≈ 3.77, 130 / 64 = 2.03125 and 47 / 64 = 0.734375 units.
	/// </summary>
	public const float starline_top = px_starline_top / ppu;
	public const float starline_middle = px_starline_middle / ppu;
	public const float starline_under = px_starline_under / ppu;


	public enum SSTATE : int
	{
		ACTIVE = 0,
		FAILURE = 1,
		CLEAR = 2,
	};

	/// <summary>
	/// Only Awake and changeState write this state. changeState also sets t_state to -1, so the
	/// first runMain step after a change counts it up to 0.
	/// </summary>
	private enum STATE : int
	{
		INIT = 0,
		GAME = 1,
		PAUSE=2, // 一時停止中
		PAUSE_DEACTIVATION = 3, // PAUSE状態から解除した後のステートで、星をネガ発光させているもの
		RESULT = 4, // 終了まとめ
	};

	public static float uiw;
	public static float mainw;
	public static bool ui_left;
	public static bool uig_for_left = true;
	/// <summary>
	/// Stage number that initializeCharacters passes to initS. It is static and OnDestroy does not
	/// reset it, so it keeps its value across scene loads.
	/// </summary>
	public static int start_stage = 6;

	private static int t_state = 0;

	private static STATE state = STATE.INIT;

	/// <summary>
	/// Reads the stage's frame counter. It is 0 before Stt exists and after OnDestroy clears it.
	/// HpGage uses it to throttle redraws.
	/// </summary>
	public static int gamet
	{
		get
		{
			return Stt != null ? Stt.frame : 0;
		}
	}
												 

	public static int score;
	public static int hiscore;

	/// <summary>
	/// Filled by initializeCharacters, except UiKiraCon, which initS fills. Other classes reach the
	/// scene's objects through these fields.
	/// </summary>
	public static ScPlayer CS;
	public static CSPIC CsPic;
	public static GM Instance;
	public static StageStt Stt;
	public static GameObject UiBase;
	public static GameObject UiG;
	public static GameObject UiGT;
	public static GameObject Cvs;
	public static Camera MainCam;
	public static Camera CSPICCam;
	public static GBG Gbg;
	public static XX.Effect EF;
	public static Clock UiClock;
	public static HpGage UiHpGage;
	public static UiCounterData UiCntData;
	public static UiKirakiraContainer UiKiraCon;
	public static UiBg UiBgI;
	public static UiStarBg UiStarBgI;
	public static aBtn UiBtnPause;
	public static PAUSE PauseInstance;
	public static DropObjectContainer DropCon;
	public static XX.AfterImageDrawer SpdUpImage;
	public static ResultViewer ResView;
	public static XX.Quaker Qu;
	public static XX.PauseMemContainer PauseRslt;
	/// <summary>
	/// Only initClear sets this true. Awake, initS and initFailure reset it to false.
	/// </summary>
	private static bool stage_cleared = false;

	/// <summary>
	/// A second GM created while Instance is set destroys its own GameObject, so only the first one
	/// survives. The first one resets the static state, which otherwise outlives scene reloads, and
	/// starts loading game resources.
	/// </summary>
	public void Awake()
	{
		if (Instance != null)
		{
			Destroy(this.gameObject);
			return;
		}
		state = STATE.INIT;
		t_state = 0;
		stage_cleared = false;
		Instance = this;
		MTR.initG();
	}

	public void Update()
	{
		switch (state)
		{
		case STATE.INIT:
			// Polled each frame until both MTRX's shared resources and MTR's game resources are
			// ready. The state leaves INIT here, so initializeCharacters runs only once.
			if (MTRX.prepared && MTR.preparedG)
			{
				SCX.init();
				XX.BGM.load("sc_game");
				changeState(STATE.GAME);
				initializeCharacters();
			}
			break;

		case STATE.GAME:
			// Escape toggles pause through pauseInit, and that frame runs no simulation.
			if (IN.isEscPushDown())
			{
				pauseInit();
			}
			else
			{
				// In debug mode with debug input on, 40 logic steps run per Update as a
				// fast-forward. Otherwise one step runs.
				runMain(XX.X.DEBUG && XX.IN.isDebugOn() ? 40 : 1);
			}
			break;
		case STATE.RESULT:
			ResView.runDraw();
			break;
		case STATE.PAUSE:
			PauseInstance.run();
			break;
		// While PauseInstance.run returns true the resume animation continues. When it returns
		// false, pauseInit() runs with no button; because isPause() is still true, it takes the
		// resume branch and returns to GAME.
		case STATE.PAUSE_DEACTIVATION:
			if (!PauseInstance.run()) pauseInit();
			EF.runDraw();
			break;
		}
	}

	/// <summary>
	/// 内部計算を fcnt回まとめて進め、描画は fcnt倍のフレーム量で一度に更新する。
	/// </summary>
	public void runMain(int fcnt=1)
	{
		// Each step runs stage logic, then the clock, then t_state, then the player.
		for (int i = 0; i < fcnt; i++)
		{
			Stt.play();
			UiClock.runDraw();
			t_state++;
			CS.run();
		}
		// Scales the animation frame count by fcnt so drawing catches up with every simulated
		// step. For example, with fcnt 40 the draw calls receive 40 times X.AF.
		int af = XX.X.AF * fcnt;

		EF.runDrawOrRedrawMesh(XX.X.D, af);
		// The result view, background, HP gauge and afterimage are redrawn only when X.D is true.
		// EF receives the flag instead of being skipped.
		if (XX.X.D)
		{
			if (ResView.draw_flag) ResView.redraw(af);
			Gbg.runDraw(af);
			UiHpGage.runDraw(af);
			SpdUpImage.runDraw(af);
		}

		// The quake advances by the number of simulated steps, not by af.
		Qu.run(fcnt);
	}

	/// <summary>
	/// Called once from the INIT state. The order matters: PauseRslt is created first, EF before
	/// ResultViewer (which takes it), and CS and CsPic before they are registered with PauseRslt.
	/// UiG, UiGT, UiBase and CsPic must exist before resetUIPosition, which must run before initS.
	/// </summary>
	public void initializeCharacters()
	{
		PauseRslt = new XX.PauseMemContainer();

		uiw = UnityEngine.Screen.width - gamew;

		Transform ThisT = this.transform;

		Transform GgT = XX.IN.FindChild(XX.IN.FindChild(ThisT, "Ground"), "GroundQuad");
		GameObject Gg = GgT.gameObject;
		Vector3 slsc = GgT.localScale;
		// Widens the ground quad to the play width plus 16 pixels: 14.0625 + 0.25 = 14.3125 units.
		slsc.x = gamew_gu + 16 / ppu;
		GgT.localScale = slsc;
		MainCam = UnityEngine.GameObject.Find("Main Camera").GetComponent<Camera>();
		CSPICCam = UnityEngine.GameObject.Find("CSPICCamera").GetComponent<Camera>();

		RectTransform RGg = Gg.GetComponent<RectTransform>();
		// Replaces the default with the ground rect's top edge in world y.
		underpos = RGg.position.y + RGg.rect.height;
		EffectItemGob.initEffectItemGob();

		Cvs = UnityEngine.GameObject.Find("Canvas");

		// The player spawns 2.2 units up and is parented under GM.
		CS = Instantiate(PrefabPlayer, new Vector3(0, 2.2f, 0), Quaternion.identity);
		CS.transform.SetParent(transform);

		DropCon = new DropObjectContainer(transform);

		Stt = new StageStt();

		EF = UnityEngine.GameObject.Instantiate(PrefabEffect, Vector3.zero, Quaternion.identity).GetComponent<XX.Effect>();
		EF.transform.SetParent(transform);
		EF.initEffect(MainCam);

		PauseInstance = UnityEngine.GameObject.Instantiate(PrefabPause, Vector3.zero, Quaternion.identity).GetComponent<PAUSE>();
		Qu = new XX.Quaker(transform);
		
		SpdUpImage = IN.FindChild(transform, "SpdUpImage").gameObject.GetComponent<XX.AfterImageDrawer>();
		SpdUpImage.fine_time = T_SPDUP_FINE;
		SpdUpImage.Alloc(SPDUP_AFTERIMAGE_SIZE);
		UiGT = Instantiate(PrefabUiGT, new Vector3(0f, 0, 0), Quaternion.identity);
		UiGT.transform.SetParent(Cvs.transform);
        UiG = Instantiate(PrefabUiG, new Vector3(0f, 0, 0), Quaternion.identity);
        UiG.transform.SetParent(Cvs.transform);
        UiBtnPause = IN.FindChild(UiG.transform,"PauseButton").gameObject.GetComponent<aBtn>();
        UiBtnPause.z_push_click = false;
        // The button passes itself to pauseInit. If the button is not already checked, that call
        // always pauses, because a non-null button forces set_pause to true.
        UiBtnPause.addClickFn(pauseInit);
		UiBtnPause.initializeSkin(null, "");
		UiBtnPause.click_snd = "";

        UiBase = Instantiate(PrefabUiBase, new Vector3(0f, 0, 0), Quaternion.identity);
		UiBase.transform.SetParent(Cvs.transform);

		uig_for_left = true;
		UiBgI = GameObject.Find("UiBg").GetComponent<UiBg>();
		UiStarBgI = GameObject.Find("UiBgStars").GetComponent<UiStarBg>();
		UiCntData = IN.Find("CounterData",UiG).GetComponent<UiCounterData>();
		UiClock = IN.Find("ClockBase",UiG).GetComponent<Clock>();
		CsPic = UnityEngine.GameObject.Find("CSPIC").GetComponent<CSPIC>();
		UiHpGage = new HpGage(UiGT);
		Gbg = UnityEngine.GameObject.Instantiate(PrefabGbg, new Vector3(0f, 0, 0), Quaternion.identity).GetComponent<GBG>();
		Gbg.transform.SetParent(Cvs.transform);
		Qu.AttachTransform(Gbg.transform);
		// Lets TX expressions query "isShieldActive" through fnListenerGm.
		TX.addListenerEval(fnListenerGm);
		ResView = new ResultViewer(GameObject.Find("ResultViewer"), EF);

		// These components are frozen by initResult through Pause and restarted by initS through
		// Resume.
		PauseRslt.Add(UiBgI);
		PauseRslt.Add(UiStarBgI);
		PauseRslt.Add(CsPic);
		PauseRslt.Add(CsPic.GetComponent<Spine.Unity.SkeletonAnimation>());
		PauseRslt.Add(CS.GetComponent<PixelLiner.PxlCharaAnimator>());

		BGM.replace(90,1,true);

		resetUIPosition();
		initS(start_stage);
	}


	/// <summary>
	/// Splits the screen horizontally between the main camera (gamew pixels) and the UI camera (uiw
	/// pixels), with ui_left choosing the side. For example, on a 1280 screen with the UI on the
	/// right: main rect x 0, width 0.703; UI rect x 900/1280 ≈ 0.703, width 0.297; gamex -190;
	/// uicamborn 640 - 190 = 450, so the UI camera sits at x 450/64 ≈ 7.03.
	/// </summary>
	public void resetUIPosition()
	{
		EF.Identity();
		Camera uicam = UnityEngine.GameObject.Find("UICamera").GetComponent<Camera>();
									 
		Rect main_rect = MainCam.rect;
		Rect ui_rect = uicam.rect;
		main_rect.width = (float)gamew / (float)UnityEngine.Screen.width;
		ui_rect.width = uiw / (float)UnityEngine.Screen.width;

		float uicamborn;
		if (ui_left)
		{
			gamex = UnityEngine.Screen.width / 2 - gamew / 2;
			uicamborn = -UnityEngine.Screen.width / 2 + uiw / 2;
			// The main camera starts after the UI column: (1280 - 900) / 1280 ≈ 0.297.
			main_rect.x = (float)(UnityEngine.Screen.width - gamew) / (float)UnityEngine.Screen.width;
			ui_rect.x = 0;
		}
        else
        {
			gamex = -UnityEngine.Screen.width / 2 + gamew / 2;
			uicamborn = UnityEngine.Screen.width / 2 - uiw / 2;
			main_rect.x = 0;
			ui_rect.x = (float)(UnityEngine.Screen.width - uiw) / UnityEngine.Screen.width;
        }


        MainCam.rect = main_rect;
		uicam.rect = ui_rect;
		Vector3 P = uicam.transform.position;
		P.x = uicamborn / ppu;
		uicam.transform.position = P;
		// UiBase and UiGT share the UI camera's x and y but sit at z 0.
		P.z = 0;
		UiBase.transform.position = P;
		UiGT.transform.position = P;
		P = CsPic.transform.position;
		// Places CsPic 0.13 units right of the UI column's centre.
		P.x = uicamborn / ppu + 0.13f;
		CsPic.transform.position = P;
		P = UiG.transform.position;
		P.x = gamex/  ppu;
		UiG.transform.position = P;

		// uig_for_left records which side UiG's children are laid out for. Each child's local x is
		// mirrored only when the side changes, so repeated calls with the same side change
		// nothing. initializeCharacters sets it true before the first call.
		if (uig_for_left != ui_left)
		{
			uig_for_left = ui_left;
			var chc = UiG.transform.childCount;
			for (int i = 0; i < chc; i++)
			{
				var ch = UiG.transform.GetChild(i).gameObject;
				P = ch.transform.localPosition;
				P.x *= -1;
				ch.transform.localPosition = P;
			}
		}

		UiBgI.resetUIPosition();
	}


	/// <summary>
	/// Restarts a stage from scratch and ends in GAME, whether it was called from play, pause or
	/// result.
	/// </summary>
	public void initS(int stagenum)
	{
		stage_cleared = false;

		if (state == STATE.PAUSE || state == STATE.PAUSE_DEACTIVATION)
		{
			// pauseDeactivate moves to PAUSE_DEACTIVATION, so the following pauseInit() sees
			// isPause() true and takes its resume branch, which restores input memory and
			// re-enables rigidbodies.
			pauseDeactivate();
			PauseInstance.deactivate(true);
			pauseInit();
		}

		XX.BGM.Half.Rem("result");
		XX.BGM.Half.Rem("pause");
		Qu.clear();

		ResView.initFadeOut();
		EF.clear();
		EF.setLayer(3);
		Gbg.initS();
		// Must run before UiCntData and UiClock are set up, because they read Stt.Info,
		// Stt.alltime and Stt.timeLevelPerFrame.
		Stt.init(stagenum, false);
		DropCon.initS();

		CS.initS();
		UiCntData.initS(Stt.Info);
		UiClock.initClock(Stt.alltime, Stt.timeLevelPerFrame, Stt.Info.firsttimelevel);
		UiHpGage.initS();
		SpdUpImage.Clear();
		UiBgI.initS();
		UiKiraCon = UiBgI.KiraCon;

		// Restores the in-game effect setup that initResult changes: layers 0, z bounds 3 and
		// -0.5, and MainCam for meshes.
		EF.topBaseZ = 3;
		EF.bottomBaseZ = -0.5f;
		EF.layer_effect_top = EF.layer_effect_bottom = 0;
		EF.CameraForMesh = MainCam;
		EF.clear();
		EF.setE("stage_blackout", 0, 0, 0, 270, 0);
		EF.setE("stage_tutorial", 0, 0, 0, stagenum, 0);
		// Queues the blackout and tutorial effects, with the stage number as a parameter, and
		// draws them once with a frame count of 0 before play begins.
		EF.runDraw(0);
		CsPic.initS();
        // Undoes the PauseRslt.Pause from initResult.
        PauseRslt.Resume();

		UiBtnPause.bind();
		changeState(STATE.GAME);
	}

	/// <summary>
	/// Freezes the registered components, deletes all stars and enters RESULT, where Update only
	/// drives ResView. Effects then move to the UIG layer at 0.0001 below ResView.base_z and render
	/// through CSPICCam.
	/// </summary>
	public static void initResult()
	{
		PauseRslt.Pause();
		Stt.deleteAllStar(true);
		changeState(STATE.RESULT);

		EF.layer_effect_top = EF.layer_effect_bottom = LayerMask.NameToLayer("UIG");
		EF.topBaseZ = EF.bottomBaseZ = ResView.base_z - 0.0001f;
		EF.CameraForMesh = CSPICCam;
		EF.clear();
		BGM.Half.Add("result");
	}

	/// <summary>
	/// Differs from initClear in its effect parameters, sound, Gbg call and stage_cleared value.
	/// Neither method changes state.
	/// </summary>
	public static void initFailure()
	{
		XX.X.dl("morning comes", false);
		EF.setE("stage_whiteout", 0, 0, 180f, 70, 0);
		UiClock.timerStop();
		Gbg.initFailure();
		XX.SND.play("stagefailure");
		stage_cleared = false;
	}

	public static void initClear()
	{
		XX.X.dl("stage clear", false);
		EF.setE("stage_whiteout", 0, 0, 255f, 80, 0);
		UiClock.timerStop();
		Gbg.initClear();
		XX.SND.play("stageclear");
		stage_cleared = true;
	}

	public void destroyOne(GameObject _Gob)
	{
		Destroy(_Gob);
	}

	public static void gameEndInit()
	{
	    btnReset();
        ResView.initFade();
		UiBtnPause.hide();
	}

	public void transposeTitle(bool to_staffroll=false)
	{
		BGM.Half.Rem("result");
		BGM.Half.Rem("pause");
        SceneManager.LoadScene(to_staffroll ? "Staffroll" : "Title");
	}

	/// <summary>
	/// Toggles pause. With no button, from Escape or the end of the resume animation, it pauses
	/// when not paused and resumes otherwise. With a button it returns at once if the button is
	/// already checked; otherwise it always pauses. Rigidbodies are disabled while paused. It
	/// always returns true.
	/// </summary>
	public static bool pauseInit(aBtn _B = null)
	{
		if (_B != null && _B.isChecked()) return true;

		bool set_pause = !isPause() || _B != null;
		if (set_pause)
		{
			changeState(STATE.PAUSE);
			UiBtnPause.hide();
			UiBtnPause.SetChecked(true, true);
			PauseInstance.activate();
			CsPic.cancel_auto_resume = true;
			XX.IN.PauseMem(true);
			XX.BGM.Half.Add("pause");
		}
		else
		{
			changeState(STATE.GAME);
			CsPic.cancel_auto_resume = false;
			XX.IN.ResumeMem(true);
		}
		
		DropCon.setEnabledRigidBody(!set_pause);
		
		return true;
	}

	public static void pauseDeactivate(bool change_state=true)
	{
		// Re-arms the pause button and removes the "pause" entry from BGM.Half. With change_state,
		// the game enters PAUSE_DEACTIVATION, so Update plays the resume animation before
		// pauseInit returns to GAME.
		UiBtnPause.SetChecked(false, true);
		UiBtnPause.bind();
		XX.BGM.Half.Rem("pause");
		if (change_state) changeState(STATE.PAUSE_DEACTIVATION);
	}
	
	private static void changeState(STATE st)
	{
		state = st;
		t_state = -1;
	}


	public static XX.EfParticle PtcN(string ptc_name, float _x, float _y, float _z, int _time, int _saf = 0)
	{
		return EF.PtcN(ptc_name, _x, _y, _z, _time, _saf);
	}

	public static void addStarCount(int _val = 1)
	{
		UiCntData.CntStars.addStarCount(_val);
	}

	public static int getStarCount()
	{
		return (int)UiCntData.CntStars.get_counter_value();
	}

	public static void addScore(int i)
	{
		UiCntData.CntScore.addScore(i);
	}

	public static int getScore()
	{
		return UiCntData.CntScore.getScore();
	}

	public static void setHiScore(int i)
	{
	}

	public static int getHiScore(int stage_num)
	{
		return SCX.getHiScore(stage_num);
	}

	/// <summary>
	/// True once the clock value reaches 1.
	/// </summary>
	public static bool morningComes()
	{
		return UiClock.getval() >= 1;
	}

	public static bool isStageCleared()
	{
		return stage_cleared;
	}

	public static void btnReset(bool resetclickflag=true)
	{

	}

	public static int getStarGotten()
	{
		return (int)UiCntData.CntStars.get_counter_value();
	}

	public static float getClockValue(bool no_consider_cushion)
	{
		return UiClock.getval(no_consider_cushion);
	}
	public static float getLevelHour()
	{
		return UiClock.get_level_hour();
	}

	public static float getTimeLevelPerFrame()
	{
		return Stt.timeLevelPerFrame;
	}

	/// <summary>
	/// Stage 8 is endless and stage 7 is final; these are fixed numbers.
	/// </summary>
	public static bool isEndless()
	{
		return Stt != null && Stt.stagenum == 8 /* 固定で良し 仕様 */;
	}
	public static bool isEndless(int i)
	{
		return i == 8 /* 固定で良し */;
	}
	public static bool isFinalStage()
	{
		return Stt != null && Stt.stagenum == 7 /* 固定で良し */ ;
	}
	public static bool isShieldActive()
	{
		return Stt.isShieldActive();
	}

	public void OnDestroy()
	{
		// Clears the statics only when this is the live instance, so a duplicate destroyed in
		// Awake leaves them intact.
		if (Instance == this)
		{
			Instance = null;
			CS = null;
			CsPic = null;
			Instance = null;
			Stt = null;
			UiBase = null;
			UiG = null;
			UiGT = null;
			Cvs = null;
			MainCam = null;
			CSPICCam = null;
			Gbg = null;
			EF = null;
			UiClock = null;
			UiHpGage = null;
			UiCntData = null;
			UiKiraCon = null;
			UiBgI = null;
			UiStarBgI = null;
			UiBtnPause = null;
			PauseInstance = null;
			DropCon = null;
			SpdUpImage = null;
			ResView = null;
			Qu = null;
			PauseRslt = null;
			XX.IN.ClearPauseable();
		}
	}

	public static bool isPlayerKo()
	{
		return CS != null ? CS.isKO() : false;
	}

	

	/// <summary>
	/// Answers only "isShieldActive", pushing 1 or 0 through TX.InputE and returning true. Any
	/// other string returns false.
	/// </summary>
	public static bool fnListenerGm(string str)
	{
		switch (str)
		{
			case "isShieldActive":
				TX.InputE(isShieldActive() ? 1 : 0);
				return true;
		}
		return false;
	}

	public static bool isPause()
	{
		return state == STATE.PAUSE || state == STATE.PAUSE_DEACTIVATION;
	}


	/// <summary>
	/// Converts pixels per frame to units per second at 60 frames: 6 gives 6 / 64 × 60 = 5.625.
	/// yspeed also negates the sign, so 6 gives -5.625.
	/// </summary>
	public static float xspeed(float f)
	{
		return f / ppu * 60;
	}
	public static float yspeed(float f)
	{
		return -f / ppu * 60;
	}
}
