using System;
using UnityEngine;
using XX;
using UnityEngine.SceneManagement;

public class TitleMain : MonoBehaviour
{
	[SerializeField]
	private GameObject PrefabCopyright;
	private CopyRight Cr;
	private TitleSelector TSl;
	private TitleMain.STATE state;
	private MeshDrawer MdTranspose;
	private TransFader Tf;

	private enum STATE
	{
		LOADING,
		COPYRIGHT,
		TITLE_SELECT,
		TRANSPOSE,
		TRANSPOSE_STAFFROLL
	}

	public void Awake()
	{
		MTR.initT();
		BGM.load("sc_title");
	}

	public bool click_skip;
	private int trans_t;
	public void Update()
	{
		switch (this.state)
		{
		case TitleMain.STATE.LOADING:
			if (MTR.preparedT && MTRX.prepared)
			{
				SCX.init();
				BGM.replace(60, 1, true);
				this.initCopyright();
			}
			return;
		case TitleMain.STATE.COPYRIGHT:
			if (IN.kettei3())
			{
				this.click_skip = true;
				this.initTitleSelect();
				return;
			}
			if (!this.Cr.runDraw())
			{
				this.initTitleSelect();
				return;
			}
			break;
		case TitleMain.STATE.TITLE_SELECT:
			if (this.click_skip)
			{
				this.click_skip = false;
				this.TSl.initFrontPhase();
			}
			if (this.TSl.clicked_stage >= 0)
			{
				GM.start_stage = this.TSl.clicked_stage;
				this.initSceneTranspose(false);
			}
			if (this.TSl.isTransposingStaffroll())
			{
				this.initSceneTranspose(true);
				return;
			}
			break;
		case TitleMain.STATE.TRANSPOSE:
			// After the fader ends, trans_t counts frames; the game scene loads from the 20th frame
			// on, once MTR.preparedG is true.
			if (!this.Tf.redrawDAF(this.MdTranspose, X.D, X.AF))
			{
				if ((this.trans_t += 1) >= 20 && MTR.preparedG)
				{
					this.changeSceneToGameMain();
					return;
				}
			}
			break;
		case TitleMain.STATE.TRANSPOSE_STAFFROLL:
			if (!this.Tf.redrawDAF(this.MdTranspose, X.D, X.AF))
			{
				if ((this.trans_t += 1) <= 20)
				{
					this.changeSceneToStaffroll();
					return;
				}
			}
			break;
		default:
			return;
		}
	}

	private void initCopyright()
	{
		this.state = TitleMain.STATE.COPYRIGHT;
		this.Cr = Instantiate<GameObject>(this.PrefabCopyright, Vector3.zero, Quaternion.identity).GetComponent<CopyRight>();
		this.Cr.runDraw();
	}

	private void initTitleSelect()
	{
		this.state = TitleMain.STATE.TITLE_SELECT;
		this.TSl = IN.CreateGob(base.gameObject, "-TitleSelector").AddComponent<TitleSelector>();
		if (this.Cr != null)
		{
			global::UnityEngine.Object.Destroy(this.Cr.gameObject);
			this.Cr = null;
		}
		try
		{
			// If no "Main Camera" exists, Find returns null and GetComponent throws. The empty
			// catch then leaves the background unchanged.
			Camera Cam = GameObject.Find("Main Camera").GetComponent<Camera>();
			if (Cam != null)
			{
				Cam.backgroundColor = MTRX.ColWhite;
			}
		}
		catch
		{
		}
	}

	private void initSceneTranspose(bool to_staffroll = false)
	{
		// Both paths fade the BGM out over 180 and draw a full-screen TransFader on the selector's
		// overlay. Only the game path calls MTR.initG, whose preparedG the TRANSPOSE branch waits
		// for.
		BGM.fadeout(string.Empty, 180, 0f, true);
		if (!to_staffroll)
		{
			SND.play("gameinit");
			this.state = TitleMain.STATE.TRANSPOSE;
			this.MdTranspose = this.TSl.getOverlayMeshDrawerForTranspose(false);
			this.Tf = new TransFader(TFKEY.MOVE_BLIND_2, 90, IN.w, IN.h, 1f);
			this.Tf.oneitem_maxt_level = 0.3f;
			this.Tf.resetAnim(TFANIM.L2R, false, 0f, 0);
			MTR.initG();
			return;
		}
		// The staffroll path loads the ending BGM and uses an expanding fader of 80 instead of the
		// left-to-right blind of 90.
		BGM.load("sn_ending");
		this.state = TitleMain.STATE.TRANSPOSE_STAFFROLL;
		this.MdTranspose = this.TSl.getOverlayMeshDrawerForTranspose(true);
		this.Tf = new TransFader(TFKEY.SD, 80, IN.w, IN.h, 1f);
		this.Tf.resetAnim(TFANIM.EXPAND, false, 0f, 0);
	}

	private void changeSceneToGameMain()
	{
		SceneManager.LoadScene("GameMain");
	}

	private void changeSceneToStaffroll()
	{
		SceneManager.LoadScene("Staffroll");
	}

	private void OnDestroy()
	{
		if (this.TSl != null)
		{
			global::UnityEngine.Object.Destroy(this.TSl);
		}
		if (this.Cr != null)
		{
			global::UnityEngine.Object.Destroy(this.Cr.gameObject);
			this.Cr = null;
		}
	}
}
