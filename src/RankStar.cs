/*
 * Animates a rank emblem into three meshes from a MultiMeshRenderer: shadow stars and back-side
 * stroke segments go to MdMul, the rank character to MdChar, and front-side strokes to MdLine.
 * Init must run with a renderer first; it makes any missing mesh, then sets the rank, the sprite
 * and 1 + rank / 2 orbiting RankStarStroke objects. Each redraw draws the frame at t, lets every
 * stroke draw itself, pushes the meshes and advances t by fcnt.
 */
using UnityEngine;
using XX;

public class RankStar
{
	public float base_px_x;
	public float base_px_y;

	int t, t0, rank_, stroke_cnt;
	RankStarStroke[] AStroke;

	// draw関連
	public MeshDrawer MdMul;
	public MeshDrawer MdChar;
	public MeshDrawer MdLine;
	/// <summary>
	/// Set only for meshes that Init creates; meshes assigned before Init keep these false, and
	/// clearMesh does not push them.
	/// </summary>
	public bool auto_clear_mul, auto_clear_char, auto_clear_line;

	Sprite SprChar;

	public RankStar()
	{
	}

	public void Init(MultiMeshRenderer MMRD, int _rank)
	{
		if (this.MdMul == null)
		{
			this.MdMul = MMRD.Make(MTRX.ColWhite);
			this.auto_clear_mul = true;
		}
		if (this.MdChar == null)
		{
			this.MdChar = MMRD.Make(MTRX.blend2Mtr(BLEND.NORMALP, MTRX.ARankStarChar[0]));
			this.auto_clear_char = true;
		}
		if (this.MdLine == null)
		{
			this.MdLine = MMRD.Make(MTRX.ColWhite);
			this.auto_clear_line = true;
		}

		if (_rank < 0) return;

		this.t0 = IN.totalframe;
		this.t = 0;
		this.rank_ = _rank;
		// For example, rank 5 gives 3 strokes and rank 0 gives 1.
		this.stroke_cnt = 1 + (this.rank / 2);
		AStroke = new RankStarStroke[this.stroke_cnt];
		for (int i = 0; i < this.stroke_cnt; i++)
		{
			AStroke[i] = new RankStarStroke(i, this.stroke_cnt);
		}
		this.SprChar = MTRX.ARankStarChar[this.rank_];
	}

	public static uint[] Acol_shadow = new uint[] {0xffB4BCF8, 0xffB1E0E0, 0xffAAFAE1, 0xffE7C4FF, 0xffFFBFAC, 0xffB8F1FF, 0xffFFFCB1};
	const int draw_cnt_max = 7;
	const int rdcnt_first_delay = 14;
	const int rdcnt_delay = 39;
	public void redraw(int fcnt = 1)
	{
		float r;
		int a;
		uint ran;

		for (int kr_i = 0; kr_i < draw_cnt_max; kr_i++)
		{
			// Stream kr_i starts 14 * kr_i frames after t = 0 and restarts every 39 frames. At t =
			// 50, stream 2 has a = 22 and r = 22/39, while stream 4 has a = -6 and is skipped.
			a = this.t - rdcnt_first_delay * kr_i; if (a < 0) continue;

			r = ((float)(a % rdcnt_delay)) / rdcnt_delay;
			// The seed changes with each cycle a / 39 and with the low three bits of t0, so each
			// restart draws new values.
			ran = X.GETRAN2(kr_i + 13 * (a / rdcnt_delay), 4 + (this.t0 & 0x7));
			float rx = -20f + 40f * X.RAN(ran, 482);
			float ry = -14f + 29f * X.RAN(ran, 515) +
				(22f + 53f * X.RAN(ran, 681)) * X.ZSIN(r);
			// Alpha falls as 1 - r over the cycle, and the gradient uses the same tint at zero
			// alpha.
			this.MdMul.Col = MTRX.cola.Set(Acol_shadow[this.rank]).setA1(1 - r).C;
			this.MdMul.ColGrd.Set(this.MdMul.Col).setA1(0);
			this.MdMul.Star(this.base_px_x + rx, this.base_px_y + ry,
				X.NI(8, 35f, X.ZSINV(X.RAN(ran, 789))), X.RAN(ran, 1959) * X.PI2,
				4, 0.2f);
		}

		float ebgt = 0.5f - 0.5f * X.ZLINE(this.t - 20, 80) + 0.5f * X.ANMP(this.t, 20, 1 * 1);
		// With k the ZSIN3 value, the magnification is 3 * (2.8 - 1.8k): 8.4 at k = 0 and 3 at k =
		// 1.
		float cmagne = 3f * (2.8f - 1.8f * X.ZSIN3(this.t, 70));

		this.MdChar.setMtrColor("_Color", MTRX.cola.Set(0xb3b3b3).blend(0, ebgt).C);
		this.MdChar.DrawScaleGraph(this.base_px_x, this.base_px_y, cmagne, cmagne, this.SprChar);

		for (int i = 0; i < this.stroke_cnt; i++)
		{
			this.AStroke[i].draw(this.t, fcnt, this.MdMul, this.MdLine, this.base_px_x, this.base_px_y);
		}

		this.clearMesh();
		this.t += fcnt;
	}

