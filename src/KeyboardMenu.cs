/*
 * Runs several animated UI pieces. One is a star background sprite that changes frames every two
 * BGM beats and drifts, wrapping within one image width and tilting slightly. Another is a
 * sine-wave point. A third is a sparkle item that builds a four-pointed Bezier star in a shared
 * MeshDrawer, then fades it in, slides it and stretches it. The last is a Spine animation viewer
 * with animation buttons, command buttons, scale and speed meters and a scroll box. UiStarBg reads
 * BGM.beatcount every Update and then calls fineShift. UiKirakiraItem must be activate()d before
 * run() is called each frame. SpineViewer builds its UI on the first Update after MTRX.prepared.
 */
using UnityEngine;
using UnityEngine.Playables;
using XX;

public class UiStarBg : MonoBehaviour
{
	public float base_z;

	private Sprite[] AImg;
	private int len;
	private int len1;
	/// <summary>
	/// Number of Update calls per sprite step; while it is -1 (before the first beat) Update skips
	/// frame changes.
	/// </summary>
	private float anmf = -1f;
	private int af = -1;
	/// <summary>
	/// Starts at -1 so the first beat makes it 0, which is even and starts the animation at once.
	/// </summary>
	private int beatt = -1;
	private float ppu;
	private float imgw;
	private float imgwh;
	private float shiftx;
	private float shifty;

	private float t_xmove;

	private float t_ymove;

	private float t_rmove;
	private float ta_xmove = 1f;

	private float ta_ymove = 1f;

	private float ta_rmove = 1f;
	private SpriteRenderer SPR;

	private Vector3 TrsParentPos;

	/// <summary>
	/// shiftchanged asks fineShift for a one-off half-image jump; shifted_on_anim records that the
	/// jump already happened during the current animation, so the next beat pair does not add a
	/// second one.
	/// </summary>
	private bool shifted_on_anim = true;

	private bool shiftchanged = true;

	private int beatcount = -1;
	private float alpha_ = -1f;

	public void Start()
	{
		AImg = Resources.LoadAll<Sprite>("GameUI/UI_bgstar");
		// The parent position is read only here, so later moves of the parent are not followed by
		// fineShift.
		TrsParentPos = base.transform.parent.position;
		SPR = GetComponent<SpriteRenderer>();
		len = 10;
		len1 = len - 1;
		ppu = AImg[0].pixelsPerUnit;
		imgw = AImg[0].textureRect.width;
		imgwh = imgw / 2f;
		beatcount = -1;
		shiftx = (shifty = 0f);
		beatt = -1;
		// Drift rates are zero until the first beat sets them, so the background holds still until
		// then.
		ta_xmove = (ta_ymove = 0f);
		shifted_on_anim = false;
		alpha = alpha_;
	}

	public void Update()
	{
		// Compares against the last count seen, so several beats passing between two frames count
		// as one.
		if (BGM.beatcount != beatcount)
		{
			beatcount = BGM.beatcount;
			beatt++;
			if (beatt % 2 == 0)
			{
				// One animation spans two beats split into len + 1 steps; a nextbeattiming of 30
				// gives a span of 60 and anmf ≈ 5.45, so about one sprite per 5.45 updates.
				float span = BGM.nextbeattiming * 2f;
				anmf = span / (len + 1);
				af = 0;
				// If the last animation never reached its final step, the half jump is requested
				// now; if it did, the jump was already made there and only the flag is cleared.
				if (!shifted_on_anim)
				{
					shiftchanged = true;
				}
				else
				{
					shifted_on_anim = false;
				}
			}
			// Rates are recomputed on every beat, with different offsets and second arguments so
			// the three do not change in lockstep.
			ta_xmove = 1f + 0.5f * X.COSI(beatt, 18.8f);
			ta_ymove = 1f + 0.5f * X.COSI(beatt + 11, 23.8f);
			ta_rmove = 0.7f + 0.5f * X.COSI(beatt + 14, 27.1f);
		}
		if (anmf > 0f)
		{
			int frame = X.IntR(X.ZLINE(X.MMX(-1, (int)((float)af / anmf), len1), len1) * len1);
			// Reaching the last step makes the half jump once per animation and shows sprite 0,
			// which stays on screen because af keeps rising until the next even beat resets it.
			if (frame >= len1)
			{
				if (!shifted_on_anim)
				{
					shifted_on_anim = true;
					shiftchanged = true;
				}
				frame = 0;
			}
			SPR.sprite = AImg[frame];
			af++;
		}
		// Drift runs every frame, whether or not an animation is playing.
		fineShift(1);
	}

