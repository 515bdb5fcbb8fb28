/*
 * Builds the drop list and steers each falling object for a fixed run of scripted stages, with the
 * integer level choosing a phase: walls, normal, beam, beam follow-up, snake, curtain, and three
 * letter-shaped stages, plus a shuffled catch-all beyond them. fnStageMake fills a DropItem array
 * for a level unless stage.Astack already holds items. fnStarFall is then called for each drop to
 * rewrite its position, velocity, prepare time or the stage wait. Wall records, snake phase and
 * targets, and the curtain flag and speed live in fields, so each result depends on the earlier
 * calls made on the same instance.
 */
using UnityEngine;
using XX;

public class StageInfoAssist8 : StageInfoAssist
{
	/// <summary>
	/// wall holds one two-slot record per wall level, so wall levels must be 0 to 2;
	/// beamafterstartx starts at 450 and is zeroed only once a beam level runs.
	/// </summary>
	public StageInfoAssist8(StageInfo _Info) : base(_Info)
	{
		this.wall = new float[3][];
		this.beamafterstartx = 450f;
		this.snakeang = 0f;
		this.snakedepx = 0f;
		this.snakedepxspd = 0f;
		this.snakeas = 0f;
		this.snakedepas = 0f;
		this.curtainxresetted = 0f;
		this.curtainyspd = 0f;
		this.curtainprepareplus = 0f;
		// Thresholds are inclusive upper bounds: a level belongs to the first phase whose bound it
		// does not exceed, so 3 and 4 are normal, 7 and 8 beamafter, 10 and 11 snake, 13 and 14 F.
		this.LV = new StageInfoAssist8.LvAssist8
		{
			wall = 2,
			normal = 4,
			beam = 6,
			beamafter = 8,
			snake0 = 9,
			snake1 = 10,
			snake = 11,
			curtain = 12,
			F = 14,
			I = 15,
			N = 16
		};
	}

