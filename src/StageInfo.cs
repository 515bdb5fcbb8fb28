/*
 * Holds one stage's rules and drives its fractional difficulty level from the number of items
 * dropped so far. The constructor fills the stage's settings through fineLevel and normalises the
 * LV level tables once. It then seeds the level with fineValue and fills Stage.Astack through
 * remake. Each later fineValue call adds one item's share of the current EXP step to Stage.level
 * and copies the values read from LV at that level into Stage.LV. remake, calcAllTime and
 * isStageCleared all work from the same tables and counters.
 */
using XX;
using UnityEngine;
public class StageInfo {
	/// <summary>
	/// Miss allowance per stage, indexed by Stage.stagenum; its nine entries match the stages 0 to
	/// 8 handled in fineLevel.
	/// </summary>
	private static int[] stageMisses = new int[] { 4, 6, 2, 3, 5, 9, 1, 32, 0 };
	/// <summary>
	/// Static initialisers run in textual order, so stageMisses must stay declared above this line.
	/// Entries 6 and 7 subtract that stage's misses: 40 - 1 = 39 and 102 - 32 = 70.
	/// </summary>
	private static int[] stageNormas = new int[] { 5, 10, 7, 15, 18, 18, 40 - stageMisses[6], 102 - stageMisses[7], 1 };

	/// <summary>
	/// In a level table, V_EMPTY repeats the previous entry, or gives 0 at index 0. In EXP it marks
	/// a step with no items.
	/// </summary>
	private const int V_EMPTY = -999;
	/// <summary>
	/// In a level table, V_RSH takes the next entry's value, or the previous one when it is last.
	/// As setLvValue's level argument it means "use Stage.level".
	/// </summary>
	private const int V_RSH = -1000;
	public int norma = 7;
	public int miss = 7;
	public int bomb;
	/// <summary>
	/// Items per level step. After fineLevel and the constructor, entry 0 counts down the items
	/// left in the current step.
	/// </summary>
	public int[] EXP = new int[] { 5 };
	public int[] gitems;
	public float fastbombrate;
	/// <summary>
	/// Extra frames per level; calcAllTime adds only their sum.
	/// </summary>
	public int[] levelDelay;

	private string firsttime = "9:00";
	private string lasttime = "0:30";
	/// <summary>
	/// Indexed by the integer part of the level. A non-null entry reshapes the fractional part in
	/// getLvLevel.
	/// </summary>
	private XX.FnZoom[] levelZfunc;
	private bool endless;
	public LevelData LV;
	private StageStt Stage;
	/// <summary>
	/// Level gained per fineValue call, 1 / (items in the current step). It is 0 once EXP has no
	/// further step.
	/// </summary>
	public float cLevelAdd;
	private float startlevel;
	public float firsttimelevel;
	public float lasttimelevel;
	public float marginlevel;
	private FnStageMake fnStageMake;
	public FnStarFall fnStarSetPre;
	private int debugInitLevel;
	private int allcountplus;
	private int endWait;
	private StageInfoAssist SP;

	/// <summary>
	/// The order matters. fineLevel needs Stage.stagenum and sets EXP. StageMaker.init runs before
	/// the first remake, whose maker functions call StageMaker. Astack is allocated before remake
	/// because the makers read Astack[0].
	/// </summary>
	public StageInfo (StageStt _Stage) {
		this.Stage = _Stage;
		this.Stage.level = 0;
		this.fineLevel ();
		int len = this.EXP.Length;
		// The leading 0 is a sentinel. The fineValue call below decrements it to -1, which makes
		// fineValue drop it and set cLevelAdd from the first real step. The log fires when unshift
		// did not lengthen the array.
		X.unshift<int> (ref this.EXP, 0);
		if (len == this.EXP.Length) {
			Debug.Log ("ArrayMiss!!!");
		}

		this.cLevelAdd = 0;
		// Starts at debugInitLevel by trimming the leading EXP entries. It then prepends the 0
		// sentinel again for the same reason as above.
		if (X.DEBUG && this.debugInitLevel > 0) {
			X.splice<int> (ref this.EXP, 0, this.debugInitLevel + 1);
			this.Stage.level = this.debugInitLevel;
			X.unshift<int> (ref this.EXP, 0);
		}
		this.fineValue ();
		StageMaker.init (this);
		this.Stage.Astack = new DropItem[1000];
		this.remake (this.Stage);
	}


