/*
 * Runs an endless mode in which stages are built in batches of eight, each stage drawing a
 * shuffled pattern that supplies its object counts and multipliers for the level tuning values.
 * fnStageMake builds a batch when its internal stack is empty, then hands out the next stage's
 * items. It also writes the scaled tuning for the current and next level into Info.LV and calls
 * makeNext, which raises the base tuning for the following stage. fnStarFall adjusts waits per
 * pattern and sets how much time stars and STARL items restore, using the waits accumulated since
 * the last STARL.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using XX;

public class StageInfoAssistE : StageInfoAssist
{
	/// <summary>
	/// In each PatAdds array, element 0 scales a tuning value on the current level and the last
	/// element scales it on the next, so a one-element array scales both and a null array leaves
	/// the value unscaled; STAR, BOMB and FASTBOMB are per-stage object counts.
	/// </summary>
	public StageInfoAssistE(StageInfo _Info) : base(_Info)
	{
		this.patadds = new Dictionary<string, StageInfoAssistE.PatAdds>();
		this.patadds["normal"] = new StageInfoAssistE.PatAdds
		{
			count = new float[]
			{
				1f
			},
			shotxprob = new float[]
			{
				0.7f
			},
			STAR = 6,
			BOMB = 7,
			FASTBOMB = 2
		};
		this.patadds["doubles"] = new StageInfoAssistE.PatAdds
		{
			count = new float[]
			{
				0.87f
			},
			shotxprob = new float[]
			{
				0.6f
			},
			xyrgmin = new float[]
			{
				2.3f
			},
			STAR = 6,
			BOMB = 7,
			FASTBOMB = 2
		};
		// new float[1] holds a single zero, so triples sets xjump to 0 on both levels.
		this.patadds["triples"] = new StageInfoAssistE.PatAdds
		{
			count = new float[]
			{
				0.83f
			},
			shotxprob = new float[]
			{
				0.4f
			},
			xyrg = new float[]
			{
				0.8f
			},
			xyrgmin = new float[]
			{
				2.6f
			},
			xjump = new float[1],
			STAR = 8,
			BOMB = 6,
			FASTBOMB = 2
		};
		this.patadds["bombrush"] = new StageInfoAssistE.PatAdds
		{
			count = new float[]
			{
				0.7f
			},
			yspd = new float[]
			{
				0.3f
			},
			xyrgmin = new float[]
			{
				0.3f
			},
			STAR = 3,
			BOMB = 12,
			FASTBOMB = 9
		};
		this.patadds["naname"] = new StageInfoAssistE.PatAdds
		{
			count = new float[]
			{
				0.9f
			},
			yspd = new float[]
			{
				1.13f
			},
			xyrgmin = new float[]
			{
				0.01f
			},
			xyrg = new float[]
			{
				0.2f
			},
			shotxmin = new float[]
			{
				6f
			},
			shotxmax = new float[]
			{
				7f
			},
			shotxprob = new float[]
			{
				100f
			},
			STAR = 6,
			BOMB = 7,
			FASTBOMB = 1
		};
		this.patadds["spotlight"] = new StageInfoAssistE.PatAdds
		{
			count = new float[]
			{
				0.8f
			},
			yspd = new float[]
			{
				1.1f,
				1.2f
			},
			xyrgmin = new float[]
			{
				0.4f
			},
			xyrg = new float[]
			{
				0.03f
			},
			xjump = new float[]
			{
				2f
			},
			xjumprate = new float[]
			{
				20f
			},
			shotxmin = new float[]
			{
				0.5f,
				1.7f
			},
			shotxmax = new float[]
			{
				0.6f,
				1.4f
			},
			shotxprob = new float[]
			{
				100f
			},
			STAR = 6,
			BOMB = 5,
			FASTBOMB = 2
		};
		this.patadds["nanamecurtain"] = new StageInfoAssistE.PatAdds
		{
			count = new float[]
			{
				0.8f
			},
			yspd = new float[]
			{
				0.2f,
				0.5f
			},
			xyrgmin = new float[]
			{
				0.01f
			},
			xyrg = new float[]
			{
				1.2f,
				2.4f
			},
			shotxmin = new float[]
			{
				0.14f,
				1.8f
			},
			shotxmax = new float[]
			{
				0.3f,
				2.7f
			},
			shotxprob = new float[]
			{
				100f
			},
			STAR = 4,
			BOMB = 5,
			FASTBOMB = 0
		};
		this.patadds["speedy"] = new StageInfoAssistE.PatAdds
		{
			count = new float[]
			{
				1.1f,
				0.7f
			},
			yspd = new float[]
			{
				1.6f,
				1.8f
			},
			xyrgmin = new float[]
			{
				1.1f
			},
			xyrg = new float[]
			{
				1.2f,
				1f
			},
			xjumprate = new float[]
			{
				0.7f
			},
			shotxmin = new float[]
			{
				0.5f
			},
			shotxmax = new float[]
			{
				0.5f
			},
			STAR = 6,
			BOMB = 5,
			FASTBOMB = 2
		};
		this.patadds["slowtofast"] = new StageInfoAssistE.PatAdds
		{
			count = new float[]
			{
				0.9f,
				1.3f
			},
			yspd = new float[]
			{
				0.5f,
				1.8f
			},
			xyrgmin = new float[]
			{
				1.7f
			},
			xyrg = new float[]
			{
				1.4f,
				1.2f
			},
			xjump = new float[]
			{
				1f,
				0.4f
			},
			xjumprate = new float[]
			{
				0.6f
			},
			fastBombSpeed = new float[]
			{
				1.2f
			},
			STAR = 7,
			BOMB = 7,
			FASTBOMB = 2
		};
		this.stack = new DropItem[512];
		this.patternStack = new string[StageInfoAssistE.stackingMax];
		this.levelStack = new float[StageInfoAssistE.stackingMax];
		// The starting base tuning is copied from level 0 of Info.LV; bombDamage_f keeps a float
		// copy so fractional growth in makeNext can accumulate.
		this.LVsaved.S.count = this.Info.LV.count[0];
		this.LVsaved.S.prepare = this.Info.LV.prepare[0];
		this.LVsaved.S.xyrgmin = this.Info.LV.xyrgmin[0];
		this.LVsaved.S.xyrg = this.Info.LV.xyrg[0];
		this.LVsaved.S.xjump = this.Info.LV.xjump[0];
		this.LVsaved.S.xjumprate = this.Info.LV.xjumprate[0];
		this.LVsaved.S.yspd = this.Info.LV.yspd[0];
		this.LVsaved.S.shotxprob = this.Info.LV.shotxprob[0];
		this.LVsaved.S.shotxmin = this.Info.LV.shotxmin[0];
		this.LVsaved.S.shotxmax = this.Info.LV.shotxmax[0];
		this.LVsaved.S.shotxbounce = this.Info.LV.shotxbounce[0];
		this.LVsaved.bombDamage_f = (float)(this.LVsaved.S.bombDamage = this.Info.LV.bombDamage[0]);
		this.LVsaved.S.starHpCure = this.Info.LV.starHpCure[0];
		this.LVsaved.S.fastBombSpeed = this.Info.LV.fastBombSpeed[0];
		this.LVsaved.S.allowTodokoori = this.Info.LV.allowTodokoori[0];
		this.LVsaved.S.allowTodokooriShuffle = this.Info.LV.allowTodokooriShuffle[0];
		this.LVsaved.dropLostTimeLevel = this.Info.LV.dropLostTimeLevel[0];
		this.countTime = 0f;
		this.countStarTimeRecover = 0f;
		// The STARL score starts at 4000, and a STARL is added to every third stage.
		this.starLScore = 4000;
		this.starLInterval = 3;
		// The first makeNext seeds LVsavedNext from LVsaved and advances it one step.
		this.makeNext();
	}

	/// <summary>
	/// Returns the current score and then raises it, doubling up to 8000 and then adding 8000 until
	/// it reaches 32000, so calls yield 4000, 8000, 16000, 24000, then 32000 every time.
	/// </summary>
	private int getStarLScore()
	{
		int result = this.starLScore;
		if (this.starLScore < 32000)
		{
			if (this.starLScore > 8000)
			{
				this.starLScore += 8000;
			}
			else
			{
				this.starLScore *= 2;
			}
		}
		return result;
	}

	private void makeNext()
	{
		// After the first call, the prepared next tuning becomes the current one; the first call
		// only copies current into next.
		if (this.lv_next_assigned)
		{
			this.LVsaved = this.LVsavedNext;
		}
		else
		{
			this.LVsavedNext = this.LVsaved;
		}
		this.lv_next_assigned = true;
		StageInfoAssistE.LvHolder next = this.LVsavedNext;
		// Each value drifts toward a limit: yspd rises 0.12 up to 4, xyrg moves 2 percent of its
		// gap to 450 rounded up (100 gives 107), and the shot values move 3 percent toward 0.8, 70
		// and 190.
		next.S.yspd = X.Mn<float>(4f, next.S.yspd + 0.12f);
		next.S.xyrg += X.IntC((float)(450 - next.S.xyrg) * 0.02f);
		next.S.count = (int)((float)next.S.count + (float)(20 - next.S.count) * 0.02f);
		next.S.xjump += (0.14f - next.S.xjump) * 0.01f;
		next.S.shotxprob += (0.8f - next.S.shotxprob) * 0.03f;
		next.S.shotxmin += (70f - next.S.shotxmin) * 0.03f;
		next.S.shotxmax += (190f - next.S.shotxmax) * 0.03f;
		// Damage grows 1.84 per stage in the float copy and is truncated and capped at 56: 10
		// becomes 11.84, stored as 11, then 13.68, stored as 13.
		next.bombDamage_f += 1.84f;
		next.S.bombDamage = X.Mn<int>(56, (int)next.bombDamage_f);
		next.S.fastBombSpeed = X.Mn<float>(5.7f, next.S.fastBombSpeed + 0.2f);
		// dropLostTimeLevel grows by a tenth of GM.getLevelHour per stage, capped at four times
		// it.
		next.dropLostTimeLevel = X.Mn<float>(GM.getLevelHour() * 4f, next.dropLostTimeLevel + GM.getLevelHour() / 10f);
		this.LVsavedNext = next;
	}

	/// <summary>
	/// Takes the pattern's count for STAR or BOMB, or the FASTBOMB count for any other type,
	/// records it, and appends that many of the type to StageMaker's stack.
	/// </summary>
	private void assignBasicObj(Dictionary<GM.OBJ, int> _objcounts, string cpat, GM.OBJ objtype)
	{
		StageInfoAssistE.PatAdds adds = this.patadds[cpat];
		int count = (objtype == GM.OBJ.STAR) ? adds.STAR : ((objtype == GM.OBJ.BOMB) ? adds.BOMB : adds.FASTBOMB);
		_objcounts[objtype] = count;
		StageMaker.stackAppend(objtype, count);
	}

	public override DropItem[] fnStageMake(StageStt stage)
	{
		// slevel is the integer level that InfoLVWrite writes at.
		this.slevel = X.Int(stage.level);
		stage.alltime = 999999f;
		// Set before the early return, so a stage with prefilled drops still gets the current
		// value.
		stage.dropLostTimeLevel = this.Info.setLvValue(this.Info.LV.dropLostTimeLevel, -1000f);
		if (stage.Astack[0] != null)
		{
			return null;
		}
		// An empty internal stack means the last batch is used up, so a new batch of stackingMax
		// stages is built.
		if (this.stack[0] == null)
		{
			int itemKinds = this.Drop.items_count.Length;
			this.Drop.AItems = new int[itemKinds][];
			for (int i = 0; i < itemKinds; i++)
			{
				// For each item kind, a shuffled list of stage indexes 0 to 7, cut to items_count
				// entries, chooses which stages of the batch get one; with counts of 4, each kind
				// lands in four of the eight stages.
				int[] order = X.makeCountUpArray(StageInfoAssistE.stackingMax, 0, 1);
				X.shuffle<int>(order, -1);
				Array.Resize<int>(ref order, this.Drop.items_count[i]);
				this.Drop.AItems[i] = order;
			}
			string[] pats = new string[this.PATS.Length];
			X.pushToEmptyA<string>(pats, this.PATS);
			// With nine patterns and eight stages, stage j takes pats[j % 9], so each batch leaves
			// one random pattern out and none repeat.
			X.shuffle<string>(pats, -1);
			StageMaker.removeByObjType(GM.OBJ.DEF);
			if (this.Info.EXP.Length < 9)
			{
				Array.Resize<int>(ref this.Info.EXP, 9);
			}
			this.pat_i = 0;
			for (int j = 0; j < StageInfoAssistE.stackingMax; j++)
			{
				string pat = this.patternStack[j] = pats[j % pats.Length];
				this.levelStack[j] = 0f;
				Dictionary<GM.OBJ, int> objCounts = new Dictionary<GM.OBJ, int>();
				DropItem[] items = new DropItem[64];
				this.assignBasicObj(objCounts, pat, GM.OBJ.STAR);
				this.assignBasicObj(objCounts, pat, GM.OBJ.BOMB);
				this.assignBasicObj(objCounts, pat, GM.OBJ.FASTBOMB);
				int itemCount = this.Drop.AItems.Length;
				for (int k = 0; k < itemCount; k++)
				{
					if (X.isin<int>(this.Drop.AItems[k], j) >= 0)
					{
						StageMaker.stackAppend(GM.OBJ._ITEM_BASE + k, 1);
					}
				}
				// The appended objects are drawn into a 64-slot list and shuffled.
				StageMaker.getByObjType(items, GM.OBJ.DEF, -1000, false);
				X.shuffleEmpty<DropItem>(items);
				// A STARL is added after the shuffle when slevel + j + 1 is a multiple of
				// starLInterval; with slevel 0 and interval 3, that is stages j = 2 and 5.
				if ((this.slevel + j + 1) % this.starLInterval == 0)
				{
					StageMaker.stackAppend(GM.OBJ.STARL, 1);
					StageMaker.getByObjType(items, GM.OBJ.STARL, -1000, false);
				}
				X.pushToEmptyA<DropItem>(this.stack, items);
				// The stage's item count is stored as its length in both levelStack and EXP, and a
				// zero levelDelay entry is added per stage.
				this.levelStack[j] = (float)(this.Info.EXP[j] = X.countNotEmpty<DropItem>(items));
				X.push<int>(ref this.Info.levelDelay, 0);
			}
			X.dl("spstack_reset levels..." + this.levelStack.ToString(), false);
		}
		// pat_i walks the batch and goes back to 0 only when a batch is rebuilt.
		string curPat = this.patternStack[this.pat_i];
		this.Info.EXP[0] = X.Int(this.levelStack[this.pat_i]);
		// EXP[0] becomes this stage's item count and cLevelAdd its reciprocal: 20 items give 0.05.
		this.Info.cLevelAdd = 1f / (float)this.Info.EXP[0];
		StageInfoAssistE.PatAdds adds = this.patadds[curPat];
		this.pat_i++;
		// Writes the current and next tuning at slevel and slevel + 1, each scaled by the pattern,
		// before makeNext moves the base forward a stage.
		this.InfoLVWrite(ref this.Info.LV.count, adds.count, this.LVsaved.S.count, this.LVsavedNext.S.count);
		this.InfoLVWrite(ref this.Info.LV.prepare, adds.prepare, this.LVsaved.S.prepare, this.LVsavedNext.S.prepare);
		this.InfoLVWrite(ref this.Info.LV.xyrgmin, adds.xyrgmin, this.LVsaved.S.xyrgmin, this.LVsavedNext.S.xyrgmin);
		this.InfoLVWrite(ref this.Info.LV.xyrg, adds.xyrg, this.LVsaved.S.xyrg, this.LVsavedNext.S.xyrg);
		this.InfoLVWrite(ref this.Info.LV.xjump, adds.xjump, this.LVsaved.S.xjump, this.LVsavedNext.S.xjump);
		this.InfoLVWrite(ref this.Info.LV.xjumprate, adds.xjumprate, this.LVsaved.S.xjumprate, this.LVsavedNext.S.xjumprate);
		this.InfoLVWrite(ref this.Info.LV.yspd, adds.yspd, this.LVsaved.S.yspd, this.LVsavedNext.S.yspd);
		this.InfoLVWrite(ref this.Info.LV.shotxprob, adds.shotxprob, this.LVsaved.S.shotxprob, this.LVsavedNext.S.shotxprob);
		this.InfoLVWrite(ref this.Info.LV.shotxmin, adds.shotxmin, this.LVsaved.S.shotxmin, this.LVsavedNext.S.shotxmin);
		this.InfoLVWrite(ref this.Info.LV.shotxmax, adds.shotxmax, this.LVsaved.S.shotxmax, this.LVsavedNext.S.shotxmax);
		this.InfoLVWrite(ref this.Info.LV.shotxbounce, adds.shotxbounce, this.LVsaved.S.shotxbounce, this.LVsavedNext.S.shotxbounce);
		this.InfoLVWrite(ref this.Info.LV.bombDamage, adds.bombDamage, this.LVsaved.S.bombDamage, this.LVsavedNext.S.bombDamage);
		this.InfoLVWrite(ref this.Info.LV.starHpCure, adds.starHpCure, this.LVsaved.S.starHpCure, this.LVsavedNext.S.starHpCure);
		this.InfoLVWrite(ref this.Info.LV.fastBombSpeed, adds.fastBombSpeed, this.LVsaved.S.fastBombSpeed, this.LVsavedNext.S.fastBombSpeed);
		this.InfoLVWrite(ref this.Info.LV.allowTodokoori, adds.allowTodokoori, this.LVsaved.S.allowTodokoori, this.LVsavedNext.S.allowTodokoori);
		this.InfoLVWrite(ref this.Info.LV.allowTodokooriShuffle, adds.allowTodokooriShuffle, this.LVsaved.S.allowTodokooriShuffle, this.LVsavedNext.S.allowTodokooriShuffle);
		this.InfoLVWrite(ref this.Info.LV.dropLostTimeLevel, adds.dropLostTimeLevel, this.LVsaved.dropLostTimeLevel, this.LVsavedNext.dropLostTimeLevel);
		this.makeNext();
		int levelMax = this.Info.EXP[0];
		DropItem[] result = new DropItem[levelMax];
		// The first levelMax stacked items form the stage; each is tagged with the pattern and
		// total for fnStarFall, then shifted out of the stack.
		for (int l = 0; l < levelMax; l++)
		{
			result[l] = this.stack[l];
			result[l].endless_pat = curPat;
			result[l].levelmax = levelMax;
		}
		X.shiftEmpty<DropItem>(this.stack, levelMax, 0);
		this.Info.copyStateToStageLv(false);
		// Recomputed now that Info.LV holds the newly written values.
		stage.dropLostTimeLevel = this.Info.setLvValue(this.Info.LV.dropLostTimeLevel, -1000f);
		return result;
	}

	public override void fnStarFall(StageStt stage, DropItem stack, float level)
	{
		int lv = X.Int(level);
		float lvRatio = level - (float)lv;
		// A normal star restores 0.15 level-hours, and the running total is subtracted when the
		// next STARL is priced.
		float starRecover = 0.15f * GM.getLevelHour();
		if (stack.objtype == GM.OBJ.STAR)
		{
			stack.timeRecover = starRecover;
			this.countStarTimeRecover += stack.timeRecover;
		}
		else if (stack.objtype == GM.OBJ.STARL)
		{
			// A STARL restores the time since the last STARL, converted through
			// GM.getTimeLevelPerFrame, minus what stars already gave, with a floor of a sixth of a
			// level-hour, plus half a level-hour; the result is capped by GM.getClockValue(true)
			// with the star amount as its floor, and both counters restart.
			stack.timeRecover = X.Mx<float>(this.countTime * GM.getTimeLevelPerFrame() - this.countStarTimeRecover, 0.16666667f * GM.getLevelHour()) + 0.5f * GM.getLevelHour();
			stack.timeRecover = X.Mx<float>(X.Mn<float>(GM.getClockValue(true), stack.timeRecover), starRecover);
			stack.starLScore = this.getStarLScore();
			this.countTime = 0f;
			this.countStarTimeRecover = 0f;
		}
		// While more than one drop remains after this one, even drops wait 0 and odd ones double
		// their wait, so each pair keeps the total of two unchanged waits.
		if (stack.endless_pat == "doubles")
		{
			int dropCount = stage.getDropCount(GM.OBJ.DEF, lv);
			if (stack.levelmax - 1 - dropCount > 1)
			{
				if (dropCount % 2 < 1)
				{
					stage.nowcount = 0;
				}
				else
				{
					stage.nowcount *= 2;
				}
			}
		}
		// While more than two remain, the first two of each three wait 20 and the third waits
		// nowcount*3-40, so three waits of n still add up to 3n: 20 + 20 + 3n - 40.
		if (stack.endless_pat == "triples")
		{
			int dropCount = stage.getDropCount(GM.OBJ.DEF, lv);
			if (stack.levelmax - 1 - dropCount > 2)
			{
				if (dropCount % 3 < 2)
				{
					stage.nowcount = 20;
				}
				else
				{
					stage.nowcount = stage.nowcount * 3 - 40;
				}
			}
		}
		// The wait above 4 is moved into this level's levelDelay entry, leaving 4.
		if (stack.endless_pat == "nanamecurtain")
		{
			this.Info.levelDelay[lv] = this.Info.levelDelay[lv] + (stage.nowcount - 4);
			stage.nowcount = 4;
		}
		// countTime sums the waits since the last STARL and later sets that STARL's recovery.
		this.countTime += (float)stage.nowcount;
	}

	/// <summary>
	/// Grows the array to slevel + 16 when slevel + 1 is out of range, then writes the current base
	/// at slevel and the next base at slevel + 1, each times its pattern multiplier; with speedy's
	/// yspd {1.6, 1.8}, bases 2 and 2.12 become 3.2 and 3.816.
	/// </summary>
	private void InfoLVWrite(ref float[] Alv, float[] pats, float lvc, float lvn)
	{
		if (Alv.Length < this.slevel + 2)
		{
			Array.Resize<float>(ref Alv, this.slevel + 16);
		}
		for (int i = 0; i < 2; i++)
		{
			float value = (i == 0) ? lvc : lvn;
			if (pats != null)
			{
				value *= pats[X.Mn<int>(pats.Length - 1, i)];
			}
			Alv[this.slevel + i] = value;
		}
	}

	/// <summary>
	/// In this integer overload, the product is computed in float and rounded with X.IntR.
	/// </summary>
	private void InfoLVWrite(ref int[] Alv, float[] pats, int lvc, int lvn)
	{
		if (Alv.Length < this.slevel + 2)
		{
			Array.Resize<int>(ref Alv, this.slevel + 16);
		}
		for (int i = 0; i < 2; i++)
		{
			float value = (i == 0) ? ((float)lvc) : ((float)lvn);
			if (pats != null)
			{
				value *= pats[X.Mn<int>(pats.Length - 1, i)];
			}
			Alv[this.slevel + i] = X.IntR(value);
		}
	}

	/// <summary>
	/// Stages per batch; sets the size of patternStack and levelStack and the index range for item
	/// placement.
	/// </summary>
	private const int stackingMax = 8;

	private Dictionary<string, StageInfoAssistE.PatAdds> patadds;

	/// <summary>
	/// Waits accumulated since the last STARL drop.
	/// </summary>
	private float countTime;

	/// <summary>
	/// Time already restored by stars since the last STARL.
	/// </summary>
	private float countStarTimeRecover;

	private int starLScore;

	private int starLInterval;

	/// <summary>
	/// items_count gives how many stages of each batch receive each item kind; AItems holds the
	/// chosen stage indexes.
	/// </summary>
	private StageInfoAssistE.DropItems Drop = new StageInfoAssistE.DropItems
	{
		items_count = new int[]
		{
			4,
			4,
			4
		}
	};

	/// <summary>
	/// Base tuning for the next stage, written at slevel + 1 and promoted to LVsaved by makeNext.
	/// </summary>
	private StageInfoAssistE.LvHolder LVsavedNext;

	/// <summary>
	/// False only until the first makeNext call.
	/// </summary>
	private bool lv_next_assigned;

	private StageInfoAssistE.LvHolder LVsaved;

	/// <summary>
	/// Items of the current batch, consumed from the front one stage at a time.
	/// </summary>
	private DropItem[] stack;

	private int pat_i;

	private string[] patternStack;

	/// <summary>
	/// Item count of each stage in the batch.
	/// </summary>
	private float[] levelStack;

	private int slevel;

	/// <summary>
	/// Each name needs a patadds entry, since lookups use the dictionary indexer, which throws on a
	/// missing key.
	/// </summary>
	private string[] PATS = new string[]
	{
		"normal",
		"bombrush",
		"naname",
		"spotlight",
		"doubles",
		"triples",
		"nanamecurtain",
		"speedy",
		"slowtofast"
	};

	private struct DropItems
	{
		public int[] items_count;

		public int[][] AItems;
	}

	/// <summary>
	/// bombDamage_f accumulates fractional damage growth; dropLostTimeLevel is kept beside S and
	/// written through InfoLVWrite.
	/// </summary>
	private struct LvHolder
	{
		public StageSttLv S;

		public float bombDamage_f;

		public float dropLostTimeLevel;
	}

	private struct PatAdds
	{
		public float[] count;

		public float[] prepare;

		public float[] xyrgmin;

		public float[] xyrg;

		public float[] xjump;

		public float[] xjumprate;

		public float[] yspd;

		public float[] shotxprob;

		public float[] shotxmin;

		public float[] shotxmax;

		public float[] shotxbounce;

		public float[] bombDamage;

		public float[] starHpCure;

		public float[] fastBombSpeed;

		public float[] allowTodokoori;

		public float[] allowTodokooriShuffle;

		public float[] dropLostTimeLevel;

		public int STAR;

		public int BOMB;

		public int FASTBOMB;
	}
}