	public override DropItem[] fnStageMake(StageStt stage)
	{
		// A filled first slot means the stage already has its drops, so no new list is built.
		if (stage.Astack[0] != null)
		{
			return null;
		}
		int lv = X.Int(stage.level);
		if (lv <= this.LV.wall)
		{
			DropItem[] items = new DropItem[48];
			StageMaker.getByObjType(items, GM.OBJ.STAR, 2, false);
			StageMaker.getByObjType(items, GM.OBJ.BOMB, 14, false);
			return items;
		}
		if (lv <= this.LV.normal)
		{
			DropItem[] items = new DropItem[48];
			StageMaker.getByObjType(items, GM.OBJ.STAR, 10, false);
			StageMaker.getByObjType(items, GM.OBJ.BOMB, 17, false);
			StageMaker.getByObjType(items, GM.OBJ.FASTBOMB, 3, false);
			StageMaker.getByObjType(items, GM.OBJ._ITEM_BASE, 1, true);
			StageMaker.getByObjType(items, GM.OBJ.ITEM_SPEEDUP, 1, true);
			// The three bombs requested after the shuffle are not part of it.
			X.shuffleEmpty<DropItem>(items);
			StageMaker.getByObjType(items, GM.OBJ.BOMB, 3, true);
			return items;
		}
		if (lv <= this.LV.beam)
		{
			DropItem[] items = new DropItem[48];
			StageMaker.getByObjType(items, GM.OBJ.BOMB, 24, false);
			return items;
		}
		if (lv <= this.LV.beamafter)
		{
			DropItem[] items = new DropItem[48];
			StageMaker.getByObjType(items, GM.OBJ.BOMB, 24, false);
			StageMaker.getByObjType(items, GM.OBJ.FASTBOMB, 6, false);
			X.shuffleEmpty<DropItem>(items);
			return items;
		}
		if (lv <= this.LV.snake0)
		{
			DropItem[] items = new DropItem[48];
			StageMaker.getByObjType(items, GM.OBJ.STAR, 14, false);
			return items;
		}
		if (lv <= this.LV.snake)
		{
			DropItem[] items = new DropItem[48];
			StageMaker.getByObjType(items, GM.OBJ.STAR, 26, false);
			StageMaker.getByObjType(items, GM.OBJ.BOMB, 7, false);
			StageMaker.getByObjType(items, GM.OBJ._ITEM_BASE, 1, true);
			StageMaker.getByObjType(items, GM.OBJ.ITEM_SHIELD, 1, true);
			X.shuffleEmpty<DropItem>(items);
			return items;
		}
		if (lv <= this.LV.curtain)
		{
			// Curtain: 20 stars and the extra items go into a shuffled 24-slot list, which is then
			// spread through the 60 bombs, working from the last special to the first, at index
			// 60/24*i; for example, i = 4 gives 10.
			DropItem[] items = new DropItem[256];
			DropItem[] specials = new DropItem[24];
			StageMaker.getByObjType(specials, GM.OBJ.STAR, 20, false);
			StageMaker.getByObjType(specials, GM.OBJ._ITEM_BASE, 3, true);
			StageMaker.getByObjType(specials, GM.OBJ.ITEM_SPEEDUP, 1, true);
			X.shuffle<DropItem>(specials, -1);
			StageMaker.getByObjType(items, GM.OBJ.BOMB, 60, false);
			for (int i = specials.Length - 1; i >= 0; i--)
			{
				X.unshiftEmpty<DropItem>(items, specials[i], X.Int(60f / (float)specials.Length * (float)i));
			}
			StageMaker.getByObjType(items, GM.OBJ.BOMB, 10, true);
			return items;
		}
		if (lv <= this.LV.F)
		{
			DropItem[] items = new DropItem[24];
			StageMaker.getByObjType(items, GM.OBJ.BOMB, 3, false);
			StageMaker.getByObjType(items, GM.OBJ.STAR, 5, false);
			StageMaker.getByObjType(items, GM.OBJ.BOMB, 2, false);
			StageMaker.getByObjType(items, GM.OBJ.BOMB, 5, false);
			return items;
		}
		if (lv <= this.LV.I)
		{
			DropItem[] items = new DropItem[24];
			StageMaker.getByObjType(items, GM.OBJ.BOMB, 5, false);
			StageMaker.getByObjType(items, GM.OBJ.STAR, 10, false);
			StageMaker.getByObjType(items, GM.OBJ.BOMB, 5, false);
			return items;
		}
		if (lv <= this.LV.N)
		{
			DropItem[] items = new DropItem[24];
			StageMaker.getByObjType(items, GM.OBJ.STAR, 5, false);
			StageMaker.getByObjType(items, GM.OBJ.ITEM_SHIELD, 1, false);
			StageMaker.getByObjType(items, GM.OBJ.BOMB, 12, false);
			StageMaker.getByObjType(items, GM.OBJ.STAR, 6, false);
			return items;
		}
		// Any level above LV.N falls through to a 256-slot shuffled list.
		DropItem[] allItems = new DropItem[256];
		StageMaker.getByObjType(allItems, GM.OBJ.DEF, -1000, false);
		X.shuffleEmpty<DropItem>(allItems);
		return allItems;
	}