	/// <summary>
	/// Default maker. It builds a batch only when the front of Stage.Astack is empty, sized by
	/// StageMaker.get_rest_item for GM.OBJ.DEF and shuffled. null means nothing new to push, and
	/// remake treats that as no batch.
	/// </summary>
	private DropItem[] fnStageMakeDefault (StageStt Stage) {
		if (Stage.Astack [0] == null) {
			DropItem[] Astack = new DropItem[StageMaker.get_rest_item (GM.OBJ.DEF)];
			StageMaker.getByObjType (Astack, GM.OBJ.DEF, V_RSH);
			X.shuffle<DropItem> (Astack, -1);

			return Astack;
		}
		return null;
	}
	/// <summary>
	/// Resets the per-stage state, then fills bomb, gitems, EXP, times and the LV tables for
	/// Stage.stagenum. It converts EXP into per-step counts and finally resolves the V_EMPTY/V_RSH
	/// markers through copyStateToStageLv(true).
	/// </summary>
	protected void fineLevel () {
		this.gitems = new int[3];
		this.firsttime = "9:00";
		this.fnStageMake = new FnStageMake (this.fnStageMakeDefault);
		this.fnStarSetPre = null;

		this.allcountplus = 0;
		this.endWait = 60;
		this.SP = null;
		this.Stage.endByKO = false;
		this.levelZfunc = new XX.FnZoom[0];

		this.levelDelay = new int[0];

		// norma and miss come from the static tables first. Stage 8 overwrites both with 0.
		this.norma = StageInfo.stageNormas [this.Stage.stagenum];
		this.miss = StageInfo.stageMisses [this.Stage.stagenum];
		this.endless = false;

		// When true, EXP lists running totals and is converted to per-step counts below. Stages 6
		// and 7 set it false because their EXP already lists per-step counts.
		bool is_invert_EXP = true;
		switch (this.Stage.stagenum) {
		case 0:
			this.bomb = 0;
			this.fastbombrate = 0;

			this.EXP = new int[] { 3, 7, 11 };

			this.lasttime = "11:20";
			this.endless = false;
			this.LV = new LevelData () {
				count = new int[] { 150, 130, 120 },
				prepare = new int[] { 120 },
				xyrgmin = new float[] { 0.4f, 0.7f, 0.7f },
				xyrg = new int[] { 30, 60 },
				xjump = new float[] { 0f, 1f, 4f },
				xjumprate = new float[] { 1f, 1.4f, 3.5f },
				yspd = new float[] { 1.2f, 1.4f },
				shotxprob = new float[1],
				shotxmin = new float[1],
				shotxmax = new float[1],
				shotxbounce = new float[1],
				bombDamage = new int[] { 20 },
				starHpCure = new int[] { 20 },
				fastBombSpeed = new float[] { 3f },
				allowTodokoori = new float[] { 0.3f },
				allowTodokooriShuffle = new float[1],
			};
			break;
		case 1:
			this.bomb = 0;
			this.fastbombrate = 0;

			this.EXP = new int[] { 5, 6, 12, 15, 15 };

			this.lasttime = "11:35";
			this.endless = false;
			this.LV = new LevelData () {
				count = new int[] { 90, 90, 130, 130 },
				prepare = new int[] { 120 },
				xyrgmin = new float[] { 0.7f, 0.6f, 0.5f, 0.5f, 0.5f, 0.3f },
				xyrg = new int[] { 120, 150, 222, 222},
				xjump = new float[] { 0f, 0f, 0.3f, 1.5f, 4f },
				xjumprate = new float[] { 1f, 1f, 1.1f, 3.1f, 3.3f, 3.3f },
				yspd = new float[] { 1.34f, 1.54f, 1.4f, 1.3f, 1.3f, 4f },
				shotxprob = new float[1],
				shotxmin = new float[1],
				shotxmax = new float[1],
				shotxbounce = new float[1],
				bombDamage = new int[] { 20 },
				starHpCure = new int[] { 20 },
				fastBombSpeed = new float[] { 3f },
				allowTodokoori = new float[] { 0.3f },
				allowTodokooriShuffle = new float[1],
			};
			break;
		case 2:
			this.bomb = 8;
			this.fastbombrate = 0;

			this.EXP = new int[] { 7, 13, 17 };

			this.lasttime = "11:50";
			this.endless = false;
			this.LV = new LevelData () {
				count = new int[] { 120, 100, 100, 70 },
				prepare = new int[] { 90 },
				xyrgmin = new float[] { 0.2f, 0.4f, 0.5f, 0.1f },
				xyrg = new int[] { 200, 200, 200, 130 },
				xjump = new float[1],
				xjumprate = new float[] { 1f },
				yspd = new float[] { 1.5f },
				shotxprob = new float[1],
				shotxmin = new float[1],
				shotxmax = new float[1],
				shotxbounce = new float[1],
				bombDamage = new int[] { 20 },
				starHpCure = new int[] { 30 },
				fastBombSpeed = new float[]{ 3f },
				allowTodokoori = new float[] { 0.1f, 0.1f, 0.4f, 0.7f },
				allowTodokooriShuffle = new float[1],
			};
			break;
		case 3:
			bomb = 10;
			this.fastbombrate = 0;

			EXP = new int[] { 7, 14, 20, 27 };

			this.lasttime = "0:00";
			this.endless = false;

			LV = new LevelData () {
				count = new int[] { 100, 80, 75, 70, 65, 60 },
				prepare = new int[] { 90 },
				xyrgmin = new float[] { 0.3f },
				xyrg = new int[] { 210, 250, 260, 290, 310 },
				xjump = new float[] { 0f, 0f, 0.2f, 0.2f, 0.3f, 0.3f },
				xjumprate = new float[] { 1f, 1.3f, 1.3f, 1.5f, 1.5f },
				yspd = new float[] { 1.5f, 1.8f, 2f, 2.2f, 2.4f },
				shotxprob = new float[1],
				shotxmin = new float[1],
				shotxmax = new float[1],
				shotxbounce = new float[1],
				bombDamage = new int[] { 35 },
				starHpCure = new int[] { 20 },
				fastBombSpeed = new float[]{ 3f },
				allowTodokoori = new float[] { 0.3f },
				allowTodokooriShuffle = new float[1],
			};
			break;
		case 4:
			this.bomb = 15;
			this.gitems = new int[] { 2, 2, 2 };
			this.fastbombrate = 0;

			this.EXP = new int[] { 9, 20, 30, 43 };

			this.lasttime = "0:10";
			this.endless = false;
			LV = new LevelData () {
				count = new int[] { 70, 100, 68, 48, 40 },
				prepare = new int[] { 90 },
				xyrgmin = new float[] { 0.2f, 0.3f, 0.32f, 0.4f, 0.4f },
				xyrg = new int[] { 210, 230, 250, 310, 340 },
				xjump = new float[] { 0f, 0f, 0.1f, 0.2f, 0.2f },
				xjumprate = new float[] { 1f, 1f, 1.8f, 1.8f, 1.8f },
				yspd = new float[] { 1.3f, 1.4f, 1.9f, 2.1f, 2.7f },
				shotxprob = new float[1],
				shotxmin = new float[1],
				shotxmax = new float[1],
				shotxbounce = new float[1],
				bombDamage = new int[] { 45 },
				starHpCure = new int[] { 15 },
				fastBombSpeed = new float[]{ 3f },
				allowTodokoori = new float[] { 0.3f },
				allowTodokooriShuffle = new float[1],
			};
			break;
		case 5:
			this.bomb = 29;
			this.fastbombrate = 0.15f;
			this.gitems = new int[] { 6, 1, 1 };

			this.EXP = new int[] { 23, 43, V_EMPTY, 59 };
			this.lasttime = "0:20";
			this.endless = false;
			// After fixLvValue, column 3 takes column 4's values, e.g. count 40 and prepare 150.
			// EXP gives level 2 zero items, so fineValue jumps from 2 to 3.
			LV = new LevelData () {
				count = new int[] { 40, 35, 28, V_RSH, 40 },
				prepare = new int[] { 80, 80, 80, V_RSH, 150 },
				xyrgmin = new float[] { 0.15f, 0.15f, 0.15f, V_RSH, 0.45f },
				xyrg = new int[] { 420, 630, 840, V_RSH, 430 },
				xjump = new float[] { 0.3f, 0.3f, 0.3f, V_RSH, 0.2f },
				xjumprate = new float[] { 2.1f, V_EMPTY, V_EMPTY, V_RSH, 13f },
				yspd = new float[] { 1f, 1.2f, 1.35f, V_RSH, 2.85f },
				shotxprob = new float[1],
				shotxmin = new float[1],
				shotxmax = new float[1],
				shotxbounce = new float[1],
				bombDamage = new int[] { 25, 25, 30, V_RSH, 38 },
				starHpCure = new int[] { 15 },
				fastBombSpeed = new float[]{ 3.5f, V_EMPTY, V_EMPTY, V_RSH, 4.6f },
				allowTodokoori = new float[] { 0.5f },
				allowTodokooriShuffle = new float[]{ 1 },
			};
			break;
		case 6:
			this.bomb = 47;
			// 12 / 47 ≈ 0.255. It is computed after bomb is set, so the order of these two lines
			// matters.
			this.fastbombrate = 12f / this.bomb;
			this.gitems = new int[] { 3, 4, 8 };
			is_invert_EXP = false;
			// Not inverted, so each V_EMPTY becomes a 0 step. fineValue then skips levels 3, 5, 7
			// and 9.
			EXP = new int[] { 17, 1, 25, V_EMPTY, 2, V_EMPTY, 18, V_EMPTY, 20, V_EMPTY, 30 };
			this.levelDelay = new int[] { 0, 0, 120, 0, 320, 0, -30, 0, -100 };

			// miss already holds stageMisses[6], which is 1.
			this.Stage.fastmiss = miss;
			this.firsttime = "24:00";
			this.lasttime = "2:30";
			this.endless = false;
			// Once fixed, count reads {50,50,46,46,40,40,8,8,29,29,95}.
			LV = new LevelData () {
				count = new int[] { 50, V_EMPTY, 46, V_EMPTY, 40, V_EMPTY, 8, V_EMPTY, 29, V_EMPTY, 95 },
				prepare = new int[] { 140, V_EMPTY, 120, V_EMPTY, 170, V_EMPTY, 100, V_EMPTY, 100, V_EMPTY  },
				xyrgmin = new float[] { 0.5f, V_EMPTY, 0.1f, V_EMPTY, 0.95f, V_EMPTY, 0.2f, V_EMPTY, 0.3f, V_EMPTY, 0.2f },
				xyrg = new int[] { 240, V_EMPTY, 640, V_EMPTY, 100, V_EMPTY, 190, V_EMPTY, 230, V_EMPTY, 350 },
				xjump = new float[] { 0.15f, V_EMPTY, 0.34f, V_EMPTY, 0, V_EMPTY, 0f, V_EMPTY, 0.3f, V_EMPTY, 0 },
				xjumprate = new float[] { 2.4f, V_EMPTY, 3.6f, V_EMPTY, 1f, V_EMPTY, 1, V_EMPTY, 3.8f, V_EMPTY, 1f},
				yspd = new float[] { 1.13f, V_EMPTY, 1.25f, 1.41f, 1.2f, V_EMPTY, 4.5f, V_EMPTY, 2.6f, V_EMPTY, 2.4f },
				shotxprob = new float[] { 0.8f, V_EMPTY, 0.8f, V_EMPTY, 0, V_EMPTY, 0.7f, V_EMPTY, 1f, V_EMPTY, 1f },
				shotxmin = new float[] { 50, V_EMPTY, 50, V_EMPTY, V_EMPTY, V_EMPTY, 30, V_EMPTY, 10, V_EMPTY, 10, V_EMPTY},
				shotxmax = new float[] { 100, V_EMPTY, 130, 200, V_EMPTY, V_EMPTY, 140, V_EMPTY, 280, V_EMPTY, 120 },
				shotxbounce = new float[] { 0, V_EMPTY, 0, V_EMPTY, V_EMPTY, V_EMPTY, 1, V_EMPTY, 0.8f, V_EMPTY, 0.5f },
				bombDamage = new int[] { 40, V_EMPTY, 40, V_EMPTY, V_EMPTY, V_EMPTY, 1, V_EMPTY, 45, V_EMPTY, 45 },
				starHpCure = new int[] { 12, V_EMPTY, V_EMPTY, V_EMPTY },
				fastBombSpeed = new float[] { 2.9f, V_EMPTY, 3.3f, V_EMPTY, 1, V_EMPTY, 1, V_EMPTY, 5.5f, V_EMPTY, 3.4f },
				allowTodokoori = new float[] { 0.3f, V_EMPTY, 0.1f, V_EMPTY, V_EMPTY, V_EMPTY, 0, V_EMPTY },
				allowTodokooriShuffle = new float[]{ 1, V_EMPTY, V_EMPTY },
			};
			// Stage 6 keeps this maker because SP stays null for it.
			this.fnStageMake = new FnStageMake ( this.fnStageMakeS6 );
			break;
		case 7:
			bomb = 228;
			fastbombrate = 9f / bomb;
			gitems = new int[] { 5, 2, 2 };

			EXP = new int[] { 16, 16, 16, 9, 26, V_EMPTY, 24, 20, 10, 14, 14, 21, 94, V_EMPTY, 15, 20, 24, 1 };
			is_invert_EXP = false;
			// Summed by calcAllTime: 560+460+290-30+110-750+510+510 = 1660 frames.
			this.levelDelay = new int[] { 560, 460, 290, 0, 0, -30, 0, 0, 0, 0, 0, 110, 0, -750, 510, 510, 0, 0 };
			// Null entries leave that level's fraction linear.
			this.levelZfunc = new XX.FnZoom[] {
				X.Z0, X.Z0, X.Z0, null, null, null, X.Z0, null, null, X.Z0, null, X.Z0, X.ZSINV, X.Z0, X.Z0, X.Z0, X.Z0, X.Z0
			};

			lasttime = "1:29";
			endless = false;
			// Subtracted from calcAllTime's total.
			allcountplus = -370;
			LV = new LevelData () {
                 count = new int[] { 0, V_EMPTY, V_EMPTY, 60, 40, 30, 22, 7, 7, 11, 22, 26, 45, 38, 0, V_EMPTY, V_EMPTY, 70 },
                 prepare = new int[] { 140, 140, 140, 120, V_EMPTY, V_EMPTY, 110, V_EMPTY, V_EMPTY, 110, V_EMPTY, V_EMPTY, 160, V_EMPTY, V_EMPTY, V_EMPTY },
                 xyrgmin = new float[] { 0.6f, V_EMPTY, V_EMPTY, 0.2f, V_EMPTY, V_EMPTY, 0.4f, V_EMPTY, V_EMPTY, 0f, V_EMPTY, V_EMPTY, 0.8f, 0.5f, V_EMPTY, V_EMPTY},
                 xyrg = new int[] { 400, V_EMPTY, V_EMPTY, 210, V_EMPTY, V_EMPTY, 40, V_EMPTY, V_EMPTY, 0, V_EMPTY, V_EMPTY, 160, 250, 0, V_EMPTY },
                 xjump = new float[] { 0f, V_EMPTY, V_EMPTY, 0.3f, V_EMPTY, V_EMPTY, 0f, 0.03f, V_EMPTY, 0f, V_EMPTY, V_EMPTY, 0f, 0.2f, 0f, V_EMPTY,},
                 xjumprate = new float[] { 4.8f, V_EMPTY, V_EMPTY, 2.2f, 2.3f, 6f, V_EMPTY, 9f, V_EMPTY, 1f, V_EMPTY, V_EMPTY, 3f, V_EMPTY, 1f, V_EMPTY },
                 yspd = new float[] { 0.6f, 0.8f, 1f, 2.3f, V_EMPTY, V_EMPTY, 3.1f, V_EMPTY, V_EMPTY, 3.1f, V_EMPTY, V_EMPTY, 2.2f, 3.1f, 1.1f, 1.35f, 1f },
                 shotxprob = new float[] { 0, V_EMPTY, V_EMPTY, 0.15f, 0.2f, 0.5f, 0f, V_EMPTY, V_EMPTY, 0f, 0f, 0f, 1f, V_EMPTY, 0f, V_EMPTY },
                 shotxmin = new float[]{ 50, V_EMPTY, V_EMPTY, 190, 110, 30, V_EMPTY, V_EMPTY, V_EMPTY, V_EMPTY, V_EMPTY, V_EMPTY, 20, 40, V_EMPTY, V_EMPTY },
                 shotxmax = new float[] { 100, V_EMPTY, V_EMPTY, 220, 200, 140, V_EMPTY, V_EMPTY, V_EMPTY, V_EMPTY, V_EMPTY, V_EMPTY, 40, 570, V_EMPTY, V_EMPTY },
                 shotxbounce = new float[] { 0, V_EMPTY, V_EMPTY, 0.5f, 0.5f, 1f, V_EMPTY, V_EMPTY, V_EMPTY, V_EMPTY, V_EMPTY, V_EMPTY, 1, V_EMPTY, V_EMPTY, V_EMPTY },
                 bombDamage = new int[] { 55, V_EMPTY, V_EMPTY, 45, V_EMPTY, V_EMPTY, 45, V_EMPTY, V_EMPTY, V_EMPTY, 50, V_EMPTY, 33, V_EMPTY, 100, V_EMPTY },
                 starHpCure = new int[] { 18, V_EMPTY,V_EMPTY,  10, V_EMPTY, V_EMPTY, V_EMPTY,10, V_EMPTY, 4, V_EMPTY, V_EMPTY, V_EMPTY, V_EMPTY, 10, V_EMPTY },
				fastBombSpeed = new float[] { 4.6f, V_EMPTY, V_EMPTY, 3.8f, V_EMPTY, V_EMPTY, V_EMPTY, 5.6f, V_EMPTY, V_EMPTY, 4.5f, V_EMPTY, V_EMPTY, V_EMPTY, V_EMPTY, V_EMPTY },
				allowTodokoori = new float[] { 0, V_EMPTY, V_EMPTY, 0.3f, V_EMPTY, V_EMPTY, V_EMPTY, 0f, V_EMPTY, V_EMPTY, V_EMPTY, V_EMPTY, 0.3f, V_EMPTY, V_EMPTY, V_EMPTY },
				allowTodokooriShuffle = new float[] { 1, V_EMPTY, V_EMPTY, 0.4f, V_EMPTY, V_EMPTY, V_EMPTY, 0, V_EMPTY, V_EMPTY, V_EMPTY, V_EMPTY, 1, V_EMPTY, V_EMPTY, V_EMPTY },
            };
			// The assist's maker and star-fall delegates replace the defaults below.
			this.SP = new StageInfoAssist8 (this);
			break;

		case 8:
			norma = 0;
			miss = 0;
			bomb = 0;
			fastbombrate = 0;
			gitems = new int[3];

			EXP = new int[]{ 10, 10, 10, 10};

			firsttime = "23:00";
			lasttime = "3:00";
			endless = true;
			LV = new LevelData () {
				count = new int[] {70},
				prepare = new int[]{ 120 },
				xyrgmin = new float[]{ 0.15f },
				xyrg = new int[]{ 350, },
				xjump = new float[]{ 0.1f },
				xjumprate = new float[]{ 2.1f },
				yspd = new float[]{ 2f },
				shotxprob = new float[]{ 0.2f },
				shotxmin = new float[]{ 1 * 40 },
				shotxmax = new float[] { 2 * 80 },
				shotxbounce = new float[]{ 1 },
				bombDamage = new int[]{ 30 },
				starHpCure = new int[1],
				fastBombSpeed = new float[] { 2 * 1.8f },
				allowTodokoori = new float[] { 0.3f },
				allowTodokooriShuffle = new float[]{ 1 },
			};


			levelDelay = new int[3];

			// The endless stage sets norma and miss to 0 and is ended by KO. Its level time
			// advances by GM.getLevelHour() / 1200 per frame, so one level hour passes every 1200
			// frames.
			LV.dropLostTimeLevel = new float[]{ GM.getLevelHour() / 2 };
			Stage.endByKO = true;
			this.Stage.dropLostTimeLevel = LV.dropLostTimeLevel[0];
			this.Stage.alltime = 999999;
			this.Stage.timeLevelPerFrame = GM.getLevelHour() / 20f / 60;

			SP = new StageInfoAssistE(this);
			break;
		}

		// Any assist overrides both delegates, including a maker chosen earlier in the switch.
		if (SP != null) {
			this.fnStageMake = new FnStageMake(this.SP.fnStageMake);
			this.fnStarSetPre = new FnStarFall(this.SP.fnStarFall);
		}

		this.firsttimelevel = Clock.timeToValue (this.firsttime);
		this.lasttimelevel = Clock.timeToValue (this.lasttime);
		// marginlevel is the clock span after lasttime, up to a value of 1.
		this.marginlevel = 1 - this.lasttimelevel;

		int len;
		if (is_invert_EXP) {
			len = this.EXP.Length - 1;
			// A negative entry (V_EMPTY) first takes its predecessor's total, walking forward, so
			// its own step becomes 0 and the step after it subtracts a real total.
			for (int i = 1; i <= len; i++) {
				if (this.EXP [i] < 0) {
					this.EXP [i] = this.EXP [i - 1];
				}
			}
			// Converts cumulative star counts into per-step counts, walking from the end so each
			// step still subtracts the untouched previous total. For stage 0, {3,7,11} becomes
			// {3,4,4}; for stage 5, {23,43,V_EMPTY,59} becomes {23,20,0,16}.
			while (len >= 1) {
				if (this.EXP [len] < 0) {
					this.EXP [len] = this.EXP [len - 1];
				}
				this.EXP [len] -= this.EXP [len - 1];
				len--;
			}
		} else {
			// Negative step counts become 0 so fineValue skips those levels. Index 0 is never
			// touched.
			len = this.EXP.Length - 1;
			while (len >= 1) {
				if (this.EXP [len] < 0) {
					this.EXP [len] = 0;
				}
				len--;
			}
		}
		// run_fix is true only here. It rewrites the LV arrays in place, so the markers are
		// resolved once, before any level is read.
		this.copyStateToStageLv (true);
	}

