/*
 * Draws one square stage-select button from the stage number held in the button's title. The parts
 * are a background plate, a frame, a diamond-shaped inner box or lock icon, a title string under
 * the button, and a rank graphic. The constructor reads the cleared state, endless mode and
 * high-score rank once. Fine redraws the main, title and rank meshes on each call, driving every
 * part from a single progress value f derived from af over ANM_MAXT frames. setEnable toggles all
 * three renderers together, while isEnable reports only the main one.
 */
using UnityEngine;
using XX;

/// <summary>
/// ボタン描画用。
/// </summary>
public class ButtonSkinSCStageSelector : ButtonSkin
{
    public const float DEFAULT_WH = 84f;
    protected MeshDrawer Md;
    MeshRenderer Mf;
    protected MeshDrawer MdChr;
    protected MeshRenderer MfChr;
    protected MeshDrawer MdRank;
    protected MeshRenderer MfRank;

    private const int ANM_MAXT = 19;
    protected BoxCollider2D Cl;
    /// <summary>
    /// Character set shared by every instance; the first constructor that finds it null loads it
    /// from "ChrM".
    /// </summary>
    static BMListChars Chr;

    bool cleared;
    ALIGN title_align = ALIGN.LEFT;
    /// <summary>
    /// Stays -1 when the stage has no positive high score, and Fine then skips the rank graphic.
    /// </summary>
    int rank = -1;

    public ButtonSkinSCStageSelector(aBtnSc _B, float _w = 0f, float _h = 0f)
        : base(_B)
    {
        Md = makeMesh(null);
        Mf = B.GetComponent<MeshRenderer>();
        _B.hiding_update = true;
        // Width and height are always equal and in world units; a zero or negative _w falls back
        // to 84 pixels before the division by IN.ppu.
        this.w = this.h = (_w > 0 ? _w : DEFAULT_WH) / IN.ppu;
        if (ButtonSkinSCStageSelector.Chr == null) ButtonSkinSCStageSelector.Chr = MTRX.getChrs("ChrM");

        MdChr = makeMesh(MTRX.blend2Mtr(BLEND.NORMALBORDER8, ButtonSkinSCStageSelector.Chr.texture));
        MfChr = MMRD.GetMeshRenderer(MdChr);

        // The button title must be the zero-based stage number as text, since int.Parse throws on
        // anything else.
        int stagenum = int.Parse(_B.title);
        cleared = SCX.isStageCleared(stagenum);
        if (GM.isEndless(stagenum))
        {
            title = "Endless";
            title_align = ALIGN.CENTER;
            cleared = true;
        }
        else
        {
            title = stagenum + 1 + "";
            // Adds an ordinal suffix to the one-based number, e.g. stagenum 1 gives "2" and then
            // "2nd Stage".
            title = title + (title == "1" ? "st" : (title == "2" ? "nd" : (title == "3" ? "rd" : "th"))) + " Stage";
        }

        fine_continue_flags = 1u;

        int hiscore = SCX.getHiScore(stagenum);
        if (hiscore > 0) rank = SCX.calcRank(stagenum, hiscore);

        MdRank = makeMesh(MTRX.blend2Mtr(BLEND.NORMALBORDER8, MTRX.ARankStarChar[0]));
        MfRank = MMRD.GetMeshRenderer(MdRank);
    }