	public void fineShift(int fcnt = 1)
	{
		Vector3 position = new Vector3();
		if (shiftchanged)
		{
			shiftx += imgwh;
			shifty += imgwh;
			shiftchanged = false;
		}
		// The phase counters advance at the rates set on the last beat, scaled by the frame count.
		t_xmove += ta_xmove * (float)fcnt;
		t_ymove += ta_ymove * (float)fcnt;
		t_rmove += ta_rmove * (float)fcnt;
		shiftx += 1.1f + 0.5f * X.COSI(t_xmove, 671f);
		shifty += 0.4f + 0.22f * X.COSI(t_ymove, 451f);
		float agR = (0.03f + 0.02f * X.SINI(t_rmove, 971f)) * X.PI2;
		// These loops wrap the pixel offsets into [0, imgw): with imgw 256, a shiftx of 300
		// becomes 44 and -10 becomes 246.
		while (shiftx < 0f)
		{
			shiftx += imgw;
		}
		while (shiftx >= imgw)
		{
			shiftx -= imgw;
		}
		while (shifty < 0f)
		{
			shifty += imgw;
		}
		while (shifty >= imgw)
		{
			shifty -= imgw;
		}
		// Pixel offsets become world units through the sprite's pixels per unit.
		position.x = shiftx / ppu;
		position.y = shifty / ppu;
		position.z = base_z;
		// The offset is rotated by agR about the stored parent position, and the same angle is
		// applied as a Z rotation converted to degrees.
		Vector3 worldpos = TrsParentPos + X.ROTV3e(position, agR);
		base.transform.SetPositionAndRotation(worldpos, Quaternion.Euler(0f, 0f, agR / X.PI2 * 360f));
	}

	/// <summary>
	/// The setter writes the 0..1 value into the colour's alpha byte, so 0.5 becomes 127; it does
	/// nothing when the value is unchanged and only stores it while SPR is still null.
	/// </summary>
	public float alpha
	{
		get
		{
			return alpha_;
		}
		set
		{
			if (alpha_ != value)
			{
				alpha_ = value;
				if (SPR != null)
				{
					Color32 color = SPR.color;
					color.a = (byte)(alpha_ * 255f);
					SPR.color = color;
				}
			}
		}
	}
}

public class BezierHuyohuyoItem
{
	public float x;

	public float y_sinpuku;

	public float y_syuuki;

	public float y_theta_agR;

	private int t_;

	public float y;

	public float ctr_len;

	public float ctr_agR;

	/// <summary>
	/// Assigning t recomputes y as y_sinpuku times X.Cos of y_theta_agR plus t/y_syuuki of a full
	/// turn; the other fields should be set first, because y is not refreshed when they change
	/// alone.
	/// </summary>
	public int t
	{
		get
		{
			return t_;
		}
		set
		{
			t_ = value;
			y = y_sinpuku * X.Cos(y_theta_agR + (float)t / y_syuuki * X.PI2);
		}
	}
}

public class UiKirakiraItem
{
	public enum ANMTYPE
	{
		NONE = -1,
		EXTEND_X,
		EXTEND_Y,
		ROTATE_C,
		ROTATE_R
	}

	/// <summary>
	/// An index of -1 marks the item as unused (see isActive).
	/// </summary>
	public int index = -1;

	public int left_index = -1;

	public int looped;

	public float x;

	public float y;

	/// <summary>
	/// The target x for a slide; it is used only while t_xmove is 0 or more.
	/// </summary>
	private float dep_x;

	private float vx;

	private const float accel_x = 0.0003f;

	private const float vx_max = 0.0036000002f;

	public GM.STARPOS starpos;

	private UiKirakiraContainer Base;

	private MeshDrawer Md;

	private float vibrate_x_sinpuku;

	private float vibrate_y_sinpuku;

	private float vibrate_x_syuuki;

	private float vibrate_y_syuuki;

	private float scale;

	public int hidden;

	private bool remake_bezier_points;

	private bool turned;

	public bool reset_bezier_points;

	/// <summary>
	/// Holds 41 points: the centre at 0, the tips at 1..4 (left, top, right, bottom) and 9 curve
	/// samples for each of the four edges at 5..40.
	/// </summary>
	private Vector3[] APos;

	/// <summary>
	/// -1 means the vertices are not yet appended to Md, so the next draw appends them instead of
	/// rewriting them.
	/// </summary>
	private int vertex_start_index;

	private C32 Col;

	private float bright;

	private float t_xmove = -1f;

	private float scalex_ = 1f;

	private float scaley_ = 1f;

	private float bezier_control_ratio_ = 1f;

	private const int kaisu = 9;

	public bool appeared;

	/// <summary>
	/// Runs from T_DELAY (-54) up to 0 while waiting, then drives fade-in (0..40) and brightening
	/// (0..80).
	/// </summary>
	private int t;

	private const int T_DELAY = -54;

	private const int T_FADEIN = 40;

	private const int T_FADEIN_BRIGHT = 80;

	private UiKirakiraItem.ANMTYPE anmtype = UiKirakiraItem.ANMTYPE.NONE;

	private int anm_t;

	public UiKirakiraItem(UiKirakiraContainer _Base, MeshDrawer _Md)
	{
		Base = _Base;
		Md = _Md;
		Col = new C32();
		APos = new Vector3[41];
	}