	/// <summary>
	/// Stage 6 maker. Each integer level block queues a fixed set of items when the front of
	/// Stage.Astack is empty.
	/// </summary>
	private DropItem[] fnStageMakeS6 (StageStt stage) {
		int k = (int)stage.level;
		// Above level 8, when GM.OBJ.DEF has been dropped an odd number of times, nowcount is set
		// to -4 + 13 × X.XORSP(), truncated by the int cast. This runs even when no batch is
		// built.
		if (k > 8 && stage.getDropCount (GM.OBJ.DEF) % 2 == 1) {
			stage.nowcount = (int)( -4 + X.XORSP () * 13);
		}
		if (stage.Astack [0] == null) {
			DropItem[] Act = new DropItem[64];


			// Level 0 queues 2 speed-ups, 7 stars, 5 bombs and 1 fast bomb, shuffled. Two shields
			// are then spread through the result.
			if (k == 0) {
				StageMaker.getByObjType (Act, GM.OBJ.ITEM_SPEEDUP, 2);
				StageMaker.getByObjType (Act, GM.OBJ.STAR, 7);
				StageMaker.getByObjType (Act, GM.OBJ.BOMB, 5);
				StageMaker.getByObjType (Act, GM.OBJ.FASTBOMB, 1);
				X.shuffleEmpty<DropItem> (Act);

				int xnum = 2, rval = X.countNotEmpty<DropItem> (Act);
				DropItem[] Ash = new DropItem[xnum];
				StageMaker.getByObjType (Ash, GM.OBJ.ITEM_SHIELD, xnum);
				// Each shield i goes at rval*i/xnum. With rval 15 that is index 7, then 0. The
				// higher index is filled first so the later insert at a lower index does not
				// disturb the computed position.
				for (int i = xnum - 1; i >= 0; i--) {
					X.unshiftEmpty<DropItem> (Act, Ash [i], X.Int (rval * i / xnum));
				}
				xnum = 0;
			} else if (k <= 2) {
				StageMaker.getByObjType (Act, GM.OBJ.ITEM_SPEEDUP, 2);
				StageMaker.getByObjType (Act, GM.OBJ.STAR, 10);
				StageMaker.getByObjType (Act, GM.OBJ.BOMB, 9);
				StageMaker.getByObjType (Act, GM.OBJ.FASTBOMB, 2);
				X.shuffleEmpty<DropItem> (Act);

				int xnum = 3, rval = X.countNotEmpty<DropItem> (Act);
				DropItem[] Ash = new DropItem[xnum];
				StageMaker.getByObjType (Ash, GM.OBJ.ITEM_SHIELD, xnum);
				for (int i = xnum - 1; i >= 0; i--) {
					X.unshiftEmpty<DropItem> (Act, Ash [i], X.Int (rval * i / xnum));
				}
				xnum = 0;
			} else if (k <= 4) {
				// Levels 3 and 4 reset xpos and queue one _ITEM_BASE and one shield, unshuffled.
				stage.xpos = 0;
				StageMaker.getByObjType (Act, GM.OBJ._ITEM_BASE, 1);
				StageMaker.getByObjType (Act, GM.OBJ.ITEM_SHIELD, 1);
			} else if (k <= 6) {
				StageMaker.getByObjType (Act, GM.OBJ.STAR, 18);
			} else if (k <= 8) {
				StageMaker.getByObjType (Act, GM.OBJ.BOMB, 14);
				StageMaker.getByObjType (Act, GM.OBJ.FASTBOMB, 6);
				X.shuffleEmpty<DropItem> (Act);
			} else {
				// Past level 8 every item type is queued and shuffled.
				StageMaker.getByObjType (Act, GM.OBJ.STAR, -1);
				StageMaker.getByObjType (Act, GM.OBJ.BOMB, V_RSH);
				StageMaker.getByObjType (Act, GM.OBJ.FASTBOMB, V_RSH);
				StageMaker.getByObjType (Act, GM.OBJ.ITEM_SHIELD, V_RSH);
				StageMaker.getByObjType (Act, GM.OBJ.ITEM_SPEEDUP, V_RSH);
				StageMaker.getByObjType (Act, GM.OBJ._ITEM_BASE, -1);
				X.shuffleEmpty<DropItem> (Act);

				// These calls run after the shuffle, so whatever they add is not mixed by it.
				StageMaker.getByObjType (Act, GM.OBJ._ITEM_BASE, V_RSH, true);
				StageMaker.getByObjType (Act, GM.OBJ.STAR, V_RSH, true);
			}

			return Act;
		}
		return null;
	}

