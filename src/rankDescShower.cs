/*
 * Shows a stage's seven rank bands, each a star icon with its score range, over the shared
 * curtain. The current rank is highlighted and framed by an animated dashed box. Callers call
 * redrawRanks, then call run each frame until it returns false. run fades the text and stars in,
 * closes on a confirm input, and destroys the GameObject when the fade-out ends.
 */
using System;
using UnityEngine;
using XX;

public class RankDescShower : MonoBehaviour
{
	private MultiMeshRenderer MMRD;
	private MeshDrawer MdBg;
	private MeshDrawer MdR;
	private MeshDrawer MdC;
	private MeshDrawer MdB;
	private BMListChars Chr;
	private float kadomaru_posx;
	private float kadomaru_posy;
	public void Awake()
	{
		this.MMRD = base.gameObject.AddComponent<MultiMeshRenderer>();
		this.MMRD.base_z = -0.55f;
		this.MdBg = this.MMRD.Make(MTRX.ColWhite, BLEND.NORMAL, null);
		this.Chr = MTRX.getChrs("ChrM");
		this.MdB = this.MMRD.Make(MTRX.ColWhite, BLEND.NORMAL, null);
		this.MdR = this.MMRD.Make(BLEND.NORMALBORDER8, MTRX.ARankStarChar[0]).setMtrColor("_Color", C32.d2c(0xAAFFFFFFU));
		this.MdC = this.MMRD.Make(BLEND.NORMAL, this.Chr.texture);
	}

	public RankDescShower redrawRanks(int stage, int cur_rank)
	{
		int last = 6;
		int pre = 0;
		for (int i = 0; i <= last; i++)
		{
			// Ranks 0–5 take their upper bound from SCX.AArankScores, while the last rank has no
			// bound and is open-ended. Each rank spans from the previous bound to its own bound
			// minus 1; for example, a previous bound of 0 and a score of 500 show "0 - 499".
			int score = (i == last) ? (-1) : SCX.AArankScores[stage, i];
			int col;
			if (i >= 4)
			{
				col = 1;
			}
			else
			{
				col = 0;
			}
			int row = i % 4;
			// Ranks 0–3 fill the left column at x -380 and ranks 4–6 the right column at x -40.
			// Rows 0–3 sit at y 110, about 36.7, about -36.7 and -110.
			float x = -210f + 340f * (-0.5f + (float)col);
			float y = -220f * (-0.5f + (float)row / 3f);
			this.MdC.Col = MTRX.ColWhite;
			if (i == cur_rank)
			{
				this.kadomaru_posx = x;
				this.kadomaru_posy = y;
				// The text colour is reset to white on each pass, so only cur_rank is highlighted.
				// Its position is kept for DrawKadomaru.
				this.MdC.Col = (this.MdB.Col = C32.d2c(0xFFFBFF91U));
			}
			this.Chr.DrawScaleStringTo(this.MdC, (score >= 0) ? (pre + " -\n   " + (score - 1)) : (pre + " -"), x + 30f, y, 2f, 2f, ALIGN.CENTER, ALIGNY.MIDDLE, false, 0f, 0f, null);
			this.MdR.DrawRotaGraph(x - 90f, y, 2f, 0f, MTRX.ARankStarChar[i], false);
			pre = score;
		}
		this.MdC.updateForMeshRenderer(false);
		this.MdR.updateForMeshRenderer(false);
		return this;
	}

	private void DrawKadomaru()
	{
		this.MdB.ButtonKadomaruDashed(this.kadomaru_posx, this.kadomaru_posy, 320f, 50f, X.ANMP((float)IN.totalframe, 40, 1f), 22, 2f);
		this.MdB.updateForMeshRenderer(false);
	}

	private int t;
	public bool run()
	{
		if (this.t >= 0)
		{
			float tz = X.ZSIN((float)this.t, 30f);
			if (this.t <= 35 && X.D)
			{
				global::StageSelector.DrawBgCurtain(tz, this.MdBg);
				this.setAlpha(tz);
			}
			if (X.D)
			{
				this.DrawKadomaru();
			}
			if (IN.kettei3())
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
			float tz = X.ZSIN((float)(-this.t--), 30f);
			if (tz >= 1f)
			{
				global::UnityEngine.Object.Destroy(base.gameObject);
				return false;
			}
			if (X.D)
			{
				global::StageSelector.DrawBgCurtain(1f - tz, this.MdBg);
				this.setAlpha(1f - tz);
			}
		}
		return true;
	}

	public void deactivate()
	{
		SND.play("cancel");
		this.MdB.clear(false);
		this.t = -1;
	}

	private void OnDestroy()
	{
		global::UnityEngine.Object.Destroy(this.MMRD);
	}

	public bool isActive()
	{
		return this.t >= 0;
	}

	private void setAlpha(float tz)
	{
		this.MdC.setPointsAlpha(tz);
		this.MdR.setPointsAlpha(tz);
	}
}
