/*
 * Draws a low-resolution animated background into CPU pixel buffers, which are then copied into
 * textures. The base layer holds per-row sky colours, base effects, a scrolling mountain
 * silhouette and a beat-highlighted row; a separate effect layer and a tiled grid overlay sit
 * alongside it. Awake builds the textures, palettes and buffers once, initS resets to NORMAL, and
 * runDraw, called each frame, advances according to the current state. In NORMAL, a change in
 * BGM.beatcount triggers beatFine, which re-reads the game clock for the morning blend, scrolls
 * the mountains one column and flags a redraw. initFailure and initClear switch to the other two
 * states.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Unity.Collections;
using Unity.Collections.LowLevel.Unsafe;
using XX;

public class GBG : MonoBehaviour
{
	private void Awake()
	{
		this.col = new C32();
		this.col2 = new C32();
		this.col_reduce = new C32();
		this.col_reduce_dep = new C32();
		GameObject GobEf = GameObject.Find("EffectGbg");
		this.SPR = base.GetComponent<SpriteRenderer>();
		this.SPREf = GobEf.GetComponent<SpriteRenderer>();
		base.transform.position = new Vector3(0f, 0.890625f, 4f);
		GBG.bmw = X.IntC(45f);
		GBG.bmh = X.IntC(21.3f) + 1;
		this.bits_max = GBG.bmw * GBG.bmh;
		this.Tx = new Texture2D(GBG.bmw, GBG.bmh, TextureFormat.RGB24, false);
		this.Tx.filterMode = FilterMode.Point;
		// At 3.2 pixels per unit each texel is 1/3.2 = 20/64 units wide. The same factor sizes the
		// grid and places the effect origin in initS.
		this.SprTx = Sprite.Create(this.Tx, new Rect(0f, 0f, (float)GBG.bmw, (float)GBG.bmh), new Vector2(0.5f, 0.5f), 3.2f);
		this.SPR.sprite = this.SprTx;
		this.Acol = new C32[GBG.bmh][];
		// SetPixels32 fills from the bottom, so row 0 is the bottom row and r runs from 0 there to
		// 1 at the top. Column 0 is the night colour; columns 1 and 2 are blended in as
		// morning_level rises.
		for (int i = 0; i < GBG.bmh; i++)
		{
			C32[] Arow = (this.Acol[i] = new C32[3]);
			float r = (float)i / (float)(GBG.bmh - 1);
			Arow[0] = new C32().HSV(245f, 63f + 33f * r, 17f + 53f * r);
			Arow[1] = new C32().HSV(343f * r + 221f * (1f - r), 53f * (1f - r) + 70f * r, 90f * (1f - r) + 97f * r);
			Arow[2] = new C32().HSV(218f * (1f - r) + 365f * r, 47f * (1f - r) + 59f * r, 100f);
		}
		this.Abits = new NativeArray<Color32>(this.bits_max, Allocator.Persistent, NativeArrayOptions.ClearMemory);
		this.TxEffect = new Texture2D(GBG.bmw, GBG.bmh, TextureFormat.ARGB32, false);
		this.TxEffect.filterMode = FilterMode.Point;
		this.Abitsef = new NativeArray<Color32>(this.bits_max, Allocator.Persistent, NativeArrayOptions.ClearMemory);
		this.EFb = GobEf.GetComponent<EffectGbg>();
		this.EFb.initEffect(null);
		this.EFt = base.gameObject.AddComponent<EffectGbg>();
		this.EFt.MaxCount = 24;
		this.EFt.initEffect(null);
		this.SprTxEf = Sprite.Create(this.TxEffect, new Rect(0f, 0f, (float)GBG.bmw, (float)GBG.bmh), new Vector2(0.5f, 0.5f), 3.2f);
		this.SPREf.sprite = this.SprTxEf;
		// The 20×20 grid texture repeats, and uvRect spans bmw by bmh tiles, so one grid tile lies
		// over each background pixel.
		this.TxGrid = new Texture2D(GBG.meshw, GBG.meshw);
		this.TxGrid.wrapMode = TextureWrapMode.Repeat;
		this.TxGrid.filterMode = FilterMode.Point;
		GameObject GobGrid = GameObject.Find("GbgGrid");
		this.Grid = GobGrid.GetComponent<RawImage>();
		this.Grid.uvRect = new Rect(0f, 0f, (float)GBG.bmw, (float)GBG.bmh);
		this.Grid.texture = this.TxGrid;
		RectTransform Rtf = GobGrid.GetComponent<RectTransform>();
		Rtf.sizeDelta = new Vector2((float)(GBG.bmw * 20) / 64f, (float)(GBG.bmh * 20) / 64f);
		this.redrawGrid();
		this.Ascm_h = new int[GBG.bmw];
		this.SpriteMorning = Resources.Load<Sprite>("GameOther/gbg_morning");
		// Logs a message if the failure sprite's pixels per unit differs, because redrawFailure
		// swaps it onto the same renderer in place of SprTx.
		if (this.SpriteMorning.pixelsPerUnit != this.SprTx.pixelsPerUnit)
		{
			X.de("gbg_morning の ppu を" + this.SprTx.pixelsPerUnit + "に設定して下さい", null);
		}
	}

	public void initS()
	{
		this.EFb.clear();
		this.EFt.clear();
		this.EFb.ppu = this.EFt.ppu = 3.2f;
		this.EFb.bmw = this.EFt.bmw = GBG.bmw;
		this.EFb.bmh = this.EFt.bmh = GBG.bmh;
		// The effect origin is the sprite's lower-left corner, half its width and height in units
		// from the centre.
		this.EFb.base_pos_x = this.EFt.base_pos_x = base.transform.position.x - (float)GBG.bmw * 0.5f * 20f / 64f;
		this.EFb.base_pos_y = this.EFt.base_pos_y = base.transform.position.y - (float)GBG.bmh * 0.5f * 20f / 64f;
		this.EFb.auto_clear = false;
		// EFt auto-clears only for the redrawEffect(0) call below, then is switched off.
		this.EFt.auto_clear = true;
		this.SPR.sprite = this.SprTx;
		this.SPREf.enabled = true;
		this.SPREf.material = MTRX.MtrSpriteNormal;
		this.beatcount = -1;
		this.t_beatmod = 0;
		this.t_reduce = 0;
		// morning_level set to -1 and EfbBasic set to null send the beatFine call below through
		// its change branch. That branch creates a fresh efb_basic effect unless the clock level
		// is itself -1.
		this.morning_level = -1f;
		this.SPREf.enabled = true;
		this.Grid.enabled = true;
		this.state = GBG.ST.NORMAL;
		this.EfbBasic = null;
		// addMountain(true) must run before beatFine, because beatFine only scrolls the existing
		// heights by one column.
		this.addMountain(true);
		this.beatFine(false);
		this.redrawEffect(0);
		this.t_ef = -1;
		this.EFt.auto_clear = false;
	}

	public void runDraw(int fcnt = 1)
	{
		switch (this.state)
		{
		case GBG.ST.NORMAL:
		{
			int ef_step = -1;
			if (this.redraw_flag)
			{
				// Base effects advance only on the first redraw after a beat, while t_beatmod is
				// still 0.
				this.redraw(this.t_beatmod == 0);
			}
			this.t_beatmod += fcnt;
			this.t_reduce += fcnt;
			// t_ef idles at -1: it does not count, and -1 % 4 is -1 in C#, so nothing redraws.
			// While EFt is active, t_ef counts up and the layer redraws every 4 calls. Setting it
			// to -123 keeps it counting while inactive: after three calls it reaches -120, a
			// multiple of 4, redraws and is reset again.
			if (this.t_ef < -1 || this.EFt.isActive())
			{
				this.t_ef++;
			}
			if (this.t_ef % GBG.TOPEFFECT_REFLESH_FRAME == 0)
			{
				ef_step = GBG.TOPEFFECT_REFLESH_FRAME;
			}
			if (ef_step >= 0)
			{
				this.redrawEffect(ef_step * fcnt);
				if (!this.EFt.isActive())
				{
					this.t_ef = -123;
				}
			}
			if (this.beatcount != BGM.beatcount)
			{
				this.beatFine(true);
			}
			// Every red_intv frames the tint moves from col_reduce, which is white after a beat,
			// toward col_reduce_dep by t_beatmod/beat_intv. The loop catches up when fcnt covers
			// several steps.
			while (this.t_reduce >= this.red_intv)
			{
				this.t_reduce -= this.red_intv;
				this.SPR.color = this.col_reduce.blend(this.col_reduce_dep, (float)this.t_beatmod / (float)this.beat_intv).C;
			}
			break;
		}
		case GBG.ST.FAILURE:
			// Each call adds fcnt+1, so at fcnt 1 the colour flips between two off-whites every
			// third call. beatcount is reused here as the toggle.
			this.t_beatmod += fcnt;
			if ((this.t_beatmod += 1) >= 6)
			{
				this.t_beatmod = 0;
				if (this.beatcount == 1)
				{
					this.beatcount = 0;
					this.col.Set(247f, 242f, 238f, 255f);
					this.SPR.color = this.col.C;
				}
				else
				{
					this.beatcount = 1;
					this.col.Set(255f, 255f, 255f, 255f);
					this.SPR.color = this.col.C;
				}
			}
			break;
		case GBG.ST.CLEAR:
			this.t_reduce += fcnt;
			// Spawns one "hanabi" effect per 20 frames, at a random column and a row of bmh·(0.7 −
			// 0.4·XORSP()).
			while (this.t_reduce >= 20)
			{
				this.t_reduce -= 20;
				this.EFt.setEGbg("hanabi", X.xors() % GBG.bmw, X.IntR((float)GBG.bmh * (0.7f - X.XORSP() * 0.4f)), 0f, 3, 0, false);
			}
			this.t_beatmod += fcnt;
			// At fcnt 1 the clear layer redraws on every other frame; at larger steps it redraws
			// on every call.
			if ((fcnt == 1) ? ((this.t_beatmod & 1) == 0) : (true))
			{
				this.redrawClear(false);
			}
			break;
		}
	}

	public void initFailure()
	{
		this.beatcount = 0;
		this.t_beatmod = 0;
		this.state = GBG.ST.FAILURE;
		this.Grid.enabled = false;
		this.SPREf.enabled = false;
		this.EFb.clear();
		this.EFt.clear();
		this.redrawFailure();
	}

	public void initClear()
	{
		this.beatcount = 0;
		this.t_beatmod = (this.t_reduce = 0);
		this.state = GBG.ST.CLEAR;
		this.SPREf.material = MTRX.MtrSpriteAdd;
		this.EFb.clear();
		this.EFt.clear();
		this.EFb.auto_clear = false;
		this.EFt.auto_clear = false;
		this.Grid.color = this.col.Set(0f, 0f, 0f, 255f).C;
		this.SPR.color = this.col_reduce.Set(255f, 255f, 255f, 255f).C;
		this.redrawClear(true);
	}

	public void beatFine(bool fine_beat_intv = false)
	{
		this.beatcount = BGM.beatcount;
		if (fine_beat_intv)
		{
			// Sets the beat length in frames used by the tint fade.
			this.beat_intv = (int)BGM.nextbeattiming + 6;
		}
		this.t_beatmod = 0;
		this.t_reduce = 0;
		this.redraw_flag = true;
		this.col_reduce.Set(255f, 255f, 255f, 255f);
		this.SPR.color = this.col_reduce.C;
		// The clock is mapped before ZLINE so that 0.6 gives 0, 0.8 gives 0.5 and 1.0 gives 1.
		float lv = X.ZLINE((GM.getClockValue(false) - 0.6f) / 0.4f);
		if (this.morning_level != lv)
		{
			this.morning_level = lv;
			this.col_reduce_dep.Set2((float)(255 - X.IntR(X.NAIBUN_I(0f, 70f, this.morning_level))), (float)(255 - X.IntR(X.NAIBUN_I(30f, 40f, this.morning_level))), (float)(255 - X.IntR(X.NAIBUN_I(60f, 20f, this.morning_level))), 255f);
			this.col.Set(0f, 0f, 0f, 255f);
			if (this.morning_level > 0f)
			{
				this.col.blend(126f, 100f, 107f, 255f, this.morning_level);
			}
			this.Grid.color = this.col.C;
			if (this.EfbBasic == null)
			{
				this.EfbBasic = this.EFb.setEGbg("efb_basic", GBG.bmw, GBG.bmh, lv, 0, 0, false);
			}
			else
			{
				this.EfbBasic.z = this.morning_level;
			}
		}
		// EfbBasic is used on every beat, so it depends on the branch above having created it at
		// least once.
		this.EfbBasic.time = GM.Stt.getProgress1024();
		this.addMountain(false);
	}

	public unsafe void redraw(bool progress_effect = false)
	{
		this.redraw_flag = false;
		Color32* ptr = (Color32*)NativeArrayUnsafeUtility.GetUnsafePtr<Color32>(this.Abits);
		Color32* ptr0 = ptr;
		for (int i = 0; i < GBG.bmh; i++)
		{
			C32[] Arow = this.Acol[i];
			this.col.Set(Arow[0]);
			if (this.morning_level > 0f)
			{
				// The morning colour swings around the midpoint of Arow[1] and Arow[2] with X.COSI
				// of beatcount. It is then blended over the night colour by morning_level.
				this.col2.Set(Arow[1]).blend(Arow[2], 0.5f + 0.07f * X.COSI((float)this.beatcount, 17.3f));
				this.col.blend(this.col2, this.morning_level);
			}
			for (int j = 0; j < GBG.bmw; j++)
			{
				*ptr = this.col.C;
				ptr++;
			}
		}
		// Base effects are drawn after the sky fill and before the mountains, so the mountains
		// cover them.
		this.EFb.runDrawPointer(ptr0, progress_effect ? 1 : 0);
		this.col2.Set(25f, 11f, 43f, 200f);
		if (this.morning_level > 0f)
		{
			this.col2.blend(182f, 125f, 146f, 100f, this.morning_level);
		}
		// Each column is blended upward from the bottom row for Ascm_h[k] rows, capped at bmh-1.
		// col2 is reused here as the mountain colour.
		for (int k = 0; k < GBG.bmw; k++)
		{
			ptr = ptr0 + k;
			int h = this.Ascm_h[k];
			if (h >= GBG.bmh)
			{
				h = GBG.bmh - 1;
			}
			for (int l = 0; l < h; l++)
			{
				BM.blendPixel(ptr, this.col2.C, false);
				ptr += GBG.bmw;
			}
		}
		int row = -1;
		// Beats 5, 6 and 7 of every 8 tint rows 7, 12 and 1, counted from the bottom, at 0.2
		// alpha. Other beats draw no line.
		switch (this.beatcount % 8)
		{
		case 5:
			row = GBG.starline_draw_middle;
			this.col.Set(0xA6F0D8U);
			break;
		case 6:
			row = GBG.starline_draw_top;
			this.col.Set(0xA5CCF0U);
			break;
		case 7:
			row = GBG.starline_draw_under;
			this.col.Set(0xF7C6A1U);
			break;
		}
		if (row >= 0)
		{
			this.col.setA1(0.2f);
			ptr = ptr0 + row * GBG.bmw;
			for (int m = 0; m < GBG.bmw; m++)
			{
				BM.blendPixel(ptr, this.col.C, false);
				ptr++;
			}
		}
		this.Tx.SetPixels32(this.Abits.ToArray());
		this.Tx.Apply();
	}

	public unsafe void redrawEffect(int progress_effect_t)
	{
		// A positive step applies colorShift255 to EFt's buffer before EFt draws into Abitsef with
		// that same step.
		if (progress_effect_t > 0)
		{
			this.EFt.BmBuffer.colorShift255(238f, 235f, 219f, 185f, 0f, 0f, -1f, -2f);
		}
		this.EFt.runDrawPointer((Color32*)NativeArrayUnsafeUtility.GetUnsafePtr<Color32>(this.Abitsef), progress_effect_t);
		this.TxEffect.SetPixels32(this.Abitsef.ToArray());
		this.TxEffect.Apply();
	}

	public void redrawFailure()
	{
		this.redraw_flag = false;
		this.SPR.sprite = this.SpriteMorning;
	}

	public unsafe void redrawClear(bool first = false)
	{
		this.redraw_flag = false;
		// The first call paints a fixed vertical gradient into the base buffer and returns. Later
		// calls update only the effect layer.
		if (first)
		{
			new BM().setPointer((Color32*)NativeArrayUnsafeUtility.GetUnsafePtr<Color32>(this.Abits), GBG.bmw, GBG.bmh).drawGradationC(GRD.TOP2BOTTOM, GBG.bmh, 0, 0, GBG.bmw, GBG.bmh, this.col.Set(0xFF0558E9U).C, this.col2.Set(0xFF300096U).C, GRDSHT.NO_COLORSHIFT);
			this.Tx.SetPixels32(this.Abits.ToArray());
			this.Tx.Apply();
			return;
		}
		this.EFt.BmBuffer.colorShift255(195f, 215f, 235f, 255f, -1f, -1f, 0f, -1f);
		this.EFt.runDrawPointer((Color32*)NativeArrayUnsafeUtility.GetUnsafePtr<Color32>(this.Abitsef), 2);
		this.TxEffect.SetPixels32(this.Abitsef.ToArray());
		this.TxEffect.Apply();
	}

	private unsafe void redrawGrid()
	{
		// 400 is meshw×meshw, and the zero-cleared pixels stay transparent black.
		NativeArray<Color32> nativeArray = new NativeArray<Color32>(400, Allocator.Temp, NativeArrayOptions.ClearMemory);
		this.col.White();
		Color32* ptr = (Color32*)NativeArrayUnsafeUtility.GetUnsafePtr<Color32>(nativeArray);
		for (int i = 0; i < GBG.meshw; i++)
		{
			*ptr = this.col.C;
			ptr++;
		}
		// The first loop whitened the bottom row. This one starts at row 1, column 0 and steps by
		// meshw, whitening the left column, so the repeated tiles form grid lines.
		for (int j = 1; j < GBG.meshw; j++)
		{
			*ptr = this.col.C;
			ptr += GBG.meshw;
		}
		this.TxGrid.SetPixels32(nativeArray.ToArray());
		this.TxGrid.Apply();
		nativeArray.Dispose();
	}

	public void addMountain(bool is_first = false)
	{
		// The first call fills every column from 0. Later calls shift the heights left by one and
		// compute only the last column.
		int x = (is_first ? 0 : (GBG.bmw - 1));
		if (is_first)
		{
			// scm_xi 1 exceeding scm_w 0 forces a new segment at the first column.
			this.scm_xi = 1;
			this.scm_w = 0;
			this.scm_sy = 0f;
			this.scm_shift_y = (float)X.IntR((float)GBG.bmh * (0.2f + X.XORSP() * 0.5f));
			this.scm_pat = (int)(X.xors() % 100U);
		}
		else
		{
			Array.Copy(this.Ascm_h, 1, this.Ascm_h, 0, GBG.bmw - 1);
		}
		while (x < GBG.bmw)
		{
			// A segment spans scm_w+1 columns. At its start scm_sy moves to the previous segment's
			// end height, so the ridge stays continuous.
			if (this.scm_xi > this.scm_w)
			{
				this.scm_xi = 0;
				this.scm_w = X.IntR(8f + X.XORSP() * 7f);
				this.scm_sy += this.scm_shift_y;
				float ty = this.scm_sy / (float)GBG.bmh;
				float d = X.XORSP() * 2f;
				d = ((d > 1f) ? X.ZSINV(d - 1f) : (-X.ZSINV(d)));
				// High targets are pulled down and low ones pushed up, and then the signed offset
				// d shifts them.
				if (ty > 0.45f)
				{
					ty = ty - 0.3f + d * (0.85f - ty + 0.2f);
				}
				else if (ty < 0.25f)
				{
					ty = ty + 0.2f + d * (ty + 0.2f - 0.07f);
				}
				else
				{
					ty += d * 0.32f;
				}
				// scm_shift_y holds the height change across the new segment, measured from
				// scm_sy.
				this.scm_shift_y = (float)X.MMX(2, X.IntR((float)GBG.bmh * ty), GBG.bmh - 2) - this.scm_sy;
				this.scm_pat = (int)(X.xors() % 100U);
			}
			// t stays strictly inside 0..1. For example, with scm_w 8 the nine columns get t from
			// 0.1 to 0.9.
			float t = (float)(1 + this.scm_xi) / (float)(this.scm_w + 2);
			float z;
			// scm_pat, from 0 to 99, picks one of five easing curves in bands of about twenty.
			if (this.scm_pat <= 20)
			{
				z = X.ZCOS(t);
			}
			else if (this.scm_pat <= 40)
			{
				z = X.ZSINV(t);
			}
			else if (this.scm_pat <= 60)
			{
				z = X.ZPOW(t);
			}
			else if (this.scm_pat <= 80)
			{
				z = X.ZSIN(t);
			}
			else
			{
				z = X.ZSIN2(t);
			}
			this.Ascm_h[x] = X.IntR(this.scm_sy + this.scm_shift_y * z);
			this.scm_xi++;
			x++;
		}
	}

	/// <summary>
	/// Forwards to the top effect layer EFt.
	/// </summary>
	public EffectItem setEGbg(string etype, float _x, float _y, float _z, int _time, int _saf = 0, bool convert_pos = true)
	{
		return this.EFt.setEGbg(etype, _x, _y, _z, _time, _saf, convert_pos);
	}

	private void OnDestroy()
	{
		// Persistent NativeArrays are not freed by the garbage collector, so they are disposed
		// here.
		this.Abits.Dispose();
		this.Abitsef.Dispose();
	}

	private Texture2D Tx;

	private Texture2D TxEffect;

	private Texture2D TxGrid;

	private Sprite SprTx;

	private Sprite SprTxEf;

	private SpriteRenderer SPR;

	private SpriteRenderer SPREf;

	private RawImage Grid;

	public const int meshw = 20;

	private static int bmw;

	private static int bmh;

	private C32 col;

	private C32 col2;

	private C32 col_reduce;

	private C32 col_reduce_dep;

	private C32[][] Acol;

	private NativeArray<Color32> Abits;

	private NativeArray<Color32> Abitsef;

	private Sprite SpriteMorning;

	/// <summary>
	/// EFb draws into Abits, under the mountains; EFt draws into Abitsef for the separate effect
	/// sprite.
	/// </summary>
	private EffectGbg EFb;

	private EffectGbg EFt;

	private EffectItem EfbBasic;

	private int bits_max;

	private int red_intv = 2;

	private int beat_intv = 24;

	private int t_beatmod;

	private int t_reduce;

	private int t_ef;

	private bool redraw_flag;

	private float morning_level;

	private byte reduce_r;

	private int beatcount;

	private int scm_w;

	private float scm_sy;

	private float scm_shift_y;

	private int scm_xi;

	private int scm_pat;

	/// <summary>
	/// Mountain height in rows for each column, counted up from the bottom row.
	/// </summary>
	private int[] Ascm_h;

	private const int starline_draw_top = 12;

	private const int starline_draw_middle = 7;

	private const int starline_draw_under = 1;

	public const int TOPEFFECT_REFLESH_FRAME = 4;

	private GBG.ST state;

	private enum ST
	{
		NORMAL,
		CLEAR,
		FAILURE
	}
}
