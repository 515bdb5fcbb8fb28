/*
 * Shows a clock face driven by a time level, val, where 0 is 21:00 and 1 is 03:00 (hours -3 to 3).
 * runDraw advances val every frame while alltime remains. addval changes val at once but also puts
 * the change into cushion. The hands are drawn from getval, which subtracts the cushion, so they
 * catch up as runDraw drains cushion step by step. While the cushion is positive, an arc is drawn
 * and the clock shakes.
 */
using UnityEngine;
using XX;
using System;

public class Clock : MonoBehaviour {
	public struct HM
	{
		public int hour;
		public float minute;
	}

	static float initHour = -3f;
	static float endHour  = 3f;  // 00:00 = 0  03:00 =  3

	float val;
	float cushion;
	float alltime;
	float timeLevelPerFrame;

	float startx;
	float starty;

	float level_hour;
	float cushion_minus_min;
	float cushion_minus;

	float cushionfirst;
	float currotR;
	float cushion_sangR;
	float cushion_dangR;
	public bool move_fast
	;

	MultiMeshRenderer MMRD;
	MeshDrawer Md;
	MeshDrawer MdBase;
	C32 ColMesh;
	int layer_mesh;
	const float drawRadius = 54f;

	Quaker Qu;

	void Awake() {
		ColMesh = new C32();
		Qu      = new Quaker(this.transform);
		layer_mesh = base.gameObject.layer;
		MMRD    = this.gameObject.AddComponent<MultiMeshRenderer>();
		MdBase  = MMRD.Make(BLEND.NORMAL, MTR.AUiClock[0]);
		Md      = MMRD.Make(MTRX.MtrNormal);

		// level_hour is the time level for one hour: 1/6 with a six-hour span.
		level_hour = 1f/(endHour - initHour);
	}

	public void initClock(float _alltime, float _timeLevelPerFrame, float _firsttimelevel) {
		alltime            = _alltime;
		move_fast          = false;
		timeLevelPerFrame  = _timeLevelPerFrame;
		Vector3 v          = this.transform.position;
		startx             = v.x;
		starty             = v.y;
		cushionfirst       = 0;
		cushion            = 0;
		cushion_dangR      = 0;
		cushion_sangR      = 0;
		// The normal drain step is 1/80 of an hour per frame.
		cushion_minus_min  = cushion_minus = level_hour/80;
		setval(_firsttimelevel);

		Md.base_z = -3f;
		Qu.clear();
	}

	public void addval(float _val, bool _useCushion=true) {
		if (_useCushion) {
			// A change of opposite sign drops the pending cushion, so only the new direction is
			// animated.
			if (_val * cushion < 0) {
				cushion = 0;
				this.transform.position = new Vector3(startx, starty, 0);
			}
			cushion += _val;
			if (cushion > 0) {
				Qu.Vib(1.8f, 13, -1);
				Qu.Vib(0.9f, 22, -1);
			}
			// A cushion of a whole time level or more drains at the faster rate of 1/19 hour per
			// frame.
			if (cushion >= 1f) {
				cushion_minus = level_hour/19f;
			} else
			{
				// A negative cushion gets a negative step, so the subtraction in runDraw moves it
				// up toward 0.
				cushion_minus = _val > 0 ? X.Mn(cushion_minus_min, cushion/45) : X.Mx(-cushion_minus_min*2f, cushion/22);
			}
			cushionfirst  = cushion;
			cushion_sangR = currotR;
			// The arc starts at the minute hand's current angle and spans the change plus the time
			// that passes while the cushion drains, converted to radians.
			cushion_dangR = cushion_sangR - (_val + cushion / cushion_minus * timeLevelPerFrame) / level_hour * X.PI2;
		}

		val += _val;
		fine();
	}

	void setval(float _val) {
		val      = _val;
		cushion  = 0;
		fine();
	}

	public void runDraw() {
		// move_fast advances up to 3 frames at once, but never more than the remaining alltime.
		float fcnt = move_fast ? X.Mn(3, alltime) : 1;
		if (alltime > 0) {
			val += timeLevelPerFrame * fcnt;
			if (!GM.isEndless()) alltime -= fcnt;
		}
		float sR = cushion_sangR;
		float dR = cushion_dangR;
		if (cushion > 0)
		{
			
			// Once the cushion is within one step of 0, it is cleared instead of overshooting, and
			// the offset and arc are removed.
			if (cushion <= cushion_minus)
			{
				cushion = 0;
				this.transform.position = new Vector3(startx, starty, 0);
				Md.clear(false);
				Md.updateForMeshRenderer(false);
			} else {
				cushion         -= cushion_minus;
				cushion_sangR   -= (cushion_minus + timeLevelPerFrame) / level_hour * X.PI2;
				Md.Col = ColMesh.Set(0xFF0A43).setA(255f * (1f-0.6f * (GM.gamet%20)/20f)).C;
				
				if (GM.gamet % 2 == 1) {
					this.transform.position = new Vector3(startx + (-2 + X.XORSP() * 4) / IN.ppu, starty + (-2 + X.XORSP() * 4) / IN.ppu, 0);
				}
				drawArc(sR, dR);
			}
		} else if (cushion < 0) {
			
			if (cushion >= cushion_minus) {
				cushion = 0;
				Md.clear(false);
				Md.updateForMeshRenderer(false);

				Qu.clear();
			} else {
				cushion         -= cushion_minus;
				cushion_sangR   -= (cushion_minus + timeLevelPerFrame)/level_hour*X.PI2;
				float c = X.COSI(GM.gamet, 22f);
				Md.Col = ColMesh.HSV(96 * (1f-c) + 194 * c, 17 * (1f-c) + 55 * c, 100 * (1f-c) + 71 * c).setA(255f * (1f-c) + 71 * c).C;
				drawArc(sR, dR);
			}
		}
		
		Qu.run();

		fine();
	}

