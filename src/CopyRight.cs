/*
 * Builds and animates a credit screen. Awake stacks several MeshDrawer layers on one
 * MultiMeshRenderer and sets up two offscreen render targets: stars drawn into MdTamaEyeBuf reach
 * the screen through MdTamaEye's texture, and particles from EFTopStars reach it through
 * MdTopStars. Each runDraw call advances the counter t. It scrolls this object, redraws the
 * changing layers, reveals the text character by character and, during the last 130 ticks, raises
 * the shader _Level values. It returns false once t has reached maxt. OnDestroy releases the
 * separate EFTopStars object and both render cameras.
 */
using System;
using UnityEngine;
using XX;

public class CopyRight : MonoBehaviour
{
	public void Awake()
	{
		Camera MainCam = GameObject.Find("Main Camera").GetComponent<Camera>();
		this.MtrStars = new Material(Shader.Find("Renvatia/TitleTamakiGlowStar"));
		this.MtrTopStars = new Material(Shader.Find("Renvatia/ShaderGDTAddGlow"));
		this.ChrM = MTRX.getChrs("ChrM");
		this.AMdTama = new MeshDrawer[3];
		this.MMRD = base.gameObject.AddComponent<MultiMeshRenderer>();
		// The three base layers start at their _l0 levels. runDraw interpolates them upward from t
		// 420.
		this.AMdTama[0] = this.MMRD.Make(XX.BLEND.GDT_NORMALGLOW, MTR.ImgCrTamakiBase).setMtrFloat("_Level", CopyRight.glow_t0_l0);
		this.MdTamaEye = this.MMRD.Make(this.MtrStars);
		this.AMdTama[1] = this.MMRD.Make(XX.BLEND.GDT_NORMALBLUR, MTR.ImgCrTamakiOver).setMtrFloat("_Level", CopyRight.blur_t1_l0);
		this.AMdTama[2] = this.MMRD.Make(XX.BLEND.GDT_ADDGLOW, MTR.AImgCrTamakiAdd[0]).setMtrFloat("_Level", CopyRight.glow_t2_l0);
		this.MdTamaEyeBuf = this.MMRD.Make(MTRX.ColWhite, XX.BLEND.NORMAL, null);
		// MdTamaEyeBuf is rendered by its own camera into a 300 by 300 buffer cleared to black.
		// RBStar then becomes MdTamaEye's _MainTex, so anything drawn in DrawStars is seen only
		// through MdTamaEye.
		this.CameraRB = this.MMRD.initForRenderBuffer(this.MdTamaEyeBuf, 300, 300, 12, MTRX.ColBlack, MainCam);
		this.RBStar = this.CameraRB.targetTexture;
		this.MdTamaEye.initForImgAndTexture("_MainTex", this.RBStar);
		this.MdTopStars = this.MMRD.Make(this.MtrTopStars);
		// MdTopStars and MdString are moved to this object's parent, so runDraw's changes to this
		// object's localPosition scroll the other layers but not these two.
		this.MMRD.GetGob(this.MdTopStars).transform.SetParent(base.transform.parent);
		this.MdString = this.MMRD.Make(XX.BLEND.NORMALBORDER8, this.ChrM.texture).setMtrColor("_Color", MTRX.ColWhite);
		GameObject gob = this.MMRD.GetGob(this.MdString);
		gob.transform.SetParent(base.transform.parent);
		// The same layer number is passed to the EFTopStars render camera below.
		gob.layer = 13;
		this.MdString.Col = MTRX.ColTrnsp;
		this.EFTopStars = new GameObject("-EFTopStars").AddComponent<Effect>();
		this.EFTopStars.MaxCount = 8;
		// The particle buffer is half of IN.w by half of IN.h. Point filtering keeps its pixels
		// hard when MdTopStars draws it at scale 2 in initTopStarsRect.
		this.CameraRBT = this.EFTopStars.initForRenderBufferAndCamera((int)(IN.w / 2f), (int)(IN.h / 2f), gob.layer, MTRX.ColBlack, MainCam);
		this.RBTStar = this.CameraRBT.targetTexture;
		this.RBTStar.filterMode = FilterMode.Point;
		this.MdTopStars.initForImgAndTexture("_MainTex", this.RBTStar).setMtrFloat("_Level", CopyRight.glow_rbt_l0);
		this.initTopStarsRect();
		this.EFOverLay = base.GetComponent<Effect>();
		this.EFOverLay.MaxCount = 4;
		this.EFOverLay.setLayer(0).initEffect(MainCam);
		// The overlay effect is queued once, with maxt as its duration.
		this.EFOverLay.setE("copyright_brighter", 0f, 0f, 0f, CopyRight.maxt, 0);
		this.ef_x = 0f;
		// The eye quads are drawn once here. After that, only the buffer texture they sample
		// changes.
		this.DrawEyeStarsTexture();
	}
	public bool runDraw()
	{
		// Layers 0 and 1 are static, so they are drawn only on the first tick.
		if (this.t == 0)
		{
			this.DrawTama(0);
			this.DrawTama(1);
		}
		// ef_x drops by 0.4 per call, so after 550 calls it is -220.
		this.ef_x += CopyRight.xspd;
		// Layer 2 picks its sprite from AImgCrTamakiAdd using t, so it is redrawn every 8 ticks.
		if (this.t % 8 == 0)
		{
			this.DrawTama(2);
		}
		if (X.D)
		{
			base.transform.localPosition = new Vector3(this.ef_x / IN.ppu, 0f, 0f);
			// The flag is cleared before drawing, and the callback sets it again while any
			// character is still growing. Once every character is at full height, the text is no
			// longer redrawn.
			if (this.string_draw)
			{
				this.string_draw = false;
				// The first pass uses a null drawer and only keeps the return value. Half of that
				// value is used as a leftward offset so the text sits around x 0.
				if (this.string_posx == 0)
				{
					this.string_posx = (int)this.ChrM.DrawStringTo(null, CopyRight.str_copyright, 0f, 0f, ALIGN.LEFT, ALIGNY.TOP, false, 0f, 0f, null);
				}
				this.ChrM.DrawStringTo(this.MdString, CopyRight.str_copyright, (float)(-this.string_posx / 2), 0f, ALIGN.LEFT, ALIGNY.BOTTOM, false, 0f, 0f, new fnDrawOneCharacterMd(this.fnDrawCopyrightString));
				this.MdString.updateForMeshRenderer(false);
			}
			this.DrawStars();
			// 420 plus the 130 passed to ZSINV equals maxt. The four levels move from their _l0
			// values toward 0.4, 1, 2.2 and 0.7 over the final ticks.
			int glowt = this.t - 420;
			if (glowt >= 0)
			{
				float tz = X.ZSINV((float)glowt, 130f);
				this.AMdTama[0].setMtrFloat("_Level", X.NAIBUN_I(CopyRight.glow_t0_l0, 0.4f, tz));
				this.AMdTama[1].setMtrFloat("_Level", X.NAIBUN_I(CopyRight.blur_t1_l0, 1f, tz));
				this.AMdTama[2].setMtrFloat("_Level", X.NAIBUN_I(CopyRight.glow_t2_l0, 2.2f, tz));
				this.MdTopStars.setMtrFloat("_Level", X.NAIBUN_I(CopyRight.glow_rbt_l0, 0.7f, tz));
			}
		}
		bool fulldraw = this.t % X.AF == 0;
		this.EFOverLay.runDrawOrRedrawMesh(fulldraw, X.AF);
		this.EFTopStars.runDrawOrRedrawMesh(fulldraw, X.AF);
		// The post-increment compares the old t, so calls return true for t 0 through 549 and
		// false on the call where t is 550.
		return this.t++ < CopyRight.maxt;
	}
	private void DrawTama(int id)
	{
		Sprite sprite = null;
		// Id 0 is offset by 174 and 111 with no sprite. Id 1 uses the base position with no
		// sprite. Id 2 is offset by 318 and 185 and uses a sprite from AImgCrTamakiAdd.
		float x = -IN.wh;
		float y = IN.hh;
		if (id != 0)
		{
			if (id != 1)
			{
				sprite = MTR.AImgCrTamakiAdd[X.ANM(this.t, 2, 8f)];
				x += 318f;
				y -= 185f;
			}
		}
		else
		{
			x += 174f;
			y -= 111f;
		}
		MeshDrawer Md = this.AMdTama[id];
		// y is lowered by the image height, taken from the sprite rect when there is a sprite and
		// otherwise from the drawer's texture.
		y -= ((sprite != null) ? sprite.rect.height : Md.texture_height);
		Md.DrawGraph(x, y, sprite);
		Md.updateForMeshRenderer(false);
	}
	private void initTopStarsRect()
	{
		this.MdTopStars.DrawScaleGraph(0f, 0f, 2f, 2f, null);
		this.MdTopStars.updateForMeshRenderer(false);
		this.EFTopStars.PtcN("cr_stars_fill", IN.wh / 2f / IN.ppu, 0f, 0f, 0, 50);
		this.EFTopStars.PtcN("cr_stars_fill_s", IN.wh / 2f / IN.ppu, 0f, 0f, 0, 50);
		this.EFTopStars.PtcN("cr_stars_stroke", IN.wh / 2f / IN.ppu, 0f, 0f, 0, 20);
		this.EFTopStars.PtcN("cr_stars_fill2", IN.wh / 2f / IN.ppu, 0f, 0f, 0, 410);
		this.EFTopStars.PtcN("cr_stars_stroke2", IN.wh / 2f / IN.ppu, 0f, 0f, 0, 440);
	}
	private MeshDrawer fnDrawCopyrightString(MeshDrawer _Md, BMListChars Chr, char the_char, int index, int line_index, int line_cnt)
	{
		Sprite ch = this.ChrM.getChar(the_char);
		// Each character starts 1.5 ticks after the previous one, so index 10 appears once t
		// passes 15. The 13 in ZLINE is its growth span.
		float ct = (float)this.t - (float)index * 1.5f;
		if (ct <= 0f)
		{
			this.string_draw = true;
			return null;
		}
		float tz = X.ZLINE(ct, 13f);
		if (tz < 1f)
		{
			this.string_draw = true;
		}
		float width = ch.rect.width;
		float h = (float)X.IntR(X.Mn<float>(Chr.ch * tz, ch.rect.height));
		// The source region is the top h rows of the glyph rect, drawn from the character's
		// bottom-left position.
		_Md.initForImg(Chr.texture, ch.rect.x, ch.rect.y + ch.rect.height - h, width, h);
		_Md.RectBL(Chr.curx, Chr.cury, width, h, false);
		return null;
	}
	private void DrawStars()
	{
		// Five stars run on 140-tick cycles, each starting 41 ticks after the previous one.
		int count = 5;
		int cycle = 140;
		// The buffer's gradient colour is blended by 0.3 plus two 0.15-weighted cosine terms of t.
		this.MdTamaEyeBuf.ColGrd.Set(0xF8F8B9).blend(0xC5C57EU, 0.3f + 0.15f * X.COSI(this.t, 4.54f) + 0.15f * X.COSI(this.t, 9.21f));
		C32 cola = MTRX.cola;
		for (int i = 0; i < count; i++)
		{
			float st = (float)(this.t - 41 * i);
			if (st >= 0f)
			{
				// The seed combines the star index with its cycle number, so a star's size, angle
				// and path stay fixed within one cycle and change on the next. For example, star 2
				// at t 300 has st 218, which is cycle 1 and st 78 after the modulo.
				uint seed = X.GETRAN2(i * 7 + (int)(st / (float)cycle), 2 + i);
				st %= (float)cycle;
				float tz = X.ZLINE(st, (float)cycle);
				float ofs = (-0.5f + X.RAN(seed, 1646)) * 90f;
				float r = 4f + 18f * X.RAN(seed, 1748);
				// Alpha holds until st 88 and then goes through ZLINE over the remaining 52 ticks
				// of the cycle.
				float alpha = (0.2f + 0.3f * X.RAN(seed, 829)) * (1f - X.ZLINE(st - 88f, (float)(cycle - 88)));
				float agR0 = X.PI2 * X.RAN(seed, 1827);
				// Even- and odd-indexed stars take opposite signs from MPF for their spin.
				float agR = agR0 + X.PI * (0.3f + 0.53f * X.RAN(seed, 1557)) * tz * X.MPF(i % 2 == 0);
				cola.Set(this.MdTamaEyeBuf.ColGrd.C);
				float dirR = 1.25f * X.PI + (-0.5f + X.RAN(seed, 1265)) * 0.07f * X.PI;
				// Each star moves along roughly 1.25 PI with a jitter of about 0.035 PI either
				// way, and its distance starts at -180.
				float dist = (150f + 200f * X.RAN(seed, 776)) * tz - 180f;
				float x = -ofs + dist * X.Cos(dirR);
				float y = ofs + dist * X.Sin(dirR);
				// The star is drawn once at half alpha with 0f as the seventh argument, then again
				// at full alpha with 1f. A line toward the +140 corner is drawn between the two
				// calls.
				this.MdTamaEyeBuf.Col = cola.setA1(alpha * 0.5f).C;
				this.MdTamaEyeBuf.Star(x, y, r, agR, 5, 0.5f, 0f, false, 0f, 0f);
				this.MdTamaEyeBuf.Col = cola.setA1(alpha).C;
				this.MdTamaEyeBuf.Line(x + r + 10f, y + r + 10f, x + 140f, y + 140f, 1f, false, 0f, 1f);
				this.MdTamaEyeBuf.Star(x, y, r, agR, 5, 0.5f, 1f, false, 0f, 0f);
			}
		}
		this.MdTamaEyeBuf.updateForMeshRenderer(false);
	}
	public void DrawEyeStarsTexture()
	{
		float basex = -IN.wh;
		float basey = -IN.hh;
		for (int i = 0; i < 2; i++)
		{
			// Two eye positions, (419, 196) and (909, 236), are measured from -IN.wh and -IN.hh.
			float x = basex + ((i == 0) ? 419f : 909f);
			float y = basey + ((i == 0) ? 196f : 236f);
			this.MdTamaEye.DrawCen(x, y, null);
		}
		this.MdTamaEye.updateForMeshRenderer(false);
	}
	private void OnDestroy()
	{
		// Errors from destroying EFTopStars are swallowed, so the camera release below still runs.
		try
		{
			UnityEngine.Object.Destroy(this.EFTopStars.gameObject);
			UnityEngine.Object.Destroy(this.EFTopStars);
		}
		catch
		{
		}
		// Each field takes the value DestroyRenderBufferAndCamera returns.
		this.CameraRB = MultiMeshRenderer.DestroyRenderBufferAndCamera(this.CameraRB);
		this.CameraRBT = MultiMeshRenderer.DestroyRenderBufferAndCamera(this.CameraRBT);
	}
	private MultiMeshRenderer MMRD;
	private MeshDrawer[] AMdTama;
	private MeshDrawer MdTamaEye;
	private MeshDrawer MdTama1;
	private MeshDrawer MdTama2;
	private MeshDrawer MdTamaEyeBuf;
	private MeshDrawer MdTopStars;
	private MeshDrawer MdString;
	private Material MtrStars;
	private Camera CameraRB;
	private RenderTexture RBStar;
	private Material MtrTopStars;
	private Camera CameraRBT;
	private RenderTexture RBTStar;
	private BMListChars ChrM;
	private int string_posx;
	public const string str_copyright = "Copyright (c) 2019 callevel.U / Welretro Presents";
	private bool string_draw = true;
	private Effect EFTopStars;
	private Effect EFOverLay;
	private float ef_x;
	private int t;
	private const int maxt = 550;
	private const float ef_x_scroll = -220f;
	private const float xspd = -0.4f;
	private const float glow_t0_l0 = 0.04f;
	private const float blur_t1_l0 = 0.4f;
	private const float glow_t2_l0 = 0.2f;
	private const float glow_rbt_l0 = 0.045f;
}