	public UiKirakiraItem clear()
	{
		index = (left_index = -1);
		looped = 0;
		appeared = false;
		vx = 0f;
		hidden = 0;
		turned = false;
		anmtype = UiKirakiraItem.ANMTYPE.NONE;
		anm_t = 0;
		t_xmove = -1f;
		return this;
	}

	public UiKirakiraItem activate(UiKirakiraItem KiraI)
	{
		// Copies only index, starpos and loop count; size, colour, vibration and position are
		// drawn fresh.
		activate(KiraI.index, KiraI.starpos, KiraI.looped);
		return this;
	}

	public UiKirakiraItem activate(int _index, GM.STARPOS _starpos, int _last_loop)
	{
		index = _index;
		starpos = _starpos;
		t = T_DELAY;
		scale = 1f + 0.2f * X.XORSP();
		vertex_start_index = -1;
		bezier_control_ratio = 0.74f;
		remake_bezier_points = true;
		bright = 0f;
		hidden = 0;
		turned = false;
		left_index = -1;
		t_xmove = -1f;
		looped = _last_loop;
		// Vibration amplitudes are pixel counts divided by IN.ppu; the periods are cut to whole
		// numbers.
		vibrate_x_sinpuku = (6f + 8f * X.XORSP()) / IN.ppu;
		vibrate_y_sinpuku = (6f + 12f * X.XORSP()) / IN.ppu;
		vibrate_x_syuuki = (float)((int)(220f + 230f * X.XORSP()));
		vibrate_y_syuuki = (float)((int)(220f + 230f * X.XORSP()));
		Col.setA1(1f);
		// Picks a hue, saturation and value band by star position; any position not listed falls
		// to the last branch.
		if (_starpos == GM.STARPOS.HIGH)
		{
			Col.HSV(238f + 17f * X.XORSPS(), 78f + 10f * X.XORSPS(), 90f + 5f * X.XORSPS());
		}
		else if (_starpos == GM.STARPOS.LOW)
		{
			Col.HSV(30f + 21f * X.XORSPS(), 65f + 10f * X.XORSPS(), 90f + 5f * X.XORSPS());
		}
		else if (_starpos == GM.STARPOS.DROPPED)
		{
			Col.HSV(324f + 4f * X.XORSPS(), 5f + 4f * X.XORSPS(), 85f + 5f * X.XORSPS());
		}
		else if (_starpos == GM.STARPOS.MIDDLEHIGH)
		{
			Col.HSV(172f + 12f * X.XORSPS(), 53f + 6f * X.XORSPS(), 84f + 5f * X.XORSPS());
		}
		else
		{
			Col.HSV(131f + 11f * X.XORSPS(), 80f + 12f * X.XORSPS(), 85f + 6f * X.XORSPS());
		}
		float startx = -1.5f + 4f * X.XORSP();
		float starty = -0.8f + 1.6f * X.XORSP();
		// x is stored relative to the container's base_x, while y is absolute.
		x = startx - Base.base_x;
		y = starty;
		return this;
	}

	public void xMoveInit(float _dep_x)
	{
		dep_x = _dep_x;
		t_xmove = 0f;
	}

	public UiKirakiraItem xMoveQuit()
	{
		x = dep_x;
		t_xmove = -1f;
		return this;
	}

	public UiKirakiraItem initializeAnimDecline()
	{
		// Jumps t to 80, which skips the fade-in block; the brightening block runs once more with
		// t at 80 and gives 0. The item is left at unit scale with a slim 0.2 control ratio.
		t = T_FADEIN_BRIGHT;
		scalex = (scaley = 1f);
		bright = 0f;
		bezier_control_ratio = 0.2f;
		remake_bezier_points = true;
		return this;
	}

	/// <summary>
	/// Moves both the position and the slide target, so a slide in progress keeps its remaining
	/// distance; turned stays set until the next successful draw.
	/// </summary>
	public void xshift(float shiftx, bool _turned = false)
	{
		dep_x += shiftx;
		x += shiftx;
		turned = turned || _turned;
		reset_bezier_points = true;
	}

	public float getDepX()
	{
		return (t_xmove >= 0f) ? dep_x : x;
	}