	public override void fnStarFall(StageStt stage, DropItem stack, float level)
	{
		int lv = X.Int(level);
		// lvRatio is the fractional part of level, used by the snake0 ramp.
		float lvRatio = level - (float)lv;
		if (lv <= this.LV.wall)
		{
			// The first drop of each wall level picks a random start x for both the stage and the
			// drop, and allocates that level's record of its first two drop positions.
			if (this.wall[lv] == null)
			{
				this.wall[lv] = new float[2];
				float startX;
				stage.xpos = (startX = X.ranNm(0f, 420f));
				stack._x = startX;
			}
			int dropCount = stage.getDropCount(GM.OBJ.DEF, lv);
			// Drops 0 and 1 keep their x and record it, so that later wall drops can avoid them.
			if (dropCount <= 1)
			{
				this.wall[lv][dropCount] = stack._x;
				return;
			}
			// Drops 2 to 12 form a wall: the first starts at X.MPF of the level's parity times
			// 439, and each later one steps 60 units, toward lower x on odd levels and higher x on
			// even ones.
			if (dropCount < 13)
			{
				if (dropCount == 2)
				{
					this.wallXpos = X.MPF(lv % 2 == 1) * 439f;
				}
				else
				{
					this.wallXpos += (float)((lv % 2 == 1) ? -1 : 1) * 60f;
				}
				// Push the wall position on in 18-unit steps until it is at least 63 from both
				// recorded x values, rescanning from the first after each push; on an even level
				// with records 100 and 200 and wallXpos 140, it moves to 158, 176, then past 200
				// to 266.
				int settled = 0;
				while (settled == 0)
				{
					settled = 1;
					for (int i = 0; i < 2; i++)
					{
						if (X.Abs(this.wall[lv][i] - this.wallXpos) < 63f)
						{
							this.wallXpos += (float)((lv % 2 == 1) ? -1 : 1) * 18f;
							settled = 0;
							break;
						}
					}
				}
				stack._x = this.wallXpos;
				return;
			}
			// From drop 13 on, objects sit in a row offset 54 in y, 53 apart relative to the first
			// recorded x: drop 13 at -53, drop 14 on it, drop 15 at +53.
			stack._x = (float)((dropCount - 14) * 53) + this.wall[lv][0];
			stack._y += 54f;
			return;
		}
		else
		{
			if (lv <= this.LV.normal)
			{
				// Normal levels leave the drop unchanged.
				return;
			}
			if (lv <= this.LV.beam)
			{
				// Each group of six drops advances 2.2 steps of 37.5, with an offset of 0, -1 or 3
				// steps for positions 0-1, 2-3 and 4-5, measured from -450; odd counts are
				// mirrored, so drop 7 gives (2.2 + 0) * 37.5 - 450 = -367.5, negated to 367.5.
				int dropCount = stage.getDropCount(GM.OBJ.DEF, lv);
				float step = 37.5f;
				stack._x = ((float)X.Int((float)dropCount / 6f) * 2.2f + (float)((dropCount % 6 < 4) ? ((dropCount % 6 < 2) ? 0 : -1) : 3)) * step - 450f;
				if (dropCount % 2 == 1)
				{
					stack._x *= -1f;
				}
				// Zeroing beamafterstartx here makes beamafter levels that follow a beam level
				// fall from x 0 instead of 450.
				stage.xpos = (this.beamafterstartx = 0f);
			}
			else if (lv <= this.LV.beamafter)
			{
				stage.xpos = this.beamafterstartx;
			}
			else if (lv <= this.LV.snake)
			{
				int dropCount = stage.getDropCount(GM.OBJ.DEF, lv);
				// At the start of each snake level, set the sideways target and angle bias: snake0
				// starts centred, snake1 picks a random side, and the last snake level swings to
				// the side opposite the previous target, each at 306 times 0.5 + 0.5 * X.XORSP().
				if (dropCount == 0)
				{
					int dir = 1;
					if (lv == this.LV.snake0)
					{
						this.snakedepx = 0f;
						this.snakedepxspd = 0.1f;
						this.snakeas = 0f;
						this.snakedepas = 0f;
					}
					else if (lv == this.LV.snake1)
					{
						dir = ((X.XORSP() < 0.5f) ? -1 : 1);
						this.snakedepx = 306f * (float)dir * (0.5f + X.XORSP() * 0.5f);
						this.snakedepxspd = 0.18f;
						this.snakedepas = (float)(dir * 8);
					}
					else
					{
						dir = ((this.snakedepx > 0f) ? -1 : 1);
						this.snakedepx = 306f * (float)((this.snakedepx > 0f) ? -1 : 1) * (0.5f + X.XORSP() * 0.5f);
						this.snakedepxspd = 0.24f;
						this.snakedepas = (float)(dir * 13);
					}
				}
				// Phase speed is 360/120 = 3 degrees per count past snake0; within snake0 it ramps
				// from 1.8 at lvRatio 0 to 3 at 1, while the swing amplitude grows from 8 to 21
				// degrees.
				float angSpeed = 360f / ((lv > this.LV.snake0) ? 120f : (200f - 80f * lvRatio));
				float amplitude = 8f + 13f * ((lv > this.LV.snake0) ? 1f : lvRatio);
				this.snakeang += angSpeed * stage.LV.count;
				Vector2 baseVel = new Vector2(0f, stack.yspd);
				// The fall velocity (0, yspd) is turned by a sine swing plus the eased bias
				// snakeas, converted from degrees to radians.
				Vector2 rotated = X.ROTV2e(baseVel, (X.Sin(this.snakeang / 180f * X.PI) * amplitude + this.snakeas) * X.PI / 180f);
				stack.xspd = rotated.x;
				stack.yspd = rotated.y;
				// The stage x and the bias both ease toward their targets by the same fraction per
				// drop; for example, x 0 with target 200 and rate 0.18 moves to 36.
				stage.xpos += (this.snakedepx - stage.xpos) * this.snakedepxspd;
				this.snakeas += (this.snakedepas - this.snakeas) * this.snakedepxspd;
				return;
			}
			else if (lv <= this.LV.curtain)
			{
				// curtainxresetted is a one-time flag; the shown code never clears it, so only the
				// first curtain drop of this instance recentres x.
				if (this.curtainxresetted == 0f)
				{
					float resetX;
					stage.xpos = (resetX = 0f);
					stack._x = resetX;
					this.curtainxresetted = 1f;
				}
				if (stack.objtype == GM.OBJ.BOMB)
				{
					// Bombs alternate sides in groups of five: counts 0-4 of each ten sit at x
					// -162 with angles from -61 to 35 degrees, and counts 5-9 sit at about 117,
					// shifted 23 in y, with angles from 72 to -52.
					stage.xpos = stage.prexpos;
					int bombCount = stage.getDropCount(GM.OBJ.BOMB, lv);
					float angle = 0f;
					if (bombCount % 10 <= 4)
					{
						stack._x = -162f;
						angle = -13f + 48f * (-1f + (float)X.Int((float)bombCount) % 5f / 4f * 2f);
					}
					else
					{
						stack._x = 116.99999f;
						stack._y += 23f;
						angle = 10f - 62f * (-1f + (float)X.Int((float)bombCount) % 5f / 4f * 2f);
					}
					// Within each group of five, the first four waits become 10 and the fifth
					// becomes nowcount*5-40, so with an unchanged nowcount n the group totals 5n.
					if (bombCount % 5 < 4)
					{
						stage.nowcount = 10;
					}
					else
					{
						stage.nowcount = stage.nowcount * 5 - 40;
					}
					// The group's first bomb fixes the speed that the whole fan uses, at 70
					// percent.
					if (bombCount % 5 == 0)
					{
						this.curtainyspd = stack.yspd;
						this.curtainprepareplus = 0f;
					}
					Vector2 baseVel = new Vector2(0f, this.curtainyspd * 0.7f);
					Vector2 rotated = X.ROTV2e(baseVel, angle * X.PI / 180f);
					stack.xspd = rotated.x;
					stack.yspd = rotated.y;
					return;
				}
				// Each non-bomb waits 30 longer than the one before it, giving 40, 70, 100 and so
				// on until the next group starts.
				stack.prepare += (int)(40f + this.curtainprepareplus);
				this.curtainprepareplus += 30f;
				// The drop's wait is moved into levelDelay at index LV.F - 1 and cleared here.
				this.Info.levelDelay[this.LV.F - 1] += stage.nowcount;
				stage.nowcount = 0;
				// Once 7 non-bomb drops are counted on the level, horizontal speed triples and
				// vertical speed halves.
				if (stage.getDropCount(GM.OBJ.DEF, lv) - stage.getDropCount(GM.OBJ.BOMB, lv) >= 7)
				{
					stack.xspd *= 3f;
					stack.yspd /= 2f;
					return;
				}
			}
			else if (lv <= this.LV.N)
			{
				// Letter stages place each drop from a table row: x = origin + column * stepX, and
				// y is shifted by row * stepY; N's negative stepX builds toward lower x from 360.
				// For F drop 3, x is -396 + 0.4*53 = -374.8 and y gains 52.
				int dropCount = stage.getDropCount(GM.OBJ.DEF, lv);
				float originX;
				float stepX;
				float stepY;
				float cellX;
				float cellY;
				if (lv <= this.LV.F)
				{
					originX = -396f;
					stepX = 53f;
					stepY = 65f;
					cellX = this.AAposF[dropCount, 0];
					cellY = this.AAposF[dropCount, 1];
				}
				else if (lv <= this.LV.I)
				{
					originX = -81f;
					stepX = 46f;
					stepY = 53f;
					cellX = this.AAposI[dropCount, 0];
					cellY = this.AAposI[dropCount, 1];
				}
				else
				{
					originX = 360f;
					stepX = -43f;
					stepY = 29f;
					cellX = this.AAposN[dropCount, 0];
					cellY = this.AAposN[dropCount, 1];
				}
				stack._x = originX + cellX * stepX;
				stack._y += cellY * stepY;
			}
		}
	}