	/// <summary>
	/// Copies the values at the current Stage.level from each LV table into Stage.LV. The int
	/// fields are truncated by the cast.
	/// </summary>
	public void copyStateToStageLv (bool run_fix = false) {
		this.Stage.LV.count = (int)this.fixLvValue (this.LV.count, run_fix);
		this.Stage.LV.prepare = (int)this.fixLvValue (this.LV.prepare, run_fix);
		this.Stage.LV.xyrgmin = this.fixLvValue (this.LV.xyrgmin, run_fix);
		this.Stage.LV.xyrg = (int)this.fixLvValue (this.LV.xyrg, run_fix);
		this.Stage.LV.xjump = this.fixLvValue (this.LV.xjump, run_fix);
		this.Stage.LV.xjumprate = this.fixLvValue (this.LV.xjumprate, run_fix);
		this.Stage.LV.yspd = this.fixLvValue (this.LV.yspd, run_fix);

		this.Stage.LV.shotxprob = this.fixLvValue (this.LV.shotxprob, run_fix);
		this.Stage.LV.shotxmin = this.fixLvValue (this.LV.shotxmin, run_fix);
		this.Stage.LV.shotxmax = this.fixLvValue (this.LV.shotxmax, run_fix);
		this.Stage.LV.shotxbounce = this.fixLvValue (this.LV.shotxbounce, run_fix);

		this.Stage.LV.bombDamage = (int)this.fixLvValue (this.LV.bombDamage, run_fix);
		this.Stage.LV.starHpCure = (int)this.fixLvValue (this.LV.starHpCure, run_fix);
		this.Stage.LV.fastBombSpeed = this.fixLvValue (this.LV.fastBombSpeed, run_fix);

		this.Stage.LV.allowTodokoori = this.fixLvValue (this.LV.allowTodokoori, run_fix);
		this.Stage.LV.allowTodokooriShuffle = this.fixLvValue (this.LV.allowTodokooriShuffle, run_fix);
	}

