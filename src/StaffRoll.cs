using UnityEngine;
using XX;
using UnityEngine.SceneManagement;

public class StaffRoll : MonoBehaviour
{
	/// <summary>
	/// LOADING waits for resources, MAIN builds and scrolls the credits, AD animates the comics and
	/// sale text, and TRANSPOSE runs the fade before loading the Title scene. LOADING is the first
	/// member, so it is the field's default.
	/// </summary>
	private enum STATE
	{
		LOADING,
		MAIN,
		AD,
		TRANSPOSE
	}

	private StaffRoll.STATE state;

	private const string me = "Example Author";

	private MultiMeshRenderer MMRD;

	private int t;

	/// <summary>
	/// Counts frames spent clamped at last_y; any value above zero starts the countdown to the
	/// final fade.
	/// </summary>
	private int endt;

	/// <summary>
	/// Layout cursor in world units: each AddImg or AddTx places its item at posy, then moves posy
	/// down by the item height plus a pixel gap divided by IN.ppu.
	/// </summary>
	private float posy;

	private MeshDrawer MdLogo;

	private MeshDrawer MdStella;

	private TextArea TxLast0;

	private TextArea TxLast1;

	private TransFader Tf;

	/// <summary>
	/// Frames before scrolling begins, which is after the 80-frame logo fade-in.
	/// </summary>
	private int delay = 120;

	private const float shift_l = -120f;

	private const float shift_r = 120f;

	/// <summary>
	/// Gap after a role heading; shift_td ends a credit block, and shift_tds separates a name from
	/// the line under it.
	/// </summary>
	private const float shift_tt = 40f;

	private const float shift_td = 180f;

	private const float shift_tds = 20f;

	private Vector3 Pos;

	private float yspd;

	/// <summary>
	/// Scroll target for the container's y, set once the last heading is laid out.
	/// </summary>
	private float last_y;

	private const string now_on_sale = "NOW ON SALE !!";

	/// <summary>
	/// Fed back into DrawScaleStringTo each frame and replaced by its return value.
	/// </summary>
	private float boundsw;

	private MeshDrawer MdAd;

	private BMListChars Chr;

	public void Start()
	{
		this.MMRD = this.gameObject.AddComponent<MultiMeshRenderer>();
		// Only starts loading; Update still waits for both MTRX.prepared and MTR.preparedT before
		// building the credits.
		if (!MTR.preparedT)
		{
			MTR.initT();
		}
		// With the default state this only clears and draws the black background.
		this.changeState(this.state);
		BGM.load("sn_ending");
	}

