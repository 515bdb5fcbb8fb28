using System;
using UnityEngine;
using XX;

public class CopyRight : MonoBehaviour
{
	public void Awake()
	{
		Camera component = GameObject.Find("Main Camera").GetComponent<Camera>();
		this.MtrStars = new Material(Shader.Find("Renvatia/TitleTamakiGlowStar"));
		this.MtrTopStars = new Material(Shader.Find("Renvatia/ShaderGDTAddGlow"));
		this.ChrM = MTRX.getChrs("ChrM");
		this.AMdTama = new MeshDrawer[3];
		this.MMRD = base.gameObject.AddComponent<MultiMeshRenderer>();
		this.AMdTama[0] = this.MMRD.Make(XX.BLEND.GDT_NORMALGLOW, MTR.ImgCrTamakiBase).setMtrFloat("_Level", 0.04f);
		this.MdTamaEye = this.MMRD.Make(this.MtrStars);
		this.AMdTama[1] = this.MMRD.Make(XX.BLEND.GDT_NORMALBLUR, MTR.ImgCrTamakiOver).setMtrFloat("_Level", 0.4f);
		this.AMdTama[2] = this.MMRD.Make(XX.BLEND.GDT_ADDGLOW, MTR.AImgCrTamakiAdd[0]).setMtrFloat("_Level", 0.2f);
		this.MdTamaEyeBuf = this.MMRD.Make(MTRX.ColWhite, XX.BLEND.NORMAL, null);
		// The eye stars are drawn into a 300×300 buffer, then shown through MdTamaEye as a
		// texture.
		this.CameraRB = this.MMRD.initForRenderBuffer(this.MdTamaEyeBuf, 300, 300, 12, MTRX.ColBlack, component);
		this.RBStar = this.CameraRB.targetTexture;
		this.MdTamaEye.initForImgAndTexture("_MainTex", this.RBStar);
		this.MdTopStars = this.MMRD.Make(this.MtrTopStars);
		this.MMRD.GetGob(this.MdTopStars).transform.SetParent(base.transform.parent);
		this.MdString = this.MMRD.Make(XX.BLEND.NORMALBORDER8, this.ChrM.texture).setMtrColor("_Color", MTRX.ColWhite);
		GameObject gob = this.MMRD.GetGob(this.MdString);
		gob.transform.SetParent(base.transform.parent);
		// The text renders on layer 13, which is the layer the top-star camera below captures.
		gob.layer = 13;
		this.MdString.Col = MTRX.ColTrnsp;
		this.EFTopStars = new GameObject("-EFTopStars").AddComponent<Effect>();
		this.EFTopStars.MaxCount = 8;
		// The top-star buffer is half screen size; Point filtering keeps its pixels hard when
		// scaled back up by 2.
		this.CameraRBT = this.EFTopStars.initForRenderBufferAndCamera((int)(IN.w / 2f), (int)(IN.h / 2f), gob.layer, MTRX.ColBlack, component);
		this.RBTStar = this.CameraRBT.targetTexture;
		this.RBTStar.filterMode = FilterMode.Point;
		this.MdTopStars.initForImgAndTexture("_MainTex", this.RBTStar).setMtrFloat("_Level", 0.045f);
		this.initTopStarsRect();
		this.EFOverLay = base.GetComponent<Effect>();
		this.EFOverLay.MaxCount = 4;
		this.EFOverLay.setLayer(0).initEffect(component);
		this.EFOverLay.setE("copyright_brighter", 0f, 0f, 0f, 550, 0);
		this.ef_x = 0f;
		this.DrawEyeStarsTexture();
	}
	/// <summary>
	/// Advances the title one frame; returns false once t has reached 550.
	/// </summary>
	public bool runDraw()
	{
		// The base and overlay images are drawn only once; the add layer changes every 8 frames.
		if (this.t == 0)
		{
			this.DrawTama(0);
			this.DrawTama(1);
		}
		this.ef_x += -0.4f;
		if (this.t % 8 == 0)
		{
			this.DrawTama(2);
		}
		if (X.D)
		{
			Vector3 vector = new Vector3(this.ef_x / IN.ppu, 0f, 0f);
			base.transform.localPosition = vector;
			if (this.string_draw)
			{
				this.string_draw = false;
				// The first pass only measures the width so the text can be centred on later
				// passes.
				if (this.string_posx == 0)
				{
					this.string_posx = (int)this.ChrM.DrawStringTo(null, "Copyright (c) 2019 callevel.U / Welretro Presents", 0f, 0f, ALIGN.LEFT, ALIGNY.TOP, false, 0f, 0f, null);
				}
				this.ChrM.DrawStringTo(this.MdString, "Copyright (c) 2019 callevel.U / Welretro Presents", (float)(-this.string_posx / 2), 0f, ALIGN.LEFT, ALIGNY.BOTTOM, false, 0f, 0f, new fnDrawOneCharacterMd(this.fnDrawCopyrightString));
				this.MdString.updateForMeshRenderer(false);
			}
			this.DrawStars();
			int num = this.t - 420;
			// From frame 420, glow levels ease over 130 frames from their starting values to their
			// final ones.
			if (num >= 0)
			{
				float num2 = X.ZSINV((float)num, 130f);
				this.AMdTama[0].setMtrFloat("_Level", X.NAIBUN_I(0.04f, 0.4f, num2));
				this.AMdTama[1].setMtrFloat("_Level", X.NAIBUN_I(0.4f, 1f, num2));
				this.AMdTama[2].setMtrFloat("_Level", X.NAIBUN_I(0.2f, 2.2f, num2));
				this.MdTopStars.setMtrFloat("_Level", X.NAIBUN_I(0.045f, 0.7f, num2));
			}
		}
		// Effects do a full draw only on every X.AF-th frame and otherwise redraw the existing
		// mesh.
		bool flag = this.t % X.AF == 0;
		this.EFOverLay.runDrawOrRedrawMesh(flag, X.AF);
		this.EFTopStars.runDrawOrRedrawMesh(flag, X.AF);
		int num3 = this.t;
		this.t = num3 + 1;
		return num3 < 550;
	}
	private void DrawTama(int id)
	{
		Sprite sprite = null;
		float num = -IN.wh;
		float num2 = IN.hh;
		if (id != 0)
		{
			if (id != 1)
			{
				sprite = MTR.AImgCrTamakiAdd[X.ANM(this.t, 2, 8f)];
				num += 318f;
				num2 -= 185f;
			}
		}
		else
		{
			num += 174f;
			num2 -= 111f;
		}
		MeshDrawer meshDrawer = this.AMdTama[id];
		// Positions are measured from the top-left, so the image height is subtracted to get its
		// bottom edge.
		num2 -= ((sprite != null) ? sprite.rect.height : meshDrawer.texture_height);
		meshDrawer.DrawGraph(num, num2, sprite);
		meshDrawer.updateForMeshRenderer(false);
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
		Sprite @char = this.ChrM.getChar(the_char);
		// Each character starts 1.5 frames after the one before it and grows over 13 frames;
		// string_draw stays set until every character is fully shown.
		float num = (float)this.t - (float)index * 1.5f;
		if (num <= 0f)
		{
			this.string_draw = true;
			return null;
		}
		float num2 = X.ZLINE(num, 13f);
		if (num2 < 1f)
		{
			this.string_draw = true;
		}
		float width = @char.rect.width;
		float num3 = (float)X.IntR(X.Mn<float>((float)Chr.ch * num2, @char.rect.height));
		// The glyph is cut from its top down to the current height, so it grows upward from the
		// baseline.
		_Md.initForImg(Chr.texture, @char.rect.x, @char.rect.y + @char.rect.height - num3, width, num3);
		_Md.RectBL(Chr.curx, Chr.cury, width, num3, false);
		return null;
	}
	private void DrawStars()
	{
		int num = 5;
		int num2 = 140;
		this.MdTamaEyeBuf.ColGrd.Set(16316601).blend(12961150U, 0.3f + 0.15f * X.COSI(this.t, 4.54f) + 0.15f * X.COSI(this.t, 9.21f));
		C32 cola = MTRX.cola;
		for (int i = 0; i < num; i++)
		{
			// Five stars start 41 frames apart and each repeats on a 140-frame cycle with a new
			// seed per cycle.
			float num3 = (float)(this.t - 41 * i);
			if (num3 >= 0f)
			{
				uint num4 = X.GETRAN2(i * 7 + (int)(num3 / (float)num2), 2 + i);
				num3 %= (float)num2;
				float num5 = X.ZLINE(num3, (float)num2);
				float num6 = (-0.5f + X.RAN(num4, 1646)) * 90f;
				float num7 = 4f + 18f * X.RAN(num4, 1748);
				// Stars fade out over the last 52 frames of each cycle.
				float num8 = (0.2f + 0.3f * X.RAN(num4, 829)) * (1f - X.ZLINE(num3 - 88f, (float)(num2 - 88)));
				float num9 = 6.2831855f * X.RAN(num4, 1827);
				float num10 = num9 + 3.1415927f * (0.3f + 0.53f * X.RAN(num4, 1557)) * num5 * X.MPF(i % 2 == 0);
				cola.Set(this.MdTamaEyeBuf.ColGrd.C);
				float num11 = 1.25f * 3.1415927f + (-0.5f + X.RAN(num4, 1265)) * 0.07f * 3.1415927f;
				float num12 = (150f + 200f * X.RAN(num4, 776)) * num5 - 180f;
				float num13 = -num6 + num12 * X.Cos(num11);
				float num14 = num6 + num12 * X.Sin(num11);
				float num15 = num13;
				float num16 = num14;
				this.MdTamaEyeBuf.Col = cola.setA1(num8 * 0.5f).C;
				this.MdTamaEyeBuf.Star(num15, num16, num7, num10, 5, 0.5f, 0f, false, 0f, 0f);
				this.MdTamaEyeBuf.Col = cola.setA1(num8).C;
				this.MdTamaEyeBuf.Line(num15 + num7 + 10f, num16 + num7 + 10f, num15 + 140f, num16 + 140f, 1f, false, 0f, 1f);
				this.MdTamaEyeBuf.Star(num15, num16, num7, num10, 5, 0.5f, 1f, false, 0f, 0f);
			}
		}
		this.MdTamaEyeBuf.updateForMeshRenderer(false);
	}
	public void DrawEyeStarsTexture()
	{
		float num = -IN.wh;
		float num2 = -IN.hh;
		for (int i = 0; i < 2; i++)
		{
			float num3 = num + ((i == 0) ? 419f : 909f);
			float num4 = num2 + ((i == 0) ? 196f : 236f);
			this.MdTamaEye.DrawCen(num3, num4, null);
		}
		this.MdTamaEye.updateForMeshRenderer(false);
	}
	private void OnDestroy()
	{
		// The effect object may already be destroyed with the scene; errors are ignored so the
		// buffer cameras are still released.
		try
		{
			UnityEngine.Object.Destroy(this.EFTopStars.gameObject);
			UnityEngine.Object.Destroy(this.EFTopStars);
		}
		catch
		{
		}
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