	/// <summary>
	/// Called once per item. It adds cLevelAdd to Stage.level and counts down EXP[0]. When the step
	/// is used up, it snaps the level to an integer and moves to the next non-zero step.
	/// </summary>
	public void fineValue (bool is_dropped_star=true) {
		Stage.level += cLevelAdd;
		this.EXP [0]--;
		if (this.EXP [0] <= 0) {
			do {
				// Subtracting 0.01 absorbs float drift. After three steps of 1/3, 0.9999999 or
				// 1.0000001 both become 1, not 2.
				this.Stage.level = Mathf.Ceil (this.Stage.level - 0.01f);
				// Once EXP has no next step, cLevelAdd becomes 0 and the level stops rising.
				if (this.EXP.Length <= 1) {
					this.cLevelAdd = 0;
					break;
				} else {
					X.shift<int> (ref this.EXP, 1);
					// A zero step, from V_EMPTY, skips a whole level. Stage 5's {20,0,16} goes
					// from level 2 straight to 3 with cLevelAdd 1/16.
					if (this.EXP [0] <= 0) {
						this.Stage.level++;
					} else {
						this.cLevelAdd = 1f / this.EXP [0];
						break;
					}
				}
			} while (true);
		}
		this.copyStateToStageLv ();
	}

	/// <summary>
	/// With run_fix it rewrites Adat in place: a forward pass for V_EMPTY, then a backward pass for
	/// V_RSH. It then reads the table at the current level.
	/// </summary>
	private float fixLvValue (int[] Adat, bool run_fix = false) {
		if (run_fix) {
			int i = 0;
			while (i < Adat.Length) {
				// Going forward lets runs of V_EMPTY copy one real value: stage 6's {50, V_EMPTY,
				// 46} becomes {50, 50, 46}.
				if (Adat [i] == V_EMPTY) {
					Adat [i] = (i == 0) ? 0 : Adat [i - 1];
				}
				i++;
			}
			// Going backward makes a run of V_RSH take the next real value. A V_EMPTY right after
			// a V_RSH has inherited the marker, so it resolves the same way.
			i = Adat.Length - 1;
			while (i >= 0) {
				if (Adat [i] == V_RSH) {
					Adat [i] = (i == Adat.Length - 1) ? Adat [i - 1] : Adat [i + 1];
				}
				i--;
			}
		}
		return this.setLvValue (Adat, V_RSH);
	}
	/// <summary>
	/// Same resolution as the int overload, applied to float tables.
	/// </summary>
	private float fixLvValue (float[] Adat, bool run_fix = false) {
		if (run_fix) {
			int i = 0;
			while (i < Adat.Length) {
				if (Adat [i] == V_EMPTY) {
					Adat [i] = (i == 0) ? 0 : Adat [i - 1];
				}
				i++;
			}
			i = Adat.Length - 1;
			while (i >= 0) {
				if (Adat [i] == V_RSH) {
					Adat [i] = (i == Adat.Length - 1) ? Adat [i - 1] : Adat [i + 1];
				}
				i--;
			}
		}
		return this.setLvValue (Adat, V_RSH);
	}