	private void initMain()
	{
		this.Chr = MTRX.getChrs("ChrM");
		this.state = StaffRoll.STATE.MAIN;
		this.MdLogo = this.MMRD.Make(BLEND.NORMAL, MTR.AImgTitLogo[0]);
		this.MdLogo.DrawScaleGraph(0f, 40f, 4f, 4f, MTR.AImgTitLogo[0]);
		this.MdLogo.Col = C32.d2c(4284900966u);
		this.MdLogo.DrawScaleGraph(0f, 40f, 4f, 4f, MTR.AImgTitLogo[1]);
		this.MdLogo.updateForMeshRenderer(false);
		this.posy -= 80f / IN.ppu;
		this.MdStella = this.AddImg(MTRX.ImgStellaLogoL, 230f, 1f);
		this.AddTx("「ステラのまほう」 ロゴ制作", StaffRoll.shift_l, StaffRoll.shift_tt);
		this.AddTx("Example Designer", StaffRoll.shift_r, StaffRoll.shift_td);
		this.AddTxMe("イラスト／ゲームデザイン／\nドット絵／プログラミング他", 0f);
		this.AddTx("音楽", StaffRoll.shift_l, StaffRoll.shift_tt);
		this.AddTx("Example Composer", StaffRoll.shift_r, StaffRoll.shift_td);
		this.AddTx("SE素材", StaffRoll.shift_l, StaffRoll.shift_tt);
		this.AddTx("魔王魂", StaffRoll.shift_r, StaffRoll.shift_tt);
		this.AddTx("ザ・マッチメイカァズ", StaffRoll.shift_r, StaffRoll.shift_td);
		this.AddTx("Unity アセット", StaffRoll.shift_l, StaffRoll.shift_tt);
		this.AddTx("DDDMusic / example-dev", StaffRoll.shift_r, StaffRoll.shift_tds);
		this.AddTx("https://code.example/example-dev/DDDMusic", StaffRoll.shift_r, StaffRoll.shift_tt);
		this.AddTx("PerfectPixelCamera / GG EZ ", StaffRoll.shift_r, StaffRoll.shift_tds);
		this.AddTx("http://ggez.org/posts/perfect-pixel-camera/", StaffRoll.shift_r, StaffRoll.shift_tt);
		this.AddTx("Spine-Unity runtime / Esoteric Software", StaffRoll.shift_r, StaffRoll.shift_tds);
		this.AddTx("http://ja.esotericsoftware.com/", StaffRoll.shift_r, StaffRoll.shift_tt);
		this.AddTx("PixelLiner / Example Author", StaffRoll.shift_r, StaffRoll.shift_tds);
		this.AddTx("http://pixelliner.example/", StaffRoll.shift_r, StaffRoll.shift_td);
		this.AddTx("使用日本語フォント", StaffRoll.shift_l, StaffRoll.shift_tt);
		this.AddTx("ロゴたいぷゴシック / フォントな", StaffRoll.shift_r, StaffRoll.shift_tds);
		this.AddTx("http://www.fontna.com/", StaffRoll.shift_r, 300f);
		this.AddImg(MTRX.ImgMadeByUnity, 260f, 1f);
		this.TxLast0 = this.AddTx("制作", 0f, StaffRoll.shift_tt);
		// After "制作" is added, posy is the top of the final line; scrolling up by this amount
		// stops with a point 35px above that line at y = 0.
		this.last_y = -(this.posy - 35f / IN.ppu);
		this.TxLast1 = this.AddTx("Example Author / Example Publisher", 0f, 0f);
		// Hides both logos so Update can fade them in.
		this.setAlpha(0f);
		this.Pos = base.transform.localPosition;
		// 1.5px per frame, or 6px while confirm, up or down is held.
		this.yspd = 1.5f / IN.ppu;
		BGM.replace(180, 1, true);
	}

	private void changeState(StaffRoll.STATE st)
	{
		// Clear drops every mesh from the previous state before a full-screen black rect is
		// rebuilt.
		this.MMRD.Clear(0);
		this.state = st;
		this.t = (this.endt = 0);
		IN.Pos(this, 0f, 0f, 0f);
		MeshDrawer MdBack = this.MMRD.Make(MTRX.ColBlack, BLEND.NORMAL, null);
		MdBack.Rect(0f, 0f, IN.w, IN.h, false);
		MdBack.updateForMeshRenderer(false);
		// Detaching the background keeps it fixed while the credits transform scrolls.
		this.MMRD.GetGob(MdBack).transform.SetParent(null);
		if (this.state == StaffRoll.STATE.AD)
		{
			// In AD the logo fields are reused: MdLogo draws the sale text with the character
			// texture, and MdStella is the black layer the fader draws into.
			this.MdAd = this.MMRD.Make(BLEND.NORMAL, MTRX.AImgAdComics[0]);
			this.MdLogo = this.MMRD.Make(BLEND.NORMALBORDER8, this.Chr.texture);
			this.MdStella = this.MMRD.Make(MTRX.ColBlack, BLEND.NORMAL, null);
		}
	}

	private MeshDrawer AddImg(Sprite Img, float plus_y_px = 0f, float scale = 1f)
	{
		MeshDrawer Md = this.MMRD.Make(BLEND.NORMAL, Img);
		Md.DrawScaleGraph2(0f, this.posy * IN.ppu, 0.5f, 1f, scale, scale, Img);
		// Example: a 100px-tall image at scale 1 with plus_y_px 230 lowers posy by 330px / IN.ppu.
		this.posy -= (Img.rect.height * scale + plus_y_px) / IN.ppu;
		Md.updateForMeshRenderer(false);
		return Md;
	}

