/*
 * Runs one stage's timing and drop placement. init resets the counters and builds a StageInfo. It
 * leaves Astack null, so Astack must be filled before play is called. While the state is ACTIVE,
 * each play call counts nowcount down and releases DropItems from Astack through SetStar, then
 * runs GM.DropCon. After the stack empties and no drop objects remain, the stage clears when
 * GM.UiClock stops. In any other state, play runs the clear or failure setup once and calls
 * GM.gameEndInit on the 100th following frame.
 */
using UnityEngine;
using XX;

public class StageStt
{
	public void init(int _stagenum, bool effflag = false)
	{
		GM.btnReset(true);
		this.deleteAllStar(effflag);
		this.stagenum = _stagenum;
		this.prexpos = (this.xpos = 0f);
		this.level = 0f;
		this.fastmiss = -1;
		this.endless = false;
		this.Astack = null;
		this.dropLostTimeLevel = 0f;
		this.endByKO = false;
		this.Info = new StageInfo(this);
		// The first drop is released 150 play calls after init.
		this.nowcount = 150;
		this.endcount = -60;
		this.state = GM.SSTATE.ACTIVE;
		this.todokoori = 1f;
		this.kocount = 0;
		if (this.dropLostTimeLevel == 0f)
		{
			// With no misses the value is 1. Otherwise it is marginlevel divided by misses plus
			// 0.03, so marginlevel 2 with 4 misses gives about 0.496.
			this.dropLostTimeLevel = ((this.Info.miss == 0) ? 1f : (this.Info.marginlevel / ((float)this.Info.miss + 0.03f)));
			this.alltime = (float)this.Info.calcAllTime();
			this.timeLevelPerFrame = (this.Info.lasttimelevel - this.Info.firsttimelevel) / this.alltime;
		}
		else
		{
			this.endless = true;
		}
		this.shieldTime = 0;
		this.starsIndex = 0;
		this.active_dropobject_exists = true;
		X.dl("stagenum:" + this.stagenum, false);
		this.frame = 0;
		this.hitBombCount = 0;
	}
	public void play()
	{
		if (GM.morningComes() && GM.CS.isKOendStage() == 0f && this.state == GM.SSTATE.ACTIVE)
		{
			this.endcount = 0;
			this.state = GM.SSTATE.FAILURE;
		}
		if (this.state == GM.SSTATE.ACTIVE)
		{
			this.nowcount--;
			// SetStar resets nowcount from LV.count, so the loop can release several drops in one
			// call if nowcount is still at or below zero.
			while (this.nowcount <= 0)
			{
				if (this.Astack[0] != null)
				{
					this.SetStar();
				}
				else
				{
					if (!this.active_dropobject_exists && !this.endless)
					{
						// endcount starts at -60 and is reset to -60 by each SetStar. After the
						// stack empties, 60 more idle calls must pass before the clock is sped up
						// and checked.
						if (this.endcount < 0)
						{
							this.endcount++;
						}
						else
						{
							if (!GM.UiClock.move_fast && !StageMaker.exists_rest_item())
							{
								GM.UiClock.move_fast = true;
							}
							if (GM.UiClock.isStopped())
							{
								X.dl("stage is end", false);
								this.state = GM.SSTATE.CLEAR;
								this.endcount = 0;
							}
						}
					}
					break;
				}
			}
			this.active_dropobject_exists = GM.DropCon.run();
			if (this.shieldTime > 0)
			{
				this.shieldTime--;
			}
			if (this.endless)
			{
				float ko = GM.CS.isKOendStage();
				if (ko > 0f && ko == 1f)
				{
					GM.gameEndInit();
				}
			}
		}
		else
		{
			// This branch runs only on the first call after the state changes, because endcount is
			// then 0 or below. A CLEAR is confirmed against isStageCleared.
			if (this.endcount <= 0)
			{
				this.shieldTime = 0;
				this.deleteAllStar(true);
				this.endcount = 0;
				if (this.state == GM.SSTATE.CLEAR)
				{
					this.state = (this.Info.isStageCleared() ? GM.SSTATE.CLEAR : GM.SSTATE.FAILURE);
				}
				if (this.state == GM.SSTATE.CLEAR)
				{
					GM.initClear();
				}
				else
				{
					GM.initFailure();
				}
			}
			this.endcount++;
			// The equality check makes gameEndInit fire once.
			if (this.endcount >= 100 && this.endcount == 100)
			{
				GM.gameEndInit();
			}
		}
		this.frame++;
	}
	private bool SetStar()
	{
		this.endcount = -60;
		this.starsIndex++;
		DropItem dropItem = this.Astack[0];
		X.shiftEmpty<DropItem>(this.Astack, 1, 0);
		this.prexpos = this.xpos;
		dropItem.xspd = 0f;
		dropItem.yspd = this.LV.yspd;
		// The step size lies between xyrgmin times xyrg and xyrg, and is widened by xjumprate or,
		// near the ±340 edges, by 1.2.
		float dx = this.LV.xyrg * (this.LV.xyrgmin + (1f - this.LV.xyrgmin) * X.XORSP());
		if (X.XORSP() < this.LV.xjump)
		{
			dx *= X.Mx(1f, this.LV.xjumprate);
		}
		else if (this.xpos >= 340f || this.xpos < -340f)
		{
			dx *= 1.2f;
		}
		float xl = X.MMX(-410f, this.xpos - dx, 410f);
		float xr = X.MMX(-410f, this.xpos + dx, 410f);
		// The step points toward the side with more room once clamped to ±410. With xpos 300 and
		// dx 200, the left side is 200 away and the right side 110, so the drop moves left.
		dx *= ((X.Abs(this.xpos - xl) > X.Abs(this.xpos - xr)) ? (-1f) : 1f);
		if (X.XORSP() < this.LV.allowTodokoori / this.todokoori)
		{
			this.todokoori += 1f;
			if (this.LV.allowTodokooriShuffle >= 1f)
			{
				dx = (xr - xl) * X.XORSP() + xl - this.xpos;
			}
			else
			{
				dx *= -1f;
			}
		}
		else
		{
			this.todokoori = X.Mx(1f, this.todokoori - 1.6f);
		}
		this.xpos = X.MMX(-410f, this.xpos + dx, 410f);
		if (X.XORSP() < this.LV.shotxprob)
		{
			float sx = this.LV.shotxmin + (this.LV.shotxmax - this.LV.shotxmin) * X.XORSP();
			float dy = 536f;
			// fr is the number of frames needed to travel the 536-by-sx diagonal at yspd, so the
			// total speed stays at yspd. With sx 402 and yspd 10, the path is 670 long, fr is 67,
			// vy is 8 and xspd is 6.
			float fr = Mathf.Sqrt(dy * dy + sx * sx) / dropItem.yspd;
			float vy = dy / fr;
			sx *= ((X.XORSP() < 0.5) ? 1f : (-1f));
			if ((this.xpos + sx >= 410f || this.xpos + sx < -410f) && X.XORSP() >= this.LV.shotxbounce)
			{
				sx *= -1f;
			}
			dropItem.xspd = sx / fr;
			dropItem.yspd = vy;
			dropItem._rotation01 = X.GA01(0f, 0f, dy, -sx);
		}
		dropItem._x = this.xpos;
		dropItem._y = 380f;
		dropItem.prepare = this.LV.prepare;
		dropItem.timeRecover = 0f;
		if (dropItem.objtype == GM.OBJ.FASTBOMB)
		{
			dropItem.yspd = this.LV.fastBombSpeed;
		}
		this.nowcount = this.LV.count;
		if (this.Info.fnStarSetPre != null)
		{
			this.Info.fnStarSetPre(this, dropItem, this.level);
		}
		// Positions are divided by 64 only after fnStarSetPre runs, so the hook sees the unscaled
		// values.
		dropItem._x /= 64f;
		dropItem._y /= 64f;
		DropObject dropObject = GM.DropCon.Make(this, dropItem, this.level);
		float prelevel = this.level;
		this.Info.fineValue(dropObject.objtype == GM.OBJ.STAR);
		if (Mathf.Floor(prelevel) < Mathf.Floor(this.level))
		{
			// For each whole level crossed, levelDelay is added, with 0 for indices past its end.
			// Going from 1.8 to 3.2 runs the loop for 1.8 and 2.8.
			for (float lv = prelevel; lv < this.level; lv += 1f)
			{
				int li = X.Int(lv);
				this.nowcount += X.Int(X.Nm((li >= this.Info.levelDelay.Length) ? 0 : this.Info.levelDelay[li], 0f));
			}
			this.nowcount = X.Mx<int>(this.nowcount, 0);
		}
		this.Info.remake(this);
		return true;
	}
	public void checkFastMiss()
	{
		// -1 means no countdown is running. When the count reaches 0, dropLostTimeLevel is set to
		// 1.
		if (this.fastmiss >= 0 && --this.fastmiss <= 0)
		{
			this.dropLostTimeLevel = 1f;
		}
	}
	public void deleteAllStar(bool effflag = true)
	{
		GM.DropCon.ReleaseAll();
	}
	public int getDropCount(GM.OBJ objtype = GM.OBJ.DEF, int level = -1)
	{
		return GM.DropCon.getDropCount(objtype, level);
	}
	public bool shieldInit()
	{
		// The result is true only when no shield was running. The timer is reset to 400 either
		// way.
		bool ret = this.shieldTime <= 0;
		this.shieldTime = 400;
		return ret;
	}
	public bool isShieldActive()
	{
		return this.shieldTime > 0;
	}
	public int getProgress1024()
	{
		// frame is scaled to 0..1024 of alltime, so halfway through the stage gives 512.
		return X.IntR((float)this.frame / this.alltime * 1024f);
	}
	public int stagenum;
	public float level;
	private GM.SSTATE state;
	public StageSttLv LV;
	public int nowcount;
	public int kocount;
	public int frame;
	private int starsIndex;
	public int shieldTime;
	private int endcount;
	public bool endByKO;
	public DropItem[] Astack;
	public int fastmiss = -1;
	public float prexpos;
	public float xpos;
	public bool endless;
	private float todokoori;
	public float dropLostTimeLevel;
	public float alltime;
	public float timeLevelPerFrame;
	public int hitBombCount;
	public StageInfo Info;
	private bool active_dropobject_exists;
}