	/// <summary>
	/// Asks the current maker delegate for a batch. A non-empty batch is pushed into the empty
	/// slots of stageInstance.Astack and also returned.
	/// </summary>
	public DropItem[] remake (StageStt stageInstance) {
		DropItem[] Ac = this.fnStageMake (stageInstance);
		if (Ac == null || Ac.Length == 0) {
			return null;
		}
		X.dl ("remake stage :: " + stageInstance.level.ToString ());
		X.pushToEmptyA<DropItem> (stageInstance.Astack, Ac);
		return Ac;
	}

	/// <summary>
	/// Splits the level into X.Int's integer part and the remainder. The remainder is passed
	/// through levelZfunc for that integer level when an entry exists, and the two are added back.
	/// </summary>
	private float getLvLevel (float __level) {
		int level_i = X.Int (__level);
		float mp = __level - level_i;
		if (level_i < this.levelZfunc.Length && this.levelZfunc [level_i] != null) {
			mp = this.levelZfunc [level_i] (mp);
		}
		return (level_i + mp);
	}

	/// <summary>
	/// Passing V_RSH, the default, reads at Stage.level. The level is reshaped by getLvLevel before
	/// X.getArrayRealNum reads the table.
	/// </summary>
	public float setLvValue (float[] _array, float __level = V_RSH) {
		__level = (__level != V_RSH) ? __level : Stage.level;
		__level = this.getLvLevel (__level);
		return X.getArrayRealNum (_array, __level);
	}
	private float setLvValue (int[] _array, float __level = V_RSH) {
		__level = (__level != V_RSH) ? __level : this.Stage.level;
		__level = this.getLvLevel (__level);
		return X.getArrayRealNum (_array, __level);
	}

