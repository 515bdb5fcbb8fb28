using System;
using UnityEngine;
using XX;

/// <summary>
/// Panel of score ranges for the seven ranks of one stage, with a dashed frame around the current
/// rank.
/// </summary>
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
		this.MdR = this.MMRD.Make(BLEND.NORMALBORDER8, MTRX.ARankStarChar[0]).setMtrColor("_Color", C32.d2c(2868903935U));
		this.MdC = this.MMRD.Make(BLEND.NORMAL, this.Chr.texture);
	}

	public RankDescShower redrawRanks(int stage, int cur_rank)
	{
		int num = 6;
		int num2 = 0;
		// Runs to i == 6; SCX.AArankScores is read only for i 0..5, and rank 6 gets -1, which
		// prints an open-ended "n -" line.
		for (int i = 0; i <= num; i++)
		{
			int num3 = (i == num) ? (-1) : SCX.AArankScores[stage, i];
			int num4;
			// Ranks 0..3 go in the left column, 4..6 in the right; rows are spaced 73.3px apart
			// from y=110 down to y=-110.
			if (i >= 4)
			{
				num4 = 1;
			}
			else
			{
				num4 = 0;
			}
			int num5 = num4;
			int num6 = i % 4;
			float num7 = -210f + 340f * (-0.5f + (float)num5);
			float num8 = (float)(-220) * (-0.5f + (float)num6 / 3f);
			this.MdC.Col = MTRX.ColWhite;
			if (i == cur_rank)
			{
				this.kadomaru_posx = num7;
				this.kadomaru_posy = num8;
				this.MdC.Col = (this.MdB.Col = C32.d2c(4294705041U));
			}
			// Each line reads from the previous threshold up to this threshold minus one; example:
			// previous 0, threshold 500 gives "0 -\n   499".
			this.Chr.DrawScaleStringTo(this.MdC, (num3 >= 0) ? (string.Concat(new string[]
			{
				num2.ToString(),
				" -\n   ",
				((int)(num3 - 1)).ToString()
			})) : (num2 + " -"), num7 + 30f, num8, 2f, 2f, ALIGN.CENTER, ALIGNY.MIDDLE, false, 0f, 0f, null);
			this.MdR.DrawRotaGraph(num7 - 90f, num8, 2f, 0f, MTRX.ARankStarChar[i], false);
			num2 = num3;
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
			float num = X.ZSIN((float)this.t, (float)30);
			// During the first frames the curtain and the text fade in together through setAlpha.
			if (this.t <= 35 && X.D)
			{
				global::StageSelector.DrawBgCurtain(num, this.MdBg);
				this.setAlpha(num);
			}
			if (X.D)
			{
				this.DrawKadomaru();
			}
			// Any confirm input closes the panel; run() returns false only on the frame the object
			// is destroyed.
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
			float num2 = X.ZSIN((float)(-this.t--), (float)30);
			if (num2 >= 1f)
			{
				global::UnityEngine.Object.Destroy(base.gameObject);
				return false;
			}
			if (X.D)
			{
				global::StageSelector.DrawBgCurtain(1f - num2, this.MdBg);
				this.setAlpha(1f - num2);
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