	/// <summary>
	/// Returns true only when fineBezierPoints wrote vertices on this call.
	/// </summary>
	public bool run(int fcnt = 1)
	{
		bool result = false;
		if (t >= 0)
		{
			if (t == 0)
			{
				appeared = true;
			}
			// The fcnt slack lets the step that jumps past 40 still be applied; tz falls from 1 at
			// t=0 to 0 at t=40, so t=10 gives 0.75.
			if (t <= T_FADEIN + fcnt)
			{
				float tz = 1f - (float)t / T_FADEIN;
				float fadein = X.ZSINV(tz);
				scalex = 1f + 1.1f * fadein;
				scaley = 1f + 1.5f * fadein;
				bezier_control_ratio = 0.2f + 0.8f * fadein;
			}
			if (t <= T_FADEIN_BRIGHT + fcnt)
			{
				// Gives 1.2 at t=0, 0.6 at t=40 and 0 at t=80 before X.ZLINE.
				bright = X.ZLINE(1.2f * (1f - (float)t / T_FADEIN_BRIGHT));
				reset_bezier_points = true;
			}
			// hidden == 2 freezes sliding, animation and drawing, but t keeps advancing below.
			if (hidden != 2)
			{
				if (t_xmove >= 0f)
				{
					float vmax = vx_max;
					float dist = X.Abs(x - dep_x);
					// The speed cap is the smaller of vx_max and 3% of the remaining distance, but
					// at least 0.1 pixel in world units, so the item slows as it nears the target.
					vmax = X.Mn<float>(vmax, X.Mx<float>(dist * 0.03f, 0.1f / IN.ppu));
					vx = X.absmin(vx + X.MPF(x < dep_x) * accel_x, vmax) * (float)fcnt;
					// Snaps to the target when the next step would reach or overshoot it, and ends
					// the slide.
					if (dist < X.Abs(vx))
					{
						x = dep_x;
						vx = 0f;
						t_xmove = -1f;
					}
					else
					{
						x += vx;
					}
					reset_bezier_points = true;
				}
				if (anmtype != UiKirakiraItem.ANMTYPE.NONE && !runAnimation())
				{
					anmtype = UiKirakiraItem.ANMTYPE.NONE;
				}
				// Set on every running frame, so an item that is visible (or forced) has its
				// vertices rewritten each call.
				reset_bezier_points = true;
				result = fineBezierPoints();
			}
			t += fcnt;
		}
		else
		{
			// While waiting, the item drifts left at the container speed; t is clamped so it never
			// jumps past 0.
			xshift(-Base.xspd * (float)fcnt);
			t = X.Mn(0, t + fcnt);
		}
		return result;
	}

	private bool fineBezierPoints()
	{
		if (remake_bezier_points && hidden != 2)
		{
			remake_bezier_points = false;
			// Half height is 34 pixels and half width 20 pixels, times the random scale.
			float hh = scale * 34f / IN.ppu;
			float hw = scale * 20f / IN.ppu;
			APos[1].x = 0f - hw;
			APos[2].y = hh;
			APos[3].x = hw;
			APos[4].y = 0f - hh;
			float divide = 11f;
			int vi = 5;
			float sx = APos[1].x;
			float sy = APos[1].y;
			float dx = APos[2].x;
			float dy = APos[2].y;
			// Control points are the edge ends pulled toward the centre by the ratio. From left
			// tip (-hw,0) to top tip (0,hh), a ratio of 1 puts the controls on the ends (a
			// straight edge), while 0.2 puts them near the centre, giving a pinched star.
			float cx1 = sx * bezier_control_ratio;
			float cy1 = sy * bezier_control_ratio;
			float cx2 = dx * bezier_control_ratio;
			float cy2 = dy * bezier_control_ratio;
			int half = 18;
			int full = 36;
			// Samples at 1/11..9/11 of the left-to-top curve, mirrored into the other three edges
			// so each run goes tip to tip: 5..13, 14..22 top to right, 23..31 right to bottom and
			// 32..40 bottom to left.
			for (int i = 0; i < kaisu; i++)
			{
				float tz = (float)(i + 1) / divide;
				float bx = X.BEZIER_I(sx, cx1, cx2, dx, tz);
				float by = X.BEZIER_I(sy, cy1, cy2, dy, tz);
				APos[5 + i].x = (APos[5 + full - 1 - i].x = bx);
				APos[5 + i].y = (APos[5 + half - 1 - i].y = by);
				APos[5 + half - 1 - i].x = (APos[5 + half + i].x = 0f - bx);
				APos[5 + half + i].y = (APos[5 + full - 1 - i].y = 0f - by);
				vi++;
			}
			reset_bezier_points = true;
		}
		// Off-screen items are skipped unless drawing is forced or the item was just shifted or
		// repositioned.
		if (!Base.force_draw && !turned && !Base.isinX(x))
		{
			return false;
		}
		if (!reset_bezier_points || hidden == 2)
		{
			return false;
		}
		float drawx = x + vibrate_x_sinpuku * X.SINI(t, vibrate_x_syuuki);
		float drawy = y + vibrate_y_sinpuku * X.SINI(t + 80, vibrate_y_syuuki);
		Md.base_x = drawx;
		Md.base_y = drawy;
		// Brightening blends toward white inside MTRX.cola, so Col keeps the base colour.
		C32 c = (bright <= 0f) ? Col : MTRX.cola.Set(Col).blend(uint.MaxValue, bright);
		// The first draw appends a fan of 40 triangles from the centre and all 41 vertices. On
		// edge j, k=0 joins tip j+1 to its first sample, and k=9 joins the last sample to the next
		// tip, with (3+1)%4+1 wrapping back to tip 1.
		if (vertex_start_index == -1)
		{
			// Records where this item's vertices begin in the shared mesh so later frames can
			// rewrite them in place with PosReset.
			vertex_start_index = Base.get_last_vertex_count();
			for (int j = 0; j < 4; j++)
			{
				for (int k = 0; k <= kaisu; k++)
				{
					int v1 = ((k == 0) ? (j + 1) : (5 + j * kaisu + k - 1));
					int v2 = ((k != kaisu) ? (5 + j * kaisu + k) : ((j + 1) % 4 + 1));
					Md.Tri(0).Tri(v1).Tri(v2);
				}
			}
			int vcount = APos.Length;
			for (int l = 0; l < vcount; l++)
			{
				Vector3 P = APos[l];
				Md.Pos(P.x * scalex_, P.y * scaley_, c);
			}
			Base.add_last_vertex_count(vcount);
		}
		else
		{
			int vcount = APos.Length;
			for (int m = 0; m < vcount; m++)
			{
				Vector3 P = APos[m];
				Md.PosReset(vertex_start_index + m, P.x * scalex_, P.y * scaley_, c);
			}
		}
		turned = false;
		reset_bezier_points = false;
		return true;
	}