	public bool isStopped() {
		return cushion == 0 && alltime == 0;
	}

	public void timerStop() {
		alltime = 0;
		if (cushion != 0)
		{
			// The undrained cushion is taken out of val, so the stored time matches what the hands
			// show.
			this.val   -= cushion;
			cushion    = 0;
			this.transform.position = new Vector3(startx, starty, 0);
			Md.clear(false);
			Md.updateForMeshRenderer(false);
		}
	}

	public float getval(bool no_consider_cushion = false) {
		return this.val - (no_consider_cushion ? 0 : this.cushion);
	}

	string getTheTime(char suppresshour='0') {
		HM R   = valueToTime(val);
		int ih = X.Int(R.hour);
		int im = X.Int(R.minute);
		// suppresshour is placed before single-digit hours, so 1:05 becomes "01:05" by default.
		string hour = ih < 10 ? suppresshour.ToString() + ih.ToString() : ih.ToString();
		string minute = im < 10 ? "0" + im.ToString() : im.ToString();

		return hour + ':' + minute;
	}

	public void drawArc(float sang, float dang) {
		// A cushion that started at one time level or more draws a full circle instead of an arc.
		if (cushionfirst >= 1f)
		{
			Md.Circle(0, 0, drawRadius);
		} else {
			Md.Arc(0, 0, drawRadius, sang, dang);
		}
		Md.updateForMeshRenderer(false);
	}

	void fine() {
		MdBase.base_z = 0f;
		MdBase.Identity();
		MdBase.DrawCen(0, 0, MTR.AUiClock[0]);

		HM R = valueToTime(getval());
		MdBase.base_z = -0.1f;

		// Angles run clockwise from 12 o'clock. At 3:00, (3/12)·2π equals π/2, so the hour hand
		// angle is 0.
		float dsr = -(-0.5f * X.PI + (R.hour % 12 + R.minute / 60) / 12 * X.PI2);

		MdBase.DrawRotaGraph2(0, 0, MTR.clock_s_pivot_x, 0.5f, 0.65f, dsr, MTR.AUiClock[2]);

		// currotR keeps the minute hand angle as the start of the next cushion arc.
		dsr = currotR = -(-0.5f * X.PI + R.minute / 60 * X.PI2);
		MdBase.DrawRotaGraph2(0, 0, MTR.clock_l_pivot_x, 0.5f, 0.65f, dsr, MTR.AUiClock[1]);

		MdBase.updateForMeshRenderer(false);
	}

	public static float timeToValue(string hour) {
		int min = 0; int wkind;
		float f;
		if ((wkind = hour.IndexOf(':')) >= 0)
		{
			min = (int)X.Nm(hour.Substring(wkind + 1), 0);
			f = X.Nm(hour.Substring(0, wkind),0);
		} else
		{
			f = X.Nm(hour, 0);
		}

		// Hours of 8 or more are moved down by 12 into the -3 to 3 range. "22:00" gives 10 and
		// then -2, which maps to (−2+3)/6, about 0.167.
		while(f >= 8)
		{
			f -= 12;
		}

		f += X.MMX(0, min, 59) / 60f;

		// "1:30" gives 1.5, and (1.5+3)/6 is 0.75.
		return (f - initHour) / (endHour - initHour);
	}

	public static HM valueToTime(float _value)
	{
		// The level is interpolated back to hours, and negatives wrap by 24. Level 0.167 gives -2,
		// which becomes 22:00.
		float f = initHour * (1 - _value) + endHour * _value;
		while(f < 0)
		{
			f += 24;
		}
		int ih = X.Int(f);
		float im = (f - ih) * 60;
		return new HM() { hour = ih, minute = im };
	}

	public static string secondsToMinute(float secs)
	{
		// For 125 seconds, Min is 2 and wsecs is 5.
		int Min   = X.Int(secs / 60);
		int wsecs = X.Int(secs) % 60;
		string S  = X.spr0(wsecs, 2, '0');

		return Min.ToString() + "m" + S + "s";
	}

	public float get_level_hour() {
		return this.level_hour;
	}

	public static string timeToHM(string __time) {
		int index;
		if ((index =__time.IndexOf(':')) >= 0)
		{
			// "1:30" becomes "1h30m". A value without a colon gets "h00m" added.
			return __time.Substring(0, index) + "h" + __time.Substring(index + 1) + "m";
		}

		return __time + "h00m";
	}
}