    public override ButtonSkin Fine()
    {
        // A fully transparent button skips all mesh work and keeps its previous meshes.
        if (alpha == 0f) return this;
        Md.clear(false, false);
        Md.Identity();

        int af = this.af;
        // A negative af counts back from the end of the animation, e.g. af -5 gives 14 of 19.
        if (af < 0) af = ANM_MAXT + af;

        float f = X.ZLINE(af, ANM_MAXT);

        C32 col = MTRX.cola.Set(0x99000000);
        if (this.isLocked()) col.Set(0xFF888888);
        else if (this.isPushDown()) col.Set(0xFF88B4FF);
        else if (this.isHovered()) col.Set(0x99414141);
        Md.Col = col.C;

        float zoomf = X.ZSIN2(f);
        Md.Rotate((1f - zoomf) * 0.4f * X.PI)
            .Rect(0f, 0f, w * zoomf, h * zoomf, true);

        if (!isLocked() && !isPushDown() && isHovered())
        {
            Md.Col = col.Set(0x99727272).C;
            Md.StripedRect(0f, 0f, w * zoomf * 0.85f * IN.ppu, h * zoomf * 0.85f * IN.ppu, 1f - X.ANMP(IN.totalframe, 40, 1f), 0.5f, 6f, false);
        }

        col.Set(0xFF726AB6);
        if (this.isLocked()) col.Set(0xFFC0C0C0);
        else if (this.isPushDown()) col.Set(0xFF2D2C35);
        else if (this.isHovered()) col.Set(0xFFFFFFFF);
        Md.Col = col.C;


        // -- 枠箱
        Md.Identity();
        zoomf = X.ZSIN2(f - 0.15f, 0.85f);
        // The frame appears only once f passes 0.15, and its line width shrinks from 6 to 2 pixels
        // as zoomf reaches 1.
        if (zoomf > 0) Md.Rotate((1f - zoomf) * 0.32f * X.PI).Box(0f, 0f, w * zoomf, h * zoomf, (6 - zoomf * 4) / IN.ppu, true);


        // -- ロックボタン
        zoomf = (X.ZSIN(f - 0.2f, 0.8f) * 1.15f - X.ZCOS(f - 0.85f, 0.15f) * 0.15f) * 1.2f;
        if (zoomf > 0)
        {
            float t = X.ZSIN2(f - 0.2f, 0.8f);
            Md.Identity(); // ボタン枠箱
            // Hover grows the inner box by 8 pixels, or shrinks it by 4 while it is also pushed.
            float ampt = (this.isHovered() ? (this.isPushed() ? -4 : 8) : 0) / IN.ppu;
            Md.Rotate(0.25f * X.PI + (1f - t) * 0.65f * X.PI)
                .Box(0f, 0f, w * zoomf + ampt, h * zoomf + ampt, (14 - t * 12) / IN.ppu, true);
            if (this.isLocked())
            {
                Md.Identity();
                Md.MIcon(0f, 0f, w * 0.4f * zoomf * IN.ppu, "lock");
            }
            else if (this.isPushDown())
            {
                Md.Col = col.Set(0xFF88B4FF).C;
                ampt = -8f / IN.ppu;
                Md.Box(0f, 0f, w * zoomf + ampt, h * zoomf + ampt, 2 / IN.ppu, true);
            }
        }

        Md.updateForMeshRenderer(false);

        MdChr.Col = col.White().setA1(f).C;
        MdChr.setMtrColor("_Color", col.Black().setA1(f).C);
        // Left-aligned titles start 52 pixels left of center, and every title sits 18 pixels below
        // the button's bottom edge.
        ButtonSkinSCStageSelector.Chr.DrawScaleStringTo(MdChr, title, title_align == ALIGN.LEFT ? -52 : 0, -this.h * IN.ppu * 0.5f - 18,
            2, 2, title_align, ALIGNY.BOTTOM);
        MdChr.updateForMeshRenderer(false);

        if (rank >= 0 && !isLocked())
        {
            Color32 C = C32.d2c(isPushDown() ? 0xFF2D2C35 : isHovered() ? 0xFFFFFFFF : 0xAAFFFFFF);
            C.a = (byte)(C.a * f);
            MdRank.setMtrColor("_Color", C);
            // The rank graphic's vertex alpha is halved for stages not yet cleared.
            MdRank.Col.a = (byte)(255 * X.ZLINE(f * 1.4f) * (cleared ? 1 : 0.5f));
            float s = 4f * (1.3f * X.ZSIN(f, 0.7f) - 0.3f * X.ZCOS((f - 0.7f), 0.3f));
            MdRank.DrawScaleGraph(0f, 0f, s, s, MTRX.ARankStarChar[rank]);
            MdRank.updateForMeshRenderer(false);
        }

        base.Fine();
        // Requests another Fine while af is still inside the 0 to 19 animation span.
        if (af >= 0 && af <= ANM_MAXT) fine_flag = true;
        return this;
    }

    public override void makeCollider()
    {
        base.makeCollider();
        makeCollider2DComponent(ref Cl);
        float cw = X.Mx(this.w, swidth);
        // Offsets the collider by half of any width cw adds beyond swidth; the size adds 4 pixels
        // of slack on each axis.
        Cl.offset = new Vector2((cw - swidth) / 2f / IN.ppu, 0f);
        Cl.size = new Vector2((cw + 4) / IN.ppu, (sheight + 4) / IN.ppu);
    }
    public override void enabledCollider(bool f)
    {
        if (f)
        {
            if (Cl == null) makeCollider();
            this.Cl.enabled = true;
        }
        else
        {
            if (Cl == null) return;
            this.Cl.enabled = false;
        }
    }
    /// <summary>
    /// Ignores new titles, so the stage text built in the constructor stays in place.
    /// </summary>
    public override ButtonSkin setTitle(string str)
    {
        return this;
    }

    public override bool isEnable() { return this.Mf.enabled; }

    protected override void setEnable(bool f)
    {
        this.Mf.enabled = f;
        this.MfChr.enabled = f;
        this.MfRank.enabled = f;
    }
}