	/// <summary>
	/// Per wall level, the x of its first two drops; wall drops 2 to 12 keep 63 units clear of
	/// them.
	/// </summary>
	private float[][] wall;

	private float beamafterstartx;

	/// <summary>
	/// Snake sine phase in degrees, carried across all snake levels.
	/// </summary>
	private float snakeang;

	private float wallXpos;

	/// <summary>
	/// Target stage x that snake levels ease toward at snakedepxspd per drop.
	/// </summary>
	private float snakedepx;

	private float snakedepxspd;

	/// <summary>
	/// Current angle bias in degrees added to the snake swing, eased toward snakedepas.
	/// </summary>
	private float snakeas;

	private float snakedepas;

	private float curtainxresetted;

	/// <summary>
	/// Speed captured from the first bomb of each curtain group.
	/// </summary>
	private float curtainyspd;

	private float curtainprepareplus;

	private StageInfoAssist8.LvAssist8 LV;

	/// <summary>
	/// Grid cells in column, row order, scaled by the step sizes in fnStarFall.
	/// </summary>
	private float[,] AAposF = new float[,]
	{
		{ 0f, 0f },
		{ 1f, 0f },
		{ 2f, 0f },
		{ 0.4f, 0.8f },
		{ 0.4f, 1.8f },
		{ 0.4f, 2.8f },
		{ 0.4f, 3.8f },
		{ 0.4f, 4.8f },
		{ 1.3f, 2.8f },
		{ 2.3f, 2.8f },
		{ 0f, 5.6f },
		{ 1f, 5.6f },
		{ 2f, 5.6f },
		{ 3f, 5.6f },
		{ 4f, 5.6f }
	};

