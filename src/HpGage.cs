/*
 * Draws the HP bar in the UI: a fill bar, a "cushion" strip showing recent change that drains back
 * to zero, and, during a knockout, a grey countdown bar with blinking "Stunned..." text. setHp and
 * setValue update value and cushion and flag a redraw. runDraw decays the cushion, counts ko_t
 * down and rebuilds meshes through fineMesh, on even frames only unless fcnt is 2 or more.
 * fineMesh sizes every rectangle from the HpBarArea rect. initS refills to 100, and initKO shows
 * the knockout display until the next value change.
 */
using UnityEngine;
using XX;

public class HpGage {

	/// <summary>
	/// Values are kept on a 0–100 scale. setHp takes HP on that scale, and setValue takes a 0–1
	/// fraction.
	/// </summary>
	readonly float VAL_MAX = 100;
    Material MtrHpBar;
    Material MtrCushion;
    float value;
    float cushion;
    MeshDrawer MdBarGreen, MdBarCushion, MdChr;
    MultiMeshRenderer MMRDBar;
    GameObject GobHpBarArea;
    RectTransform BarRectT;
    bool need_fine;
    C32 col_cushion_a;
    C32 col_cushion_b;
    BMListChars Chr;
    XX.Quaker Qu;

    public HpGage(GameObject UiGT)
    {
		Chr = MTRX.getChrs("ChrM");

		MtrHpBar = new UnityEngine.Material(Shader.Find("Renvatia/ScHpBar"));
        MtrHpBar.SetInt("_StencilID", 5);
        MtrCushion = new UnityEngine.Material(Shader.Find("Renvatia/ScHpBarCushion"));
        MtrCushion.SetInt("_StencilID", 5);

        Transform t = XX.IN.FindChild(UiGT.transform, "HpGage");
        Transform t0 = XX.IN.FindChild(t, "HpBarArea");
        GobHpBarArea = t0.gameObject;
        GobHpBarArea.tag = "StarL"; // HPゲージの上に泡が出るようにStarLであることにする

        BarRectT = GobHpBarArea.GetComponent<RectTransform>();
        MMRDBar = GobHpBarArea.GetComponent<MultiMeshRenderer>();

        MdBarGreen = MMRDBar.Make(XX.MTRX.cola.White().C, BLEND.NORMAL, MtrHpBar);
        MdBarCushion = MMRDBar.Make(XX.MTRX.cola.White().C, BLEND.NORMAL, MtrCushion);
        MdChr = MMRDBar.Make(BLEND.NORMAL, Chr.texture);
        MdBarGreen.uv_settype = UV_SETTYPE.AUTO;
        MdBarCushion.base_z = -0.078125f;
		Qu = new Quaker(t);

		col_cushion_a = new C32();
		col_cushion_b = new C32();
    }

    public void initS()
    {
        value = VAL_MAX;
        cushion = 0;
		fineMesh();
    }

	public void initKO(int t)
	{
		ko_t = t;
		MMRDBar.setMaterial(MdBarGreen, XX.MTRX.MtrMeshNormal);
		MdBarGreen.Col = C32.d2c(0xff717e70);
	}

    public void setHp(float _valhp, bool use_cushion=true)
    {
        setValue(_valhp / VAL_MAX, use_cushion);
    }

    public void setValue(float _val0to1, bool use_cushion=true)
    {
        // For example, 0.5 becomes 50. An unchanged value returns early, so the cushion and
        // knockout display stay as they are.
        float f = _val0to1 * VAL_MAX;
        if (f == value) return;
		// Any real change ends the knockout display, restoring the bar material and colour and
		// clearing the text.
		if (ko_t >= 0)
		{
			ko_t = -1;
			MMRDBar.setMaterial(MdBarGreen, MtrHpBar);
			MdBarGreen.Col = XX.MTRX.ColWhite;
			MdChr.clear(); // 効率ワルワルですけど、ko発生はまれであり
		}

		if (use_cushion)
		{
			// The cushion resets when the change direction flips, so it only piles up changes in
			// one direction. For example, from 80 to 60: diff -20 and cushion -20, which gives red
			// colours and a shake. A loss between 0 and -1 keeps the previous colours.
			if (cushion > 0 != f - value > 0)
				cushion = 0;
			float diff = f - value;
			cushion += diff;
			if (cushion > 0)
			{
				col_cushion_a.White();
				col_cushion_b.Set(0xff91edff);
			}
			else if (cushion < -1f)
			{
				col_cushion_a.Set(0xfff10a25);
				col_cushion_b.Set(0x44f10a25);
				if (diff < 0)
				{
					Qu.Vib(2.5f, 5);
					Qu.Vib(0.8f, 50);
				}
			}
		}
		else cushion = 0;

		if (value != f)
		{
			value = f;
			need_fine = true;
		}
    }

    public void runDraw(int fcnt=1)
    {
		if (cushion != 0)
		{
			// Walks 0.45 per frame toward 0, so a cushion of -20 drains in about 45 frames.
			cushion = XX.X.VALWALK(cushion, 0, 0.45f * fcnt);
			need_fine = true;
			if (cushion == 0) MdBarCushion.clear();
		}

		if (ko_t > 0)
		{
			ko_t--;
			need_fine = true;
		}
		if (need_fine && (fcnt >= 2 || GM.gamet % 2 == 0)) // fps下げて対応
		{
			fineMesh();
		}
		Qu.run(1);
    }

	/// <summary>
	/// -1 means no knockout. fineMesh draws the knockout view while ko_t is 0 or more.
	/// </summary>
	int ko_t = -1;
    void fineMesh()
    {
        Rect Rct = BarRectT.rect;
		if (ko_t >= 0)
		{
			MdChr.Col = XX.MTRX.cola.Set(0xcacaca).setA1(X.Abs(X.COSI(ko_t, 100) * 0.7f)).C;
			Chr.DrawScaleStringTo(MdChr, "Stunned...", 0, -20, 2, 2, ALIGN.CENTER, ALIGNY.BOTTOM);
			MdChr.updateForMeshRenderer(); // 効率ワルワルですけど、ko発生はまれであり
			// The bar width is ko_t / GM.CS.kostan of the full width, so it shrinks as ko_t counts
			// down.
			MdBarGreen.RectBL(-Rct.width * 0.5f, -Rct.height * 0.5f, Rct.width * ko_t / GM.CS.kostan, Rct.height);
		}
		else
		{
			MdBarGreen.RectBL(-Rct.width * 0.5f, -Rct.height * 0.5f, Rct.width * value / VAL_MAX, Rct.height);
		}
        MdBarGreen.updateForMeshRenderer();

        if (cushion != 0)
        {
            MtrCushion.SetColor("_Color", MTRX.cola.Set(col_cushion_a).blend(col_cushion_b, GM.gamet % 18 / 18f).C);
			MdBarCushion.clear();
			// A negative cushion draws the lost part to the right of the fill: with value 60 and
			// cushion -20, the strip covers 60% to 80%. A positive cushion overlays the gained
			// part at the fill's right end.
			if (cushion < 0)
			{
				MdBarCushion.RectBL(-Rct.width * 0.5f + Rct.width * value / VAL_MAX, -Rct.height * 0.5f,
				 Rct.width * -cushion / VAL_MAX, Rct.height);
			}
			else
			{
				MdBarCushion.RectBL(-Rct.width * 0.5f + Rct.width * (value -  cushion) / VAL_MAX, -Rct.height * 0.5f,
				 Rct.width * cushion / VAL_MAX, Rct.height);
			}
            MdBarCushion.updateForMeshRenderer();
        }

		need_fine = false;
    }
}
