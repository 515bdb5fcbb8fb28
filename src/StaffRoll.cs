using UnityEngine;
using XX;
using UnityEngine.SceneManagement;

public class StaffRoll : MonoBehaviour
{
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

	private int endt;

	private float posy;

	private MeshDrawer MdLogo;

	private MeshDrawer MdStella;

	private TextArea TxLast0;

	private TextArea TxLast1;

	private TransFader Tf;

	private int delay = 120;

	private const float shift_l = -120f;

	private const float shift_r = 120f;

	private const float shift_tt = 40f;

	private const float shift_td = 180f;

	private const float shift_tds = 20f;

	private Vector3 Pos;

	private float yspd;

	private float last_y;

	private const string now_on_sale = "NOW ON SALE !!";

	private float boundsw;

	private MeshDrawer MdAd;

	private BMListChars Chr;

	public void Start()
	{
		this.MMRD = this.gameObject.AddComponent<MultiMeshRenderer>();
		if (!MTR.preparedT)
		{
			MTR.initT();
		}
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
		this.AddTx("「ステラのまほう」 ロゴ制作", -120f, 40f);
		this.AddTx("Example Designer", 120f, 180f);
		this.AddTxMe("イラスト／ゲームデザイン／\nドット絵／プログラミング他", 0f);
		this.AddTx("音楽", -120f, 40f);
		this.AddTx("Example Composer", 120f, 180f);
		this.AddTx("SE素材", -120f, 40f);
		this.AddTx("魔王魂", 120f, 40f);
		this.AddTx("ザ・マッチメイカァズ", 120f, 180f);
		this.AddTx("Unity アセット", -120f, 40f);
		this.AddTx("DDDMusic / example-dev", 120f, 20f);
		this.AddTx("https://code.example/example-dev/DDDMusic", 120f, 40f);
		this.AddTx("PerfectPixelCamera / GG EZ ", 120f, 20f);
		this.AddTx("http://ggez.org/posts/perfect-pixel-camera/", 120f, 40f);
		this.AddTx("Spine-Unity runtime / Esoteric Software", 120f, 20f);
		this.AddTx("http://ja.esotericsoftware.com/", 120f, 40f);
		this.AddTx("PixelLiner / Example Author", 120f, 20f);
		this.AddTx("http://pixelliner.example/", 120f, 180f);
		this.AddTx("使用日本語フォント", -120f, 40f);
		this.AddTx("ロゴたいぷゴシック / フォントな", 120f, 20f);
		this.AddTx("http://www.fontna.com/", 120f, 300f);
		this.AddImg(MTRX.ImgMadeByUnity, 260f, 1f);
		this.TxLast0 = this.AddTx("制作", 0f, 40f);
		// last_y is captured before the final line is added, so the scroll stops with the "制作"
		// line 35 pixels above the origin.
		this.last_y = -(this.posy - 35f / IN.ppu);
		this.TxLast1 = this.AddTx("Example Author / Example Publisher", 0f, 0f);
		this.setAlpha(0f);
		this.Pos = base.transform.localPosition;
		this.yspd = 1.5f / IN.ppu;
		BGM.replace(180, 1, true);
	}

	private void changeState(StaffRoll.STATE st)
	{
		// Clearing the renderer discards all meshes from the previous state, so AD rebuilds its
		// drawers here.
		this.MMRD.Clear(0);
		this.state = st;
		this.t = (this.endt = 0);
		IN.Pos(this, 0f, 0f, 0f);
		MeshDrawer meshDrawer = this.MMRD.Make(MTRX.ColBlack, BLEND.NORMAL, null);
		meshDrawer.Rect(0f, 0f, IN.w, IN.h, false);
		meshDrawer.updateForMeshRenderer(false);
		// The black backdrop is detached from this transform so it stays fixed while the credits
		// root scrolls.
		this.MMRD.GetGob(meshDrawer).transform.SetParent(null);
		if (this.state == StaffRoll.STATE.AD)
		{
			this.MdAd = this.MMRD.Make(BLEND.NORMAL, MTRX.AImgAdComics[0]);
			this.MdLogo = this.MMRD.Make(BLEND.NORMALBORDER8, this.Chr.texture);
			// In AD, MdStella is reused as the black mesh the transition fader draws into.
			this.MdStella = this.MMRD.Make(MTRX.ColBlack, BLEND.NORMAL, null);
		}
	}