	private TextArea AddTx(string tx, float sx, float plus_y_px = 0f)
	{
		TextArea Tx = new TextArea(base.gameObject, null);
		Tx.transform.localPosition = new Vector3(sx / IN.ppu, this.posy, -0.5f);
		Tx.Size(18f).LineSpacing(1.4f).AlignY(ALIGNY.TOP).Txt(tx);
		int lines = TX.countLine(tx);
		// 18px per line plus 7.2px (0.4 × 18 from the 1.4 line spacing) between lines; two lines
		// give 36 + 7.2 = 43.2px.
		float h = (float)(18 * lines) + 7.2f * (float)(lines - 1);
		this.posy -= (h + plus_y_px) / IN.ppu;
		return Tx;
	}

	private void AddTxMe(string tx, float plus_y_px = 0f)
	{
		this.AddTx(tx, StaffRoll.shift_l, StaffRoll.shift_tt);
		this.AddTx(StaffRoll.me, StaffRoll.shift_r, StaffRoll.shift_td + plus_y_px);
	}

	private void setAlpha(float tz)
	{
		// Only the two logo meshes fade; the credit text is always opaque.
		this.MdLogo.setPointsAlpha(tz);
		this.MdStella.setPointsAlpha(tz);
	}

	private void setAlphaLast(float tz)
	{
		this.TxLast0.Alpha(tz);
		this.TxLast1.Alpha(tz);
	}

	private void Update()
	{
		if (this.state == StaffRoll.STATE.LOADING)
		{
			if (MTRX.prepared && MTR.preparedT)
			{
				this.initMain();
			}
		}
		else if (this.state == StaffRoll.STATE.MAIN)
		{
			this.t++;
			if (this.t <= 95)
			{
				// Runs only for the first 95 frames; the 80 sets the length of the ramp.
				this.setAlpha(X.ZLINE((float)this.t, 80f));
			}
			if (this.t >= this.delay)
			{
				float y = this.Pos.y + this.yspd * ((!(IN.kettei3On() || IN.isTopOn() || IN.isBottomOn())) ? 1 : 4);
				// Clamps at last_y, and each frame spent there advances endt.
				if (y >= this.last_y)
				{
					this.Pos.y = this.last_y;
					this.endt++;
				}
				else
				{
					this.Pos.y = y;
				}
				base.transform.localPosition = this.Pos;
			}
			if (this.endt > 0)
			{
				// After 140 frames at the bottom the last two lines fade over 90 frames; at fadet
				// 120 (endt 260) the state switches to AD.
				int fadet = this.endt - 140;
				if (fadet >= 0)
				{
					this.setAlphaLast(1f - X.ZLINE((float)fadet, 90f));
					if (fadet >= 120)
					{
						this.changeState(StaffRoll.STATE.AD);
						SND.play("cancel");
					}
				}
			}
		}
		else if (this.state == StaffRoll.STATE.AD || this.state == StaffRoll.STATE.TRANSPOSE)
		{
			if (X.D)
			{
				this.redrawAdComics();
			}
			this.t++;
			// Confirm is read only in AD; once the state is TRANSPOSE the fade just plays out.
			if (this.state == StaffRoll.STATE.AD && IN.kettei3())
			{
				SND.play("talk_progress");
				BGM.fadeout(string.Empty, 180, 0f, true);
				this.state = StaffRoll.STATE.TRANSPOSE;
				// Only the first confirm press starts the fader; later ones leave it running.
				this.Tf = new TransFader(TFKEY.SD, 80, IN.w, IN.h, 1f);
				this.Tf.resetAnim(TFANIM.T2B, false, 0f, 0);
			}
			// When redrawDAF returns false, the fade has ended and the Title scene loads.
			if (this.state == StaffRoll.STATE.TRANSPOSE && !this.Tf.redrawDAF(this.MdStella, X.D, X.AF))
			{
				SceneManager.LoadScene("Title");
			}
		}
	}

