/*
 * Animates a seven-digit score. addScore raises the target at once, and run, called each frame,
 * moves the shown value from its previous value to the target over maxt frames. Meanwhile the
 * per-character callback sends opaque digits to a separate mesh with a pulsing vertical scale, and
 * run returns true when that mesh needs redrawing.
 */
using XX;
using UnityEngine;

public class CounterScore : CharCounter
{
	public CounterScore(MeshDrawer _MdScoreIncrease)
	{
		MdScoreIncrease = _MdScoreIncrease;
	}
	public override void Init(MeshDrawer _Md, string _chr_name)
	{
		this.digit = 7;
		base.Init(_Md, _chr_name);
	}
	public void initS()
	{
		this.incr_s = (this.incr_d = 0f);
		this.t_increase = -1;
		this.fine_flag = true;
		this.counter_value = 0f;
		this.fnDrawOnBMList = new fnDrawOneCharacterMd(this.fnDrawOnBMListScore);
		this.fine_incrs = true;
		this.MdScoreIncrease.clear(false);
	}
	/// <summary>
	/// Starting from the shown value lets a call made mid-animation continue from where the display
	/// is; the length is 15 frames plus 20 times X.ZLINE of the gap minus 100, against 900.
	/// </summary>
	public void addScore(int t)
	{
		this.incr_s = (float)((int)this.counter_value);
		this.incr_d += (float)t;
		float x = this.incr_d - this.incr_s;
		this.maxt = 15 + (int)(X.ZLINE(x - 100f, 900f) * 20f);
		this.t_increase = 0;
	}
	public bool run()
	{
		if (this.t_increase >= 0)
		{
			this.t_increase_level = 1f - 0.77f * X.ZSIN((float)this.t_increase, 22f);
			this.counter_value = (float)((int)(this.incr_s + X.ZLINE((float)(++this.t_increase), (float)this.maxt) * (this.incr_d - this.incr_s)));
			// At the end the overlay mesh is cleared and fine_incrs makes run report a redraw.
			if (this.t_increase >= this.maxt)
			{
				this.t_increase = -1;
				this.MdScoreIncrease.clear(false);
				this.fine_incrs = true;
			}
			this.fine_flag = true;
		}
		if (this.fine_flag)
		{
			this.fineCounter(false);
		}
		if (this.fine_incrs)
		{
			this.fine_incrs = false;
			return true;
		}
		return false;
	}
	/// <summary>
	/// Returns the target, not the animated value, so the result is final even mid-animation.
	/// </summary>
	public int getScore()
	{
		return (int)this.incr_d;
	}
	private MeshDrawer fnDrawOnBMListScore(MeshDrawer _Md, BMListChars Chr, char the_char, int index, int line_index, int line_cnt)
	{
		if (this.t_increase >= 0 && _Md.Col.a == 255)
		{
			Chr.curscaley = this.getIncreasingScale(index);
			this.fine_incrs = true;
			return this.MdScoreIncrease;
		}
		return _Md;
	}
	public float getIncreasingScale(int digit)
	{
		// Each digit shifts the phase by 3.13 and adds X.ANMP of its index to the period, so the
		// digits do not pulse together.
		return 1f + 2.4f * this.t_increase_level * (0.5f + 0.5f * X.COSI((float)IN.totalframe + (float)digit * 3.13f, 4.3f + X.ANMP(digit, 3, 2.2f)));
	}
	public bool isIncreasing()
	{
		return this.t_increase >= 0;
	}
	private int t_increase;
	private float t_increase_level;
	private float incr_s;
	private float incr_d;
	private MeshDrawer MdScoreIncrease;
	private int maxt = 55;
	public bool rewrited;
	private bool fine_incrs;
}