	public void hiddenReposit()
	{
		// Forces the vertices to be appended again on the next draw, and turned lets that draw
		// bypass the on-screen check.
		vertex_start_index = -1;
		turned = true;
		if (hidden == 0)
		{
			reset_bezier_points = true;
		}
	}

	public void initAnim(UiKirakiraItem.ANMTYPE _anmtype)
	{
		anmtype = _anmtype;
		anm_t = 0;
	}

	private bool runAnimation()
	{
		float level = 1f;
		int maxt = 0;
		// anm_t is also incremented in the return expression, so it advances by two per call and
		// the 70-step stretch lasts about 35 calls.
		anm_t++;
		switch (anmtype)
		{
		case UiKirakiraItem.ANMTYPE.EXTEND_X:
		case UiKirakiraItem.ANMTYPE.EXTEND_Y:
			maxt = 70;
			level = 1f - X.ZSIN(anm_t, maxt);
			if (anmtype == UiKirakiraItem.ANMTYPE.EXTEND_X)
			{
				// At level 1, X stretch reaches 3.75 and Y stretch 2.35, easing back to 1.
				scalex = 1f + 2.75f * level;
			}
			else
			{
				scaley = 1f + 1.35f * level;
			}
			break;
		// ROTATE_C, ROTATE_R and NONE return false at once, and run then clears anmtype.
		default:
			return false;
		}
		reset_bezier_points = true;
		return maxt > anm_t++;
	}

	public bool isActive()
	{
		return index >= 0;
	}

	public bool isAppearing()
	{
		return t < 0;
	}

	public bool isFirstFlash()
	{
		return t < T_FADEIN_BRIGHT;
	}

	public void setBright(float f)
	{
		bright = f;
		reset_bezier_points = true;
	}

	public float bezier_control_ratio
	{
		get
		{
			return bezier_control_ratio_;
		}
		set
		{
			// Changing the curve ratio forces the outline to be resampled, while the scalex and
			// scaley setters only force a vertex rewrite.
			bezier_control_ratio_ = value;
			remake_bezier_points = true;
		}
	}

	public float scalex
	{
		get
		{
			return scalex_;
		}
		set
		{
			scalex_ = value;
			reset_bezier_points = true;
		}
	}

	public float scaley
	{
		get
		{
			return scaley_;
		}
		set
		{
			scaley_ = value;
			reset_bezier_points = true;
		}
	}
}

public class SpineViewer : MonoBehaviour
{
	private GameObject GobScroll;

	private ScrollBox SCR;

	private GameObject GobScaler;

	private aBtnMeter BtnScaler;

	private GameObject GobSpeed;

	private aBtnMeter BtnSpeed;

	private BtnContainer<aBtn> Selector;

	private BtnContainer<aBtn> Command;

	private CSPIC CsPic;

	public Material MaterialForSpine;

	private aBtn BtPlay;

	private aBtn BtPause;

	private aBtn BtRepeat;

	private aBtn BtCvs;

	private aBtn BtClose;

	/// <summary>
	/// Static, so the animation last chosen is shared by every viewer instance.
	/// </summary>
	private static CSPIC.ANM anm_id;

	private float time_scale = 1f;

	private int pre_id = -1;

	private float scale = 1f;

	private float base_model_w;

	private float base_model_h;

	private bool first = true;

	/// <summary>
	/// The scale meter runs from 1 to 32, with the value 8 meaning a model scale of 1.
	/// </summary>
	private float scale_memori_min = 1f;

	private float scale_memori_max = 32f;

	private float scale_memori_ratio = 8f;

	private const float margin_px = 8f;

	private const float view_w_px = 920f;

	private int t;

	/// <summary>
	/// One row per selector button, holding [animation, type] as ints, filled in the order the
	/// buttons are made.
	/// </summary>
	private int[,] AAbutton_data;

	public void Start()
	{
		if (!MTR.preparedG)
		{
			MTR.initG();
		}
	}

