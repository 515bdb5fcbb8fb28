/*
 * Shows the stage high score as a seven-digit counter that follows a CounterScore. Once the
 * running score passes the record, run copies it in; while the score is still counting up, those
 * digits are drawn through the score's pulsing scale.
 */
using XX;
using UnityEngine;

public class CounterHighScore : CharCounter
{
	public float incresing_shiftx;

	public CounterHighScore(CounterScore _CntScore, MeshDrawer _MdScoreIncrease)
	{
		MdScoreIncrease = _MdScoreIncrease;
		CntScore = _CntScore;
	}
	public override void Init(MeshDrawer _Md, string _chr_name)
	{
		this.digit = 7;
		base.Init(_Md, _chr_name);
	}
	public void initS(int stagenum)
	{
		this.fnDrawOnBMList = null;
		this.counter_value = (float)SCX.getHiScore(stagenum);
		this.fineCounter(false);
	}
	/// <summary>
	/// The callback is set only for one fineCounter call, so later redraws use the plain mesh.
	/// </summary>
	public void run()
	{
		if (this.CntScore.counter_value <= this.counter_value)
		{
			return;
		}
		if (this.CntScore.isIncreasing())
		{
			if (this.CntScore.counter_value > this.counter_value)
			{
				this.counter_value = this.CntScore.counter_value;
				this.fnDrawOnBMList = new fnDrawOneCharacterMd(this.fnDrawOnBMListScore);
				this.fineCounter(false);
				this.fnDrawOnBMList = null;
				return;
			}
		}
		else
		{
			this.counter_value = X.Mx<float>(this.counter_value, this.CntScore.counter_value);
			this.fineCounter(false);
		}
	}
	/// <summary>
	/// Only fully opaque characters move to the shared increase mesh, shifted by incresing_shiftx.
	/// </summary>
	private MeshDrawer fnDrawOnBMListScore(MeshDrawer _Md, BMListChars Chr, char the_char, int index, int line_index, int line_cnt)
	{
		if (_Md.Col.a != byte.MaxValue)
		{
			return _Md;
		}
		Chr.curscaley = this.CntScore.getIncreasingScale(index);
		Chr.curx += this.incresing_shiftx;
		return this.MdScoreIncrease;
	}
	private MeshDrawer MdScoreIncrease;
	private CounterScore CntScore;
}