	private void redrawAdComics()
	{
		Sprite[] AImg = MTRX.AImgAdComics;
		int len = AImg.Length;
		// Every comic rises to the first image's height plus 38px.
		float riseh = AImg[0].rect.height + 38f;
		float basey = -0.24f * IN.h;
		float spreadw = 580f;
		int riset = 34;
		for (int i = 0; i < len; i++)
		{
			// Each comic starts 18 frames after the previous one.
			int ct = this.t - i * 18;
			if (ct > 0)
			{
				float tz;
				if (ct < riset)
				{
					// Eases from 0 to 1 over 34 frames, blending a fast curve (60%) with a slow
					// one (40%).
					tz = X.ZSIN((float)ct, (float)riset * 0.3f) * 0.6f + X.ZSIN((float)ct, (float)riset) * 0.4f;
				}
				else
				{
					tz = 1f;
				}
				// Once risen, each comic bobs by up to 4px, rounded, on an 80-frame cycle.
				float h = riseh * tz + ((tz >= 1f) ? X.IntR(X.SINI(ct - riset, 80f) * 4f) : 0f);
				Sprite sprite = AImg[i];
				// The visible height is capped at the sprite height, and the UV rect is cut to
				// that many pixels from the far end of the sprite's rect.
				float vish = (float)((int)X.Mn<float>(h, sprite.rect.height));
				this.MdAd.initForImg(sprite);
				float uvh = vish / this.MdAd.texture_height;
				this.MdAd.Col = MTRX.ColWhite;
				this.MdAd.uvRect(this.MdAd.uv_left, this.MdAd.uv_top + this.MdAd.uv_height - uvh, this.MdAd.uv_width, uvh, false);
				// Comics are spread evenly across 580 pixels centred on zero; this divides by len
				// - 1, so it needs at least two images.
				float x = spreadw * (-0.5f + (float)i / ((float)len - 1f));
				this.MdAd.DrawScaleGraph2(x, basey + h, 0.5f, 1f, 1f, 1f, null);
				float shr = 0.22f;
				// The shadow is a quad below basey: its depths are 0.22 of (h - vish) and of h.
				// Its half-widths grow by up to 44px beyond half the sprite width, and its colours
				// blend further toward the constant as the depth grows.
				float sh0 = (h - vish) * shr;
				float sh1 = h * shr;
				float sw0 = sh0 / (riseh * shr) * 44f + sprite.rect.width / 2f;
				float sw1 = sh1 / (riseh * shr) * 44f + sprite.rect.width / 2f;
				C32 c = MTRX.cola.White().setA1(0.7f);
				C32 c2 = this.MdAd.ColGrd.Set(0xFFFFFF).setA1(0.7f);
				c2.blend(4278190080u, 0.2f + 0.8f * X.ZSIN(sh0, riseh * shr));
				c.blend(4278190080u, 0.2f + 0.8f * X.ZSIN(sh1, riseh * shr));
				// Triangles (0,2,1) and (0,3,2) join the four PosD vertices into the quad.
				this.MdAd.Tri(0).Tri(2).Tri(1).Tri(0).Tri(3).Tri(2);
				this.MdAd.PosD(x - sw0, basey - sh0, c2).PosD(x - sw1, basey - sh1, c).PosD(x + sw1, basey - sh1, c).PosD(x + sw0, basey - sh0, c2);
			}
		}
		this.MdAd.updateForMeshRenderer(false);
		// The text starts 130px lower and eases up to y = -230 over 55 frames.
		this.boundsw = this.Chr.DrawScaleStringTo(this.MdLogo, StaffRoll.now_on_sale, 0f, -230f - 130f * (1f - X.ZSIN((float)this.t, 55f)), 3f, 3f, ALIGN.CENTER, ALIGNY.BOTTOM, false, this.boundsw, 0f, new fnDrawOneCharacterMd(this.fnDrawStella_no_mahou_wo_katte));
		this.MdLogo.updateForMeshRenderer(false);
	}

	private MeshDrawer fnDrawStella_no_mahou_wo_katte(MeshDrawer _Md, BMListChars Chr, char the_char, int index, int line_index, int line_cnt)
	{
		// Each character wobbles by up to 2px, rounded, on a 74-frame cycle, offset by 5 frames
		// per character and scaled by the current y scale.
		Chr.cury += (float)X.IntR(X.SINI((float)(this.t + index * 5), 74f) * 2f) * Chr.curscaley;
		return _Md;
	}
}