	public void clearMesh()
	{
		if (this.auto_clear_line) this.MdLine.updateForMeshRenderer();
		if (this.auto_clear_mul) this.MdMul.updateForMeshRenderer();
		if (this.auto_clear_char) this.MdChar.updateForMeshRenderer();
	}

	public int rank
	{
		get { return this.rank_; }
		// Init is rerun with a null renderer, so it rebuilds only the rank-dependent state and
		// relies on the three meshes already existing.
		set { if (this.rank_ != value) this.Init(null, value); }
	}
	public float base_x { get { return this.base_px_x / MdLine.get_ppu(); } set { this.base_px_x = value * MdLine.get_ppu(); } }
	public float base_y { get { return this.base_px_y / MdLine.get_ppu(); } set { this.base_px_y = value * MdLine.get_ppu(); } }
}

public class RankStarStroke
{
	const int draw_len = 81, strk_intv = 3, strk_draw_cnt = 27;

	int index, totalcount;
	float radius, x_agR, y_agR, z_agR, dr_agR, zspd_agR, xspd_agR, yspd_agR, drspd_agR;
	int t_enlarge;
	const int T_ENLARGE_MAX = 38;

	/// <summary>
	/// Scratch shared by all strokes: calcPos writes Pos and draw reads it right after, with PosPre
	/// holding the previous sample.
	/// </summary>
	static public Vector2 Pos, PosPre;
	static public Color32 ColBase = new Color32(201, 201, 201, 255);
	static public Color32 ColBright = new Color32(240, 240, 240, 255);
	static public Color32 ColBuf;

	public RankStarStroke(int _index, int _totalcount)
	{
		this.index = _index;
		this.totalcount = _totalcount;
		this.x_agR = X.PI2 * X.XORSP();
		this.y_agR = X.PI2 * X.XORSP();
		this.z_agR = X.PI2 * X.XORSP();
		this.dr_agR = X.PI2 * X.XORSP();
		// With 3 strokes the radii are 50, 58 and 66.
		this.radius = 42f + 24f * ((float)(_index + 1) / _totalcount);
		this.xspd_agR = X.PI2 / (120 + 40f * X.XORSP());
		this.yspd_agR = X.PI2 / (1820 + 130f * X.XORSP());
		this.zspd_agR = X.PI2 / (1060 + 180f * X.XORSP());
		this.drspd_agR = X.PI2 / (190 + 120f * X.XORSP());
	}

	public void draw(int t, int fcnt, MeshDrawer MdBack, MeshDrawer MdFront, float x, float y)
	{
		if (this.t_enlarge == 0 && X.ANM(t, this.totalcount + 1, 28) == this.index) this.t_enlarge = T_ENLARGE_MAX;

		float h = 12f;
		float wa = 1;
		if (this.t_enlarge > 0)
		{
			// r falls from 1 over the 38-frame pulse, blending the color from ColBright back
			// toward ColBase and shrinking the head size h and trail width wa.
			float r = (float)this.t_enlarge / T_ENLARGE_MAX;
			ColBuf = MTRX.cola.Set(ColBase).blend(ColBright, r).C;

			h *= 1 + 0.8f * X.ZSINV(r);
			wa += 2.4f * X.ZSINV(r);
			this.t_enlarge--;
		}
		else
		{
			ColBuf = ColBase;
		}

		MdBack.Col = ColBuf;
		MdFront.Col = ColBuf;

		MeshDrawer MdUse = this.calcPos(t, MdBack, MdFront, x, y);
		MdUse.Star(Pos.x, Pos.y, h, this.dr_agR + this.drspd_agR * t, 5, 0.6f);
		PosPre = Pos;
		int a = t, i;

		// Snaps t down to a multiple of 3; if that moved it, a short line joins the head to the
		// snapped sample.
		t = t / strk_intv * strk_intv;
		if (t != a)
		{
			MdUse = this.calcPos(t, MdBack, MdFront, x, y);
			MdUse.Line(PosPre.x, PosPre.y, Pos.x, Pos.y, 2);
		}

		for (i = 1, a = strk_draw_cnt; i < a; i++)
		{
			t -= strk_intv;
			PosPre = Pos;
			MdUse = this.calcPos(t, MdBack, MdFront, x, y);
			// Older segments fade: i = 1 gives alpha 245 and i = 26 gives 9.
			float val = (strk_draw_cnt - i) / (float)(strk_draw_cnt);
			MdUse.Col.a = (byte)(255 * val);
			MdUse.Line(PosPre.x, PosPre.y, Pos.x, Pos.y, wa);
		}
	}

	public MeshDrawer calcPos(int t, MeshDrawer MdBack, MeshDrawer MdFront, float x, float y)
	{
		float xa = this.x_agR + this.xspd_agR * t;
		float cx = X.Cos(xa), cy = X.Cos(this.y_agR + this.yspd_agR * t);
		// The back mesh is used when cx and cy differ in sign, so a segment changes layer as the
		// orbit turns.
		MeshDrawer MdUse = cy < 0 != cx < 0 ? MdBack : MdFront;

		Pos.Set(this.radius * cx, this.radius * X.Sin(xa) * cy);
		Pos = X.ROTV2e(Pos, this.z_agR + this.zspd_agR * t);
		Pos.x += x;
		Pos.y += y;
		return MdUse;
	}
}