	/// <summary>
	/// The order matters: the meters are parented under the scroll object, CsPic must exist before
	/// initCommandButtons reads its repeating flag, and both containers are created just before
	/// their buttons.
	/// </summary>
	public void initSpineViewer()
	{
		GobScroll = IN.CreateGob(this, "_scroll");
		SCR = GobScroll.AddComponent<ScrollBox>();
		SCR.PatternSprite = MTRX.APattern[0];
		SCR.stencil_ref = 1;
		SCR.BView.addChangedFn(fnScrollAccessChanged);
		CsPic = IN.CreateGob(this, "_cspic").AddComponent<CSPIC>();
		CSPIC.prepareSpineData();
		if (MaterialForSpine == null)
		{
			MaterialForSpine = Resources.Load<Material>("SpineAnim/MaterialForSpineInMask");
		}
		CsPic.Mtr = MaterialForSpine;
		CsPic.enabled = false;
		CsPic.anm_fade_color_master_level = 0f;
		CsPic.cancel_auto_resume = true;
		CsPic.repeating = true;
		GobScaler = IN.CreateGob(GobScroll, "_scaler");
		BtnScaler = GobScaler.AddComponent<aBtnMeter>();
		BtnScaler.title = "SCALE";
		BtnScaler.w = 100f;
		BtnScaler.h = 16f;
		BtnScaler.hover_to_select = true;
		BtnScaler.minval = scale_memori_min;
		BtnScaler.maxval = scale_memori_max;
		BtnScaler.default_value = scale_memori_ratio;
		BtnScaler.valintv = 1f;
		BtnScaler.fnBtnMeterLine = fnBtnMeterLine;
		BtnScaler.addChangedFn(fnScaleChange);
		GobSpeed = IN.CreateGob(GobScroll, "_speed");
		BtnSpeed = GobSpeed.AddComponent<aBtnMeter>();
		BtnSpeed.title = "SPEED";
		BtnSpeed.w = 100f;
		BtnSpeed.h = 16f;
		BtnSpeed.hover_to_select = true;
		BtnSpeed.minval = 1f;
		BtnSpeed.maxval = 16f;
		BtnSpeed.default_value = 4f;
		BtnSpeed.valintv = 1f;
		BtnSpeed.fnBtnMeterLine = fnBtnMeterLineSpeed;
		BtnSpeed.addChangedFn(fnSpeedChange);
		Vector3 localPosition;
		// Places the meters 460 pixels past the left edge of the centred 920-pixel view, minus 6.
		float posx = (460f + ((float)Screen.width - view_w_px) / 2f - 6f) / IN.ppu;
		localPosition = GobSpeed.transform.localPosition;
		localPosition.x = posx;
		localPosition.y = (float)(-Screen.height / 2 + 70) / IN.ppu;
		GobSpeed.transform.localPosition = localPosition;
		localPosition = GobScaler.transform.localPosition;
		localPosition.x = posx;
		localPosition.y = (float)(-Screen.height / 2 + 45) / IN.ppu;
		GobScaler.transform.localPosition = localPosition;
		Selector = new BtnContainer<aBtn>(SCR.gameObject, 15);
		Selector.default_w = 170f;
		Selector.default_h = 19f;
		Selector.default_focus = 0;
		initSelectorButtons();
		localPosition = SCR.transform.position;
		localPosition.x = (-Screen.width / 2 + margin_px + 460f) / IN.ppu;
		localPosition.y = 0f;
		SCR.transform.position = localPosition;
		SCR.enabled = false;
		Command = new BtnContainer<aBtn>(SCR.gameObject, 4);
		Command.default_w = 40f;
		Command.default_h = 19f;
		initCommandButtons();
	}

	protected void initSelectorButtons()
	{
		AAbutton_data = new int[15, 2];
		SelBtn("STAND", CSPIC.ANM.V_NORMAL, CSPIC.ATYPE.INITS);
		SelBtn("STAND-D", CSPIC.ANM.V_NORMAL, CSPIC.ATYPE.FORCE_DMG);
		SelBtn("STAND-K", CSPIC.ANM.V_NORMAL, CSPIC.ATYPE.TO_KO);
		SelBtn("STAR :HIGH", CSPIC.ANM.V_GET_T, CSPIC.ATYPE.DEFAULT);
		SelBtn("STAR :MIDD", CSPIC.ANM.V_GET_G, CSPIC.ATYPE.DEFAULT);
		SelBtn("STAR :LOW", CSPIC.ANM.V_GET_B, CSPIC.ATYPE.DEFAULT);
		SelBtn("ITEM :CAN", CSPIC.ANM.V_GET_ITEM, CSPIC.ATYPE.ITEM_CURE);
		SelBtn("ITEM :BOOK", CSPIC.ANM.V_GET_ITEM, CSPIC.ATYPE.ITEM_SPEEDUP);
		SelBtn("ITEM :BAG", CSPIC.ANM.V_GET_ITEM, CSPIC.ATYPE.ITEM_SHIELD);
		SelBtn("DAMAGE S", CSPIC.ANM.V_DAMAGE, CSPIC.ATYPE.DEFAULT);
		SelBtn("DAMAGE L", CSPIC.ANM.V_DAMAGE, CSPIC.ATYPE.TO_KO);
		SelBtn("KO", CSPIC.ANM.V_KO, CSPIC.ATYPE.DEFAULT);
		SelBtn("CLEAR", CSPIC.ANM.CLEAR, CSPIC.ATYPE.DEFAULT);
		SelBtn("FAILED", CSPIC.ANM.FAILED, CSPIC.ATYPE.DEFAULT);
		SelBtn("FAILED-K", CSPIC.ANM.FAILED, CSPIC.ATYPE.TO_KO);
		ObjCarrierCon objCarrierCon = new ObjCarrierCon();
		Selector.setCarrierContainer(objCarrierCon);
		objCarrierCon.IntvPx(0f, -24f, 1).Delay(3f).StartShiftPx(40f, 0f, 14, string.Empty).BasePx(460f + ((float)Screen.width - view_w_px) / 2f - 6f, (float)(Screen.height / 2 - 46));
	}