	private MeshDrawer AddImg(Sprite Img, float plus_y_px = 0f, float scale = 1f)
	{
		MeshDrawer meshDrawer = this.MMRD.Make(BLEND.NORMAL, Img);
		meshDrawer.DrawScaleGraph2(0f, this.posy * IN.ppu, 0.5f, 1f, scale, scale, Img);
		// posy is the running cursor in world units and moves down by the image height plus the
		// requested gap.
		this.posy -= (Img.rect.height * scale + plus_y_px) / IN.ppu;
		meshDrawer.updateForMeshRenderer(false);
		return meshDrawer;
	}

	private TextArea AddTx(string tx, float sx, float plus_y_px = 0f)
	{
		TextArea textArea = new TextArea(base.gameObject, null);
		textArea.transform.localPosition = new Vector3(sx / IN.ppu, this.posy, -0.5f);
		textArea.Size(18f).LineSpacing(1.4f).AlignY(ALIGNY.TOP).Txt(tx);
		int num = TX.countLine(tx);
		// Height of a text block is 18 pixels per line plus a 7.2 pixel gap between lines, since
		// 18 × 1.4 line spacing leaves 7.2 extra; three lines give 54 + 14.4 = 68.4 pixels.
		float num2 = (float)(18 * num) + 7.2f * (float)(num - 1);
		this.posy -= (num2 + plus_y_px) / IN.ppu;
		return textArea;
	}

	private void AddTxMe(string tx, float plus_y_px = 0f)
	{
		this.AddTx(tx, -120f, 40f);
		this.AddTx("Example Author", 120f, 180f + plus_y_px);
	}