	/// <summary>
	/// Cleared once the stars gotten reach norma while the clock value is still below 1.
	/// </summary>
	public bool isStageCleared () {
		return (GM.getStarGotten () >= this.norma) && GM.getClockValue (false) < 1f;
	}

	/// <summary>
	/// Estimates the stage length in frames. It walks the items norma + miss + bomb + gitems
	/// through the EXP steps, summing LV.count at each item's level, then adds fixed margins.
	/// </summary>
	public int calcAllTime () {
		int rem = this.norma + this.miss + this.bomb + X.sum (gitems);
		float ftm = 0;
		float ftmv = 0;

		while (rem > 0) {
			// The +0.01 offsets float drift before ftmv picks the EXP index for the next step.
			ftmv = X.IntR (ftmv + 0.01f);
			int expvv = (ftmv >= this.EXP.Length) ? 0 : this.EXP [(int)ftmv];
			// A zero entry, from a skipped step or past the end of EXP, takes all remaining items
			// at that level.
			if (expvv == 0) {
				expvv = rem;
			}
			float fadd_one = 1f / expvv;
			rem -= expvv;
			// The step is counted in full even when it exceeds rem. With EXP {3,4,4} and rem 9,
			// the sum covers 11 items and rem ends at -2.
			while (expvv > 0) {
				expvv--;
				ftm += this.setLvValue (this.LV.count, ftmv);
				ftmv += fadd_one;
			}
		}
		// prepare and yspd are read at the level reached after the walk.
		float preparetime = this.setLvValue (this.LV.prepare, ftmv);
		float _yspeed = GM.yspeed (this.setLvValue (this.LV.yspd, ftmv));
		float fin_clear_time = -8.375f / _yspeed;

		// The constants 150 and 30 and endWait (60 unless changed) are frame margins. levelDelay
		// and allcountplus apply the stage's adjustments, and the int cast truncates the total.
		return (int)(ftm + 150 + preparetime + fin_clear_time + this.endWait + 30 + X.sum(this.levelDelay)+this.allcountplus);
	}
	public int getStageNum () {
		return this.Stage.stagenum;
	}
}
