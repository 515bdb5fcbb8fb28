/*
 * Runs a pause overlay. activate shows a full-screen tinted quad and three buttons, and the owner
 * then calls run once per frame until it returns false. The counter t drives the animation: from 0
 * upward it fades the tint and slides the buttons in, and once it goes negative it counts down,
 * slides the buttons out and fades the tint until it reaches -T_HIDE. Choosing retry or back to
 * title hands over to GM.ResView, whose runDraw is then called every frame.
 */
using UnityEngine;
using XX;

public class PAUSE : MonoBehaviour
{
	private MultiMeshRenderer MMRD;
	private MeshDrawer MdBack;

	private BtnContainer<aBtn> BCon;
	private aBtn BRetry, BBackToTitle, BCancel;

	private Material MtrBack;

	/// <summary>
	/// Frame counter: zero or above and rising while open, negative and falling toward -T_HIDE
	/// while closing.
	/// </summary>
	private int t;
	const int T_HIDE = 60, T_HIDE_B = 24;
	const uint BASE_COLOR = 0xffBCBEC5;

	bool running_resview;

	void Awake()
	{
		this.BCon = new BtnContainer<aBtn>(this.gameObject, 3);
		this.BCon.autoBind = false;
		this.BCon.autoEnable = false;
		this.BCon.default_w = 246;
		this.BCancel = BCon.Make("cancel");
		this.BCancel.click_snd = "cancel";
		this.BBackToTitle = BCon.Make("backtotitle");
		this.BRetry = BCon.Make("retry");
		enabled = false;

		this.MMRD = this.GetComponent<MultiMeshRenderer>();
		this.MMRD.base_z = -0.45f;

		this.MtrBack = new Material(MTRX.MtrSpriteNormal.shader);
		this.MdBack = this.MMRD.Make(MTRX.cola.White().C, BLEND.NORMAL, this.MtrBack);
	}

	public void activate()
	{
		Vector3 pos = transform.position;
		pos.x = GM.gamex / IN.ppu;
		transform.position = pos;

		enabled = true;
		running_resview = false;
		SND.play("cancel");

		MdBack.clear();
		MMRD.GetMeshRenderer(MdBack).enabled = true;

		this.BCancel.SelectSimulate();
		this.t = 0;
	}

	public bool run()
	{
		if (this.t >= 0)
		{

			if (this.t <= T_HIDE_B - 2)
			{
				float fee = X.ZLINE(this.t, T_HIDE_B - 2);
				this.MtrBack.SetColor("_Color", MTRX.cola.Set(0xff898a91).blend(BASE_COLOR, fee).C);

				if (this.t == 0)
				{
					// The quad is built only once per opening, at t == 0; later frames only change
					// the material color.
					MdBack.Rect(0, 0, 900, 540);
					MdBack.updateForMeshRenderer();
				}
			}

			if (this.t <= T_HIDE_B + 14)
			{
				float fee = X.ZSIN(this.t, T_HIDE_B + 14);

				int cnt = BCon.Length;
				if (this.t == 0) BCon.setEnable(true, true);
				for (int i = 0; i < cnt; i++)
				{
					var B = BCon.Get(i);
					var P = B.transform;
					// i = 0, 1, 2 give y values of -40, 0 and 40 divided by IN.ppu, and x is
					// scaled by (1 - fee).
					P.localPosition = new Vector3((X.MPF(i % 2 == 1) * 80f / IN.ppu) * (1f - fee), (-1 + i) * 40f / IN.ppu, -0.5f);
				}
			}
			
			string srv = BCon.getClickedTitle();
			if (!this.running_resview)
			{
				// Cancel input needs t >= 10, so a cancel arriving in the first ten frames after
				// opening is ignored.
				if ((IN.cancel2() && this.t >= 10) || srv == "cancel")
				{
					this.deactivate();
					GM.pauseDeactivate();
					return true;
				}
				else if (srv != "")
				{
					switch (srv)
					{
						case "retry":
							GM.ResView.stageRestartInit();
							this.BCon.hide();
							// Once running_resview is set, further button handling is blocked
							// until activate resets it.
							this.running_resview = true;
							break;

						case "backtotitle":
							GM.ResView.BackToTitleInit();
							this.running_resview = true;
							this.BCon.hide();
							break;
					}
				}
			}
			
			if (running_resview || GM.ResView.draw_flag)
			{
				GM.ResView.runDraw();
			}

			this.t++;
		}
		else
		{
			if (this.t >= -T_HIDE_B)
			{
				float fcurve = X.ZPOW(-this.t, T_HIDE_B);

				int cnt = this.BCon.Length;
				for (int i = 0; i < cnt; i++)
				{
					var B = this.BCon.Get(i);
					var P = B.transform;
					var V = P.localPosition;
					V.x = X.MPF(i % 2 == 1) * 790f / IN.ppu * fcurve;
					P.localPosition = V;
				}
			}

			if (this.t <= -T_HIDE)
			{
				// At t == -60 the quad is hidden, and returning false tells the caller to stop
				// calling run.
				deactivate(true);
				return false;
			}
			else
			{
				float fee = X.ZLINE(-this.t, T_HIDE);
				this.MtrBack.SetColor("_Color", MTRX.cola.Set(BASE_COLOR).blend(0xbcbec5, fee).C);
				this.t--;
			}
		}

		return true;
	}

	public void deactivate(bool immediate = false)
	{
		// With immediate, the closing animation is skipped by jumping t straight to -T_HIDE;
		// otherwise t = -1 starts the count-down in run.
		this.BCon.setEnable(false, immediate);
		if (immediate)
		{
			this.MMRD.GetMeshRenderer(this.MdBack).enabled = false;
			this.t = -T_HIDE;
		}
		else
		{
			this.t = -1;
		}
	}

	public bool isActive()
	{
		return this.t >= 0;
	}
}