	private void SelBtn(string name, CSPIC.ANM anm, CSPIC.ATYPE atype)
	{
		// The length is read before Make, so it is the new button's row; the first button starts
		// selected.
		int index = Selector.Length;
		aBtn Btn = Selector.Make(name, string.Empty);
		Btn.click_snd = "enter_small";
		AAbutton_data[index, 0] = (int)anm;
		AAbutton_data[index, 1] = (int)atype;
		if (index == 0)
		{
			Btn.Select();
		}
	}

	protected void initCommandButtons()
	{
		BtPlay = Command.Make("play", "mini");
		BtPause = Command.Make("pause", "mini");
		BtRepeat = Command.Make("repeat", "mini");
		BtClose = Command.Make("close", "mini");
		BtClose.click_snd = "cancel";
		BtClose.carr_index = -1;
		BtPlay.SetChecked(true, true);
		BtRepeat.SetChecked(CsPic.repeating);
		ObjCarrierCon objCarrierCon = new ObjCarrierCon();
		Command.setCarrierContainer(objCarrierCon);
		objCarrierCon.BoundsPx(50f, -26f, 2).Delay(0f).StartShiftPx(40f, 0f, 0).BasePx(460f + ((float)Screen.width - view_w_px) / 2f - 6f, -Screen.height / 2 + 118);
		Command.runCarrier(100);
		Vector3 position = BtClose.transform.position;
		// Puts the close button 28 pixels in from IN.wh and 15 pixels down from IN.hh.
		position.x = (IN.wh - 28f) / IN.ppu;
		position.y = (IN.hh - 15f) / IN.ppu;
		BtClose.transform.position = position;
	}

	private void OnDestroy()
	{
		if (Command != null)
		{
			// Both containers are created together in initSpineViewer, so checking Command covers
			// Selector too.
			Command.Destroy();
			Selector.Destroy();
		}
	}

	public void Update()
	{
		// Nothing runs until the shared materials are ready; the UI is then built on the first
		// such frame and button 0 is shown.
		if (!MTRX.prepared)
		{
			return;
		}
		if (GobScroll == null)
		{
			initSpineViewer();
		}
		if (first)
		{
			changeAnim(0);
		}
		Selector.runCarrier(t);
		string clicked = Selector.getClickedTitle();
		if (clicked != string.Empty)
		{
			changeAnim(Selector.getTitleIndex(clicked));
		}
		clicked = Command.getClickedTitle();
		// Close or cancel disables the component before t advances, which also stops the selector
		// carrier.
		if (clicked == "close" || IN.cancel2())
		{
			base.enabled = false;
			return;
		}
		if (clicked != string.Empty)
		{
			if (clicked == "play" || clicked == "pause")
			{
				CsPic.PlayPause();
				BtPlay.SetChecked(!CsPic.isPause());
				BtPause.SetChecked(CsPic.isPause());
			}
			if (clicked == "repeat")
			{
				CsPic.repeating = !CsPic.repeating;
				BtRepeat.SetChecked(CsPic.repeating);
			}
		}
		t++;
	}

	private bool fnScrollAccessInit(aBtnScrollableArea _B, aBtnScrollableArea.STATE state)
	{
		if (state == aBtnScrollableArea.STATE.WHEEL)
		{
			return true;
		}
		return true;
	}

	private bool fnScrollAccessChanged(aBtnScrollableArea _B, aBtnScrollableArea.STATE state)
	{
		// Wheel steps are 0.05 below scale 1 and 0.1 above it, kept within min_scale (0.125) and
		// max_scale (7); for example, scale 1 becomes 0.95 on a wheel-down and 1.1 on a wheel-up.
		if (state == aBtnScrollableArea.STATE.WHEEL && _B.changed_wheel != 0f)
		{
			if (_B.changed_wheel < 0f)
			{
				scale = (scale <= 1f) ? X.Mx(scale - 0.05f, min_scale) : X.Mx(scale - 0.1f, 1f);
			}
			else
			{
				scale = (scale < 1f) ? X.Mn(scale + 0.05f, 1f) : X.Mn(scale + 0.1f, max_scale);
			}
			BtnScaler.setValue(scaleToScalerMem(scale));
			FineBox();
		}
		return true;
	}