	private void setAlpha(float tz)
	{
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
				this.setAlpha(X.ZLINE((float)this.t, 80f));
			}
			if (this.t >= this.delay)
			{
				// Holding confirm, up or down scrolls at four times the base speed of 1.5 pixels
				// per frame.
				float num = this.Pos.y + this.yspd * ((!(IN.kettei3On() || IN.isTopOn() || IN.isBottomOn())) ? 1 : 4);
				// Scrolling stops once the root reaches last_y; endt then counts frames spent at
				// rest.
				if (num >= this.last_y)
				{
					this.Pos.y = this.last_y;
					this.endt++;
				}
				else
				{
					this.Pos.y = num;
				}
				base.transform.localPosition = this.Pos;
			}
			if (this.endt > 0)
			{
				// The closing lines begin fading 140 frames after scrolling stops, fade over 90
				// frames, and the ad scene starts 120 frames after fading begins.
				int num2 = this.endt - 140;
				if (num2 >= 0)
				{
					this.setAlphaLast(1f - X.ZLINE((float)num2, 90f));
					if (num2 >= 120)
					{
						this.changeState(StaffRoll.STATE.AD);
						SND.play("cancel");
					}
				}
			}
		}
		else if (this.state == StaffRoll.STATE.AD || this.state == StaffRoll.STATE.TRANSPOSE)
		{
			// Redrawing happens only on frames where X.D is nonzero.
			if (X.D)
			{
				this.redrawAdComics();
			}
			this.t++;
			if (this.state == StaffRoll.STATE.AD && IN.kettei3())
			{
				SND.play("talk_progress");
				BGM.fadeout(string.Empty, 180, 0f, true);
				this.state = StaffRoll.STATE.TRANSPOSE;
				// Only the first confirm press starts the fader; later ones leave it running.
				this.Tf = new TransFader(TFKEY.SD, 80, IN.w, IN.h, 1f);
				this.Tf.resetAnim(TFANIM.T2B, false, 0f, 0);
			}
			// The title scene loads once the fader reports its animation finished.
			if (this.state == StaffRoll.STATE.TRANSPOSE && !this.Tf.redrawDAF(this.MdStella, X.D, X.AF))
			{
				SceneManager.LoadScene("Title");
			}
		}
	}

	private void redrawAdComics()
	{
		Sprite[] aImgAdComics = MTRX.AImgAdComics;
		int num = aImgAdComics.Length;
		float num2 = aImgAdComics[0].rect.height + 38f;
		float num3 = -0.24f * IN.h;
		float num4 = 580f;
		int num5 = 34;
		for (int i = 0; i < num; i++)
		{
			// Each comic starts rising 18 frames after the previous one.
			int num6 = this.t - i * 18;
			if (num6 > 0)
			{
				float num7;
				if (num6 < num5)
				{
					// The rise blends a fast ease, 30% of the 34 frame duration, weighted 0.6,
					// with a full-length ease weighted 0.4, so it reaches 1 at frame 34.
					num7 = X.ZSIN((float)num6, (float)num5 * 0.3f) * 0.6f + X.ZSIN((float)num6, (float)num5) * 0.4f;
				}
				else
				{
					num7 = 1f;
				}
				// After the rise completes, the comic bobs by up to 4 pixels on an 80 frame cycle.
				float num8 = num2 * num7 + ((num7 >= 1f) ? X.IntR(X.SINI(num6 - num5, 80f) * 4f) : 0f);
				Sprite sprite = aImgAdComics[i];
				// Visible height is clamped to the sprite height, and the UV rect is cut to match,
				// so only the revealed top part is drawn.
				float num9 = (float)((int)X.Mn<float>(num8, sprite.rect.height));
				this.MdAd.initForImg(sprite);
				float num10 = num9 / this.MdAd.texture_height;
				this.MdAd.Col = MTRX.ColWhite;
				this.MdAd.uvRect(this.MdAd.uv_left, this.MdAd.uv_top + this.MdAd.uv_height - num10, this.MdAd.uv_width, num10, false);
				// Comics are spread evenly across 580 pixels centred on zero; this divides by num
				// - 1, so it needs at least two images.
				float num11 = num4 * (-0.5f + (float)i / ((float)num - 1f));
				this.MdAd.DrawScaleGraph2(num11, num3 + num8, 0.5f, 1f, 1f, 1f, null);
				float num12 = 0.22f;
				// The shadow quad is a trapezoid whose widths and darkness grow with the drawn
				// height, scaled by 0.22.
				float num13 = (num8 - num9) * num12;
				float num14 = num8 * num12;
				float num15 = num13 / (num2 * num12) * 44f + sprite.rect.width / 2f;
				float num16 = num14 / (num2 * num12) * 44f + sprite.rect.width / 2f;
				C32 c = MTRX.cola.White().setA1(0.7f);
				C32 c2 = this.MdAd.ColGrd.Set(16777215).setA1(0.7f);
				c2.blend(4278190080u, 0.2f + 0.8f * X.ZSIN(num13, num2 * num12));
				c.blend(4278190080u, 0.2f + 0.8f * X.ZSIN(num14, num2 * num12));
				this.MdAd.Tri(0).Tri(2).Tri(1).Tri(0).Tri(3).Tri(2);
				this.MdAd.PosD(num11 - num15, num3 - num13, c2).PosD(num11 - num16, num3 - num14, c).PosD(num11 + num16, num3 - num14, c).PosD(num11 + num15, num3 - num13, c2);
			}
		}
		this.MdAd.updateForMeshRenderer(false);
		// The slogan slides up from 130 pixels below its rest position over 55 frames.
		this.boundsw = this.Chr.DrawScaleStringTo(this.MdLogo, "NOW ON SALE !!", 0f, -230f - 130f * (1f - X.ZSIN((float)this.t, 55f)), 3f, 3f, ALIGN.CENTER, ALIGNY.BOTTOM, false, this.boundsw, 0f, new fnDrawOneCharacterMd(this.fnDrawStella_no_mahou_wo_katte));
		this.MdLogo.updateForMeshRenderer(false);
	}

	private MeshDrawer fnDrawStella_no_mahou_wo_katte(MeshDrawer _Md, BMListChars Chr, char the_char, int index, int line_index, int line_cnt)
	{
		// Each character bobs by up to 2 scaled pixels, offset 5 frames per index to form a wave.
		Chr.cury += (float)X.IntR(X.SINI((float)(this.t + index * 5), 74f) * 2f) * Chr.curscaley;
		return _Md;
	}
}
