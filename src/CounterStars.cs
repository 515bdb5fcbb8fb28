/*
 * Three-digit star counter whose target, norma, is drawn as a colored suffix after the count.
 * Reaching the target exactly makes the count blink for 180 frames, and run redraws whenever a
 * color or the value changed.
 */
using XX;
using UnityEngine;

public class CounterStars : CharCounter
{
	public CounterStars()
	{
	}
	public override void Init(MeshDrawer _Md, string _chr_name)
	{
		this.color_normal = this.ColorIn;
		this.digit = 3;
		base.Init(_Md, _chr_name);
	}
	/// <summary>
	/// For norma 12 with 3 digits, str is "12" and pad is 1, so one character_for_outdigit in
	/// ColorOut comes before "12" in yellow.
	/// </summary>
	private int norma
	{
		get
		{
			return this.norma_;
		}
		set
		{
			this.norma_ = value;
			this.suffix = "C7/";
			string str = this.norma_.ToString();
			int pad = this.digit - str.Length;
			if (pad > 0)
			{
				this.suffix = this.suffix + "C{" + C32.Color32ToCodeText(this.ColorOut) + "}";
				for (int i = 0; i < pad; i++)
				{
					this.suffix += this.character_for_outdigit;
				}
			}
			this.suffix = this.suffix + "C{" + C32.Color32ToCodeText(this.color_yellow) + "}";
			this.suffix += str;
			this.fine_flag = true;
		}
	}
	public void initS(StageInfo Stt)
	{
		this.counter_value = 0f;
		this.ColorIn = this.color_normal;
		this.norma = Stt.norma;
	}
	/// <summary>
	/// Setting t_blink to 0 also stops any blink in progress.
	/// </summary>
	public void AddStarRightCount(int cnt = 1)
	{
		this.norma++;
		this.t_blink = 0;
	}
	public void addStarCount(int val = 1)
	{
		this.counter_value += (float)val;
		int cnt = (int)this.counter_value;
		if (cnt == this.norma)
		{
			this.ColorIn = this.color_blink;
			this.t_blink = 180;
		}
		this.fine_flag = true;
	}
	/// <summary>
	/// t_blink drops by 1 per call and the color changes on multiples of 5: 175 gives 35 (odd,
	/// normal color) and 170 gives 34 (blink color); at 0 the blink color remains.
	/// </summary>
	public bool run()
	{
		if (this.t_blink > 0 && (this.t_blink -= 1) % 5 == 0)
		{
			this.ColorIn = ((this.t_blink / 5 % 2 == 0) ? this.color_blink : this.color_normal);
			this.fine_flag = true;
		}
		if (this.fine_flag)
		{
			this.fineCounter(false);
			return true;
		}
		return false;
	}
	public Color32 color_blink;
	public Color32 color_yellow;
	private Color32 color_normal;
	private int t_blink;
	private int norma_;
}