	private bool fnChangeCheck(aBtn B)
	{
		B.SetChecked(!B.isChecked());
		X.dl(B.isChecked() ? "checked" : "unchecked");
		return true;
	}

	private bool fnScaleChange(aBtnMeter B, float pre, float post)
	{
		scale = scalerMemToScale(post);
		FineBox();
		return true;
	}

	private bool fnSpeedChange(aBtnMeter B, float pre, float post)
	{
		// Meter value 4 gives normal speed; 1 gives 0.25 and 16 gives 4.
		time_scale = post / 4f;
		CsPic.setTimeScale(time_scale);
		return true;
	}

	/// <summary>
	/// Piecewise linear: meter values 0..8 map to scale 0..1, and above 8 every 8 units add 2, so
	/// 12 gives 2 and 32 gives 7.
	/// </summary>
	public float scalerMemToScale(float m)
	{
		if (m <= scale_memori_ratio)
		{
			return m / scale_memori_ratio;
		}
		return 1f + (m - scale_memori_ratio) / scale_memori_ratio * 2f;
	}

	/// <summary>
	/// The inverse of scalerMemToScale: scale 0.5 gives 4 and scale 2 gives 12.
	/// </summary>
	public float scaleToScalerMem(float v)
	{
		if (v <= 1f)
		{
			return v * scale_memori_ratio;
		}
		return (v - 1f) * scale_memori_ratio / 2f + scale_memori_ratio;
	}

	public float max_scale
	{
		get
		{
			return scalerMemToScale(scale_memori_max);
		}
	}

	public float min_scale
	{
		get
		{
			return scalerMemToScale(scale_memori_min);
		}
	}

	/// <summary>
	/// Tick heights: full at both ends; from 8 up, 0.8 on multiples of 8, 0.5 on multiples of 4 and
	/// none elsewhere; below 8, 0.5 on even values. So 16 gives 0.8, 20 gives 0.5 and 5 gives 0.
	/// </summary>
	private float fnBtnMeterLine(aBtnMeter B, int index, float val)
	{
		val = (float)X.IntR(val);
		if (val == scale_memori_min || val == scale_memori_max)
		{
			return 1f;
		}
		if (val >= scale_memori_ratio)
		{
			if (val % scale_memori_ratio == 0f)
			{
				return 0.8f;
			}
			return (!(val % (scale_memori_ratio / 2f) == 0f)) ? 0f : 0.5f;
		}
		return (!(val % 2f == 0f)) ? 0f : 0.5f;
	}

	private float fnBtnMeterLineSpeed(aBtnMeter B, int index, float val)
	{
		val = (float)X.IntR(val);
		if (val == 1f || val == 16f)
		{
			return 1f;
		}
		if (val % 4f == 0f)
		{
			return 0.75f;
		}
		return 0.25f;
	}

	public void changeAnim(int id)
	{
		// The button index selects the row written by SelBtn; the previous button is unchecked so
		// only one stays marked.
		CSPIC.ANM anm = (CSPIC.ANM)AAbutton_data[id, 0];
		CSPIC.ATYPE atype = (CSPIC.ATYPE)AAbutton_data[id, 1];
		if (pre_id >= 0)
		{
			Selector.Get(pre_id).SetChecked(false, true);
		}
		Selector.Get(id).SetChecked(true, true);
		pre_id = id;
		anm_id = anm;
		if (first)
		{
			// The scroll is centred and CsPic enabled only on the first call.
			SCR.setScrollLevelTo(0.5f, 0.35f);
			CsPic.enabled = true;
		}
		if (!CsPic.enabled)
		{
			CsPic.forceUpdate();
		}
		first = false;
		CsPic.changeAnimSpineData((int)anm_id, atype);
		CsPic.setTimeScale(time_scale);
		// Fixed model size that FineBox doubles and scales to size the scroll content.
		base_model_w = 500f;
		base_model_h = 700f;
		FineBox();
	}

	public void FineBox()
	{
		float modelScale = 1f;
		// The viewer's own skeletons (V_NORMAL and after) are shown at full size, the rest at 0.45.
		if (anm_id >= CSPIC.ANM.V_NORMAL)
		{
			modelScale *= 1f;
		}
		else
		{
			modelScale *= 0.45f;
		}
		CsPic.transform.localScale = new Vector3(scale * modelScale, scale * modelScale, scale * modelScale);
		// The background tile and the scroll content grow with scale; the view stays 920 pixels
		// wide and the screen height minus margins tall.
		SCR.pattern_w_px = (SCR.pattern_h_px = 80f * scale);
		SCR.WHAllPx(view_w_px, (float)Screen.height - margin_px - 2f, base_model_w * 2f * scale, base_model_h * 2f * scale);
		// Re-centres the model in the resized content area after every scale or animation change.
		SCR.AssignToInnerAt(CsPic.transform, SCR.getCenterPos());
		SCR.enabled = true;
	}
}