	private float[,] AAposI = new float[,]
	{
		{ 0f, 0f },
		{ 0.75f, 0f },
		{ 1.5f, 0f },
		{ 2.25f, 0f },
		{ 3f, 0f },
		{ 1f, 0.5f },
		{ 1f, 1.5f },
		{ 1f, 2.5f },
		{ 1f, 3.5f },
		{ 1f, 4.5f },
		{ 2f, 0.5f },
		{ 2f, 1.5f },
		{ 2f, 2.5f },
		{ 2f, 3.5f },
		{ 2f, 4.5f },
		{ 0f, 5.3f },
		{ 0.75f, 5.3f },
		{ 1.5f, 5.3f },
		{ 2.25f, 5.3f },
		{ 3f, 5.3f }
	};

	private float[,] AAposN = new float[,]
	{
		{ 0f, 0f },
		{ 0f, 1f },
		{ 0f, 2f },
		{ 0f, 3f },
		{ 0f, 4f },
		{ 0f, 5f },
		{ 1f, 0f },
		{ 1.5f, 0.5f },
		{ 2f, 1f },
		{ 2.5f, 1.5f },
		{ 3f, 2f },
		{ 3.5f, 2.5f },
		{ 4f, 3f },
		{ 4.5f, 3.5f },
		{ 5f, 4f },
		{ 5.5f, 4.5f },
		{ 6f, 5f },
		{ 6.5f, 5.5f },
		{ 7f, 0f },
		{ 7f, 1f },
		{ 7f, 2f },
		{ 7f, 3f },
		{ 7f, 4f },
		{ 7f, 5f }
	};

	/// <summary>
	/// Inclusive top integer level of each phase; snake1 is only matched exactly, to pick the
	/// second snake setup.
	/// </summary>
	private struct LvAssist8
	{
		public int wall;

		public int normal;

		public int beam;

		public int beamafter;

		public int snake0;

		public int snake1;

		public int snake;

		public int curtain;

		public int F;

		public int I;

		public int N;
	}
}
