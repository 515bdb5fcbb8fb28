/*
 * Runs the title screen. Awake builds one MultiMeshRenderer holding layered drawers: a gradient
 * background, a star effect rendered through its own camera and shown as a texture, character art,
 * a frame, two bezier bands, a logo, bottom text and a full-screen overlay. It draws the static
 * layers once. Update drives a phase machine: OPENING hands over to FRONT after 60 frames, FRONT
 * routes menu clicks, and stage select, options and extras return to FRONT when cancelled or
 * closed. initPhase tears down the previous phase's UI and builds the next one. Outside code reads
 * clicked_stage and takes over the overlay through getOverlayMeshDrawerForTranspose. aBtnSc adds a
 * stage-selector button skin.
 */
using System;
using UnityEngine;
using XX;

public class TitleSelector : MonoBehaviour
{
    private MultiMeshRenderer MMRD;
    private MeshDrawer MdBg, MdStarsCv, MdTamaki, MdFrame, MdHuyo1, MdHuyo2, MdLogo, MdCopyright, MdLogoSutema, MdOverlay;
    private Effect EFStars;
    private TransFader Tf;
    private GameObject GobTamaki, GobLogo;
    private GameObject GobHuyo1, GobHuyo2;
    private BezierHuyohuyo Bh1, Bh2;
    private Camera CamStars;
    private BMListChars ChrM;
    private BtnContainer<aBtn> Btns, BtnsCancel;
    /// <summary>
    /// t counts frames since Awake and drives the intro slide and star pulse. ovrt counts frames of
    /// the overlay fade, which runs while ovrt &lt;= ovr_maxt; an ovr_maxt of 0 turns the fade off.
    /// </summary>
    private int t, ovrt, ovr_maxt = 140;
    /// <summary>
    /// Stays -1 until the front menu is first built, so the menu is created only once; after that
    /// it is the ever-increasing clock passed to Btns.runCarrier.
    /// </summary>
    private int btnt = -1;
    private StageSelector StSel;
    private OPT Opt;
    private SpineViewer SpView;
    private PHASE phase;
    /// <summary>
    /// Reset to 0 by every initPhase, so it counts frames spent in the current phase.
    /// </summary>
    private int phaset;
    /// <summary>
    /// Set from a clicked stage button title and left at -1 until then; nothing here resets it.
    /// </summary>
    public int clicked_stage = -1;
    private enum PHASE
    {
        OPENING = 0,
        FRONT,
        STAGESELECT,
        OPT,
        OMAKE,
        STAFFROLL,
    }

    public void Awake()
    {
        ChrM = MTRX.getChrs("ChrM");
        Camera Cam = GameObject.Find("Main Camera").GetComponent<Camera>();
        MMRD = gameObject.AddComponent<MultiMeshRenderer>();
        MdBg = MMRD.Make(MTRX.ColWhite, BLEND.NORMAL, null);
        EFStars = IN.CreateGob(this, "-EFStars").AddComponent<Effect>();
        EFStars.MaxCount = 64;
        // The stars draw into their own render target through CamStars, and MdStarsCv later shows
        // that target texture with additive glow.
        CamStars = EFStars.initForRenderBufferAndCamera(0, 0, 12, MTRX.ColBlack, Cam);
        MdStarsCv = MMRD.Make(BLEND.GDT_ADDGLOW, CamStars.targetTexture);
        MdTamaki = MMRD.Make(BLEND.NORMAL, MTR.ImgTitTamaki);
        GobTamaki = MMRD.GetGob(MdTamaki);
        MdFrame = MMRD.Make(BLEND.NORMAL, MTR.FrmRoundCircleKnockOuted.texture);
        MdHuyo1 = MMRD.Make(MTRX.ColWhite, BLEND.NORMAL, null); GobHuyo1 = MMRD.GetGob(MdHuyo1);
        MdHuyo2 = MMRD.Make(MTRX.ColWhite, BLEND.NORMAL, null); GobHuyo2 = MMRD.GetGob(MdHuyo2);
        // The bands take the star camera's layer rather than the default layer of the other
        // drawers.
        GobHuyo1.layer = GobHuyo2.layer = CamStars.gameObject.layer;
        MdLogo = MMRD.Make(BLEND.GDT_ADDGLOW, MTR.AImgTitLogo[0]); GobLogo = MMRD.GetGob(MdLogo);
        MdCopyright = MMRD.Make(BLEND.NORMAL, ChrM.texture);
        MdCopyright.Col = 0xff5e5e5eu.d2c();
        MdLogoSutema = MMRD.Make(BLEND.NORMAL, MTR.ImgTitLogoSutema);
        MdOverlay = MMRD.Make(MTRX.ColWhite, BLEND.ADD, null); 
        MdOverlay.base_z = -6.5f;
        MMRD.GetGob(MdOverlay).layer = LayerMask.NameToLayer("UIG");
        MdHuyo1.base_x = -IN.wh / IN.ppu;
        MdHuyo2.base_x = -IN.wh / IN.ppu;
        Bh1 = new BezierHuyohuyo(GobHuyo1.transform, MdHuyo1, IN.w * 0.5f, 40, IN.w);
        Bh2 = new BezierHuyohuyo(GobHuyo2.transform, MdHuyo2, IN.w * 0.8f, 40, IN.w);
        Bh1.xspd = 0.45f;
        Bh2.xspd = 0.54f;
        Btns = new BtnContainer<aBtn>(gameObject);
        Btns.binding_check = true;
        Btns.layer = LayerMask.NameToLayer("UIG");
        BtnsCancel = new BtnContainer<aBtn>(gameObject);
        BtnsCancel.binding_check = true;
        BtnsCancel.layer = Btns.layer;
        ovr_maxt = 140;
        // Order matters: the single cancel button is built once here and only retitled later, the
        // static meshes are drawn next, and the overlay starts fully opaque so that Update can
        // fade it in.
        initCancelContainer();
        DrawBasic();
        DrawOverlay(1f);
    }
    private void Update()
    {
        // Cleared only while the extras viewer is open, which pauses the band animation.
        bool fine_bind = true;
        switch (phase)
        {
            case PHASE.OPENING:
                // After 60 frames the menu appears; initFrontPhase is public, and its btnt guard
                // keeps an earlier outside call from building the menu twice.
                if (phaset >= 60)
                    initFrontPhase();
                break;

            case PHASE.FRONT:
                string cl = Btns.getClickedTitle();
                if (cl == "start")
                {
                    initPhase(PHASE.STAGESELECT);
                }
                else if (cl == "option")
                {
                    initPhase(PHASE.OPT);
                }
                else if (cl == "staffroll")
                {
                    initPhase(PHASE.STAFFROLL);
                }
                else if (cl == "omake")
                {

                    // A click on extras is ignored unless SCX reports it opened.
                    if (SCX.omakeOpened())
                    {
                        initPhase(PHASE.OMAKE);
                    }
                }
                else if (cl == "quit")
                {
                    IN.quitGame();
                }
                break;

            case PHASE.STAGESELECT:
                // Either a cancel click or the selector going inactive on its own returns to the
                // menu.
                if (BtnsCancel.getClickedTitle() != string.Empty)
                {
                    initPhase(PHASE.FRONT);
                }
                if (!StSel.isActive())
                    initPhase(PHASE.FRONT);
                else
                {
                    string s = StSel.getClickedTitle();
                    if (s != string.Empty)
                        clicked_stage = int.Parse(s);
                }
                break;

            case PHASE.OPT:
                if (BtnsCancel.getClickedTitle() != string.Empty)
                {
                    initPhase(PHASE.FRONT);
                }
                if (!Opt.isActive())
                    initPhase(PHASE.FRONT);
                break;

            case PHASE.OMAKE:
                if (!SpView.enabled)
                    initPhase(PHASE.FRONT);
                else
                    fine_bind = false;
                // Steps the TransFader wipe on the overlay; once redrawDAF returns false the wipe
                // is finished and Tf is dropped.
                if (Tf != null && X.D && !Tf.redrawDAF(MdOverlay, X.D, X.AF))
                    Tf = null;
                break;
        }
        if(phase != PHASE.OPENING)
        {
            // The menu animates on btnt, which keeps counting across phases, while the cancel
            // button uses phaset so its slide restarts in each phase.
            Btns.runCarrier(btnt++);
            BtnsCancel.runCarrier(phaset);
        }

#region 上部アニメとオーバーレイ
        // Trace: at z = 0 the art sits at y 0 and the bands at +108 px; at z = 1 the art is at -90
        // px and the bands are at -172 px.
        if (t <= 140)
        {
            float z = X.ZSIN(t, 140);
            GobTamaki.transform.localPosition = new Vector3(0, -90 / IN.ppu * z);
            MdHuyo1.base_y = MdHuyo2.base_y = -(172 - 280 * (1 - z)) / IN.ppu;
        }

        if (ovr_maxt > 0 && ovrt <= ovr_maxt && X.D)
        {
            // The fade span is ovr_maxt - 10, so the overlay is clear 10 frames before ovrt stops
            // advancing.
            DrawOverlay(1f - X.ZLINE(ovrt, ovr_maxt - 10));
            {
                float pz = X.ZSIN(ovrt, ovr_maxt - 10);
                // As pz goes from 0 to 1 the logo rises from -90 px to 0 and its _Level falls from
                // 0.44 to 0.08.
                GobLogo.transform.localPosition = new Vector3(0, -90 / IN.ppu * (1 - pz));
                MdLogo.setMtrFloat("_Level", 0.08f + 0.36f * (1 - pz));
            }
            ovrt++;
        }
#endregion

        EFStars.runDrawOrRedrawMesh(X.D, X.AF);
        // Two COSI terms weighted 0.03 each, with different parameters, make the glow flicker
        // around its 0.2 base.
        MdStarsCv.setMtrFloat("_Level", 0.2f + 0.03f * X.COSI(t, 14.54f) + 0.03f * X.COSI(t, 27.21f));
        if (fine_bind && X.D)
        {
            Bh1.run(X.AF);
            Bh2.run(X.AF);
        }

        t++;
        phaset++;
    }

#region Transpose
    public bool isTransposingStaffroll()
    {
        return phase == PHASE.STAFFROLL;
    }
    /// <summary>
    /// Hands the overlay to transition code. It switches the overlay to the normal material, moves
    /// it one z step, and colours it black for the staff roll or ResultViewer.FilterCol otherwise.
    /// It sets ovr_maxt to 0 so Update's fade stops redrawing it, and hides an open stage selector
    /// together with its cancel button.
    /// </summary>
    public MeshDrawer getOverlayMeshDrawerForTranspose(bool to_staffroll = false)
    {
        MMRD.setMaterial(MdOverlay, MTRX.MtrMeshNormal);
        MdOverlay.base_z--;
        MdOverlay.Col = to_staffroll ? MTRX.ColBlack : ResultViewer.FilterCol;
        ovr_maxt = 0;
        if(StSel != null && StSel.isActive())
        {
            StSel.hideForTranspose();
            BtnsCancel.hide(false);
        }
        return MdOverlay;
    }
#endregion



    public void initFrontPhase()
    {
        if (btnt < 0)
            initPhase(PHASE.FRONT);
    }
    /// <summary>
    /// pp keeps the previous phase so that its UI can be hidden or torn down before the new phase
    /// is built.
    /// </summary>
    private void initPhase(PHASE p)
    {
        PHASE pp = phase;
        phase = p;
        phaset = 0;
        if (pp == PHASE.FRONT)
        {
            // Leaving the menu hides it; the flag is true only when going to extras.
            Btns.hide(p == PHASE.OMAKE);
        }
        if (pp == PHASE.STAGESELECT || pp == PHASE.OPT)
            BtnsCancel.hide(false);

        switch (phase)
        {
            case PHASE.FRONT:
                if (pp == PHASE.OMAKE)
                {
                    // Coming back from extras restarts the overlay fade over 90 frames, turns all
                    // meshes back on, restores the overlay material, drops the fader and destroys
                    // the Spine viewer.
                    ovrt = 0;
                    ovr_maxt = 90;
                    MMRD.activate();
                    MMRD.setMaterial(MdOverlay, MTRX.MtrMeshNormal);
                    Tf = null;
                    if (SpView != null)
                    {
                        GameObject.Destroy(SpView.gameObject);
                    }
                }
                if (pp == PHASE.STAGESELECT && StSel != null)
                    StSel.deactivate();
                if (pp == PHASE.OPT && Opt != null)
                {
                    Opt.deactivate();
                    // Leaving options saves settings through SCX.writeData.
                    SCX.writeData();
                }

                // The first visit builds the menu; later visits only rebind the existing buttons.
                if (btnt < 0)
                {
                    btnt = 0;
                    Btns.base_z = -0.4f;
                    Btns.autoBind = true; Btns.autoEnable = true;
                    Btns.hiding_layer = 0;
                    Btns.default_w = 246;
                    Btns.default_focus = 0;
                    Btns.Make("start");
                    Btns.Make("option");
                    aBtn Bt = Btns.Make("omake");
                    // n sets the layout. With 2 the bounds height is -60 px and the base y is
                    // -150; with 3 (staff roll and quit both present) they are -90 px and -126.
                    int n = 2;
                    if (!SCX.omakeOpened())
                        Bt.SetLocked(true, true, false);
                    bool staffroll_opened = SCX.staffrollOpened();
                    if (staffroll_opened)
                    {
                        Btns.Make("staffroll");
                    }
                    if (IN.isPlayer())
                    {
                        Bt = Btns.Make("quit");
                        if (staffroll_opened)
                        {
                            // Quit gets carrier slot 5 instead of the next index when the staff
                            // roll button is present.
                            Bt.carr_index = 5;
                            n = 3;
                        }
                    }

                    ObjCarrierCon Cc = new ObjCarrierCon();
                    Btns.carr_alpha_tz = true;
                    Btns.setCarrierContainer(Cc);
                    Cc.Delay(8)
                        .BoundsPx(540, -30 * n, 2)
                        .StartShiftPx(0, -38, 22)
                        .BasePx(0, -150 - (n == 3 ? -24 : 0));

                }
                else
                    Btns.bind();
                break;

            case PHASE.STAGESELECT:
                // Every entry destroys any old selector, retitles the shared cancel button and
                // creates a fresh instance at z -0.45; options below does the same with "ok".
                if (StSel != null) GameObject.Destroy(StSel.gameObject);
                prepareCancelContainer("cancel");
                StSel = IN.CreateGob(this, "-StageSelect").AddComponent<StageSelector>();
                StSel.transform.localPosition = new Vector3(0, 0, -0.45f);
                break;

            case PHASE.OPT:
                if (Opt != null) GameObject.Destroy(Opt.gameObject);
                prepareCancelContainer("ok");
                Opt = IN.CreateGob(this, "-Opt").AddComponent<OPT>();
                Opt.transform.localPosition = new Vector3(0, 0, -0.45f);
                break;
            case PHASE.STAFFROLL:
                break;

            case PHASE.OMAKE:
                // Extras hides every mesh and re-enables only the overlay, background and stars.
                // The overlay takes the ZW material and the background colour, and the TransFader
                // wipe drives it while ovr_maxt = 0 keeps Update's fade off.
                MMRD.deactivate();
                MMRD.GetMeshRenderer(MdOverlay).enabled = true;
                MMRD.GetMeshRenderer(MdBg).enabled = true;
                MMRD.GetMeshRenderer(MdStarsCv).enabled = true;

                MMRD.setMaterial(MdOverlay, MTRX.MtrMeshZW);
                MdOverlay.Col = MdBg.Col;
                Tf = new TransFader(TFKEY.SD2, 30, IN.w, IN.h);
                Tf.resetAnim(TFANIM.WHOLE);
                Tf.redraw(MdOverlay);

                ovrt = 0;
                ovr_maxt = 0;
                SpView = IN.CreateGob(this, "-Spine").AddComponent<SpineViewer>();
                SpView.gameObject.layer = LayerMask.NameToLayer("UIG");
                IN.Pos(SpView.transform, 0, 0, -0.5f);
                break;
        }
    }
    private void initCancelContainer()
    {
        BtnContainer<aBtn> C = BtnsCancel;
        C.base_z = -0.4f;
        // Without auto-binding, the button is bound by prepareCancelContainer on entering a
        // sub-phase and hidden by initPhase on leaving it.
        C.autoBind = false; C.autoEnable = false;
        C.hiding_layer = 0;
        C.carr_hiding_reverse = true;
        C.default_w = 246;
        C.Make("cancel");

        ObjCarrierCon Cc = new ObjCarrierCon();
        C.carr_alpha_tz = true;
        C.setCarrierContainer(Cc);
        // Anchors the cancel button at 0.6 of the half-width and 30 px above the bottom edge.
        Cc.StartShiftPx(0, -58, 42)
            .BasePx(IN.wh * 0.6f, -IN.hh + 30);
    }
    private void prepareCancelContainer(string bt_title)
    {
        BtnContainer<aBtn> C = BtnsCancel;
        C.bind();
        // Index 0 is the only button, made in initCancelContainer.
        aBtn Bt = C.Get(0);
        Bt.Fine();
        Bt.Skin.setTitle(bt_title);
    }

    private void DrawBasic()
    {
        MdBg.Col = 0xff3857beu.d2c();
        MdBg.ColGrd.Set(0xff433e69);
        MdBg.RectBLGradation(-IN.wh, -IN.hh, IN.w, IN.h, GRD.TOP2BOTTOM);
        MdBg.updateForMeshRenderer(false);

        // The character art is anchored at bottom centre.
        MdTamaki.DrawScaleGraph2(0, -IN.hh, 0.5f, 0, 1, 1);
        MdTamaki.updateForMeshRenderer(false);

        MdStarsCv.DrawCen(0, 0);
        MdStarsCv.updateForMeshRenderer(false);

        MTR.FrmRoundCircleKnockOuted.DrawTo(MdFrame, 0, 0, IN.w, IN.h);
        MdFrame.updateForMeshRenderer(false);

        // The logo is drawn twice at scale 4: image 0 untinted, then image 1 in a translucent
        // tint.
        MdLogo.DrawScaleGraph(0, 180, 4, 4, MTR.AImgTitLogo[0]);
        MdLogo.Col = 0x22a5a9b1u.d2c();
        MdLogo.DrawScaleGraph(0, 180, 4, 4, MTR.AImgTitLogo[1]);
        MdLogo.updateForMeshRenderer(false);

        // The two lines are anchored 10 px in from the bottom-left and bottom-right corners.
        ChrM.DrawScaleStringTo(MdCopyright, "Copyright (c) 2019 callevel.U / Welretro Presents",
            -IN.wh + 10, -IN.hh + 4, 1, 1, ALIGN.LEFT, ALIGNY.BOTTOM);
        ChrM.DrawScaleStringTo(MdCopyright, "Version: 0.91",
            IN.wh - 10, -IN.hh + 4, 1, 1, ALIGN.RIGHT, ALIGNY.BOTTOM);
        MdCopyright.updateForMeshRenderer(false);

        // Sits 16 px above the bottom-left corner, just over the left text line.
        MdLogoSutema.DrawGraph(-IN.wh + 10, -IN.hh + 16);
        MdLogoSutema.updateForMeshRenderer(false);
        // The star particles start once from a point 540 px up, converted to units.
        EFStars.PtcST("title_radiant_stars", new float[] { 0, 540 / IN.ppu });
    }

    private void DrawOverlay(float tz)
    {
        MdOverlay.Col = MTRX.ColWhite;
        // tz maps to alpha, for example 0.5 gives 127 and 0 gives a fully clear overlay.
        MdOverlay.Col.a = (byte)(255f * tz);
        MdOverlay.Rect(0, 0, IN.w, IN.h);
        MdOverlay.updateForMeshRenderer(false);
    }

    private void OnDestroy()
    {
        // Releases the star render buffer and camera, then destroys the button containers and any
        // child phase objects still alive.
        CamStars = MultiMeshRenderer.DestroyRenderBufferAndCamera(CamStars);
        Btns.Destroy();
        if (Opt != null) GameObject.Destroy(Opt.gameObject);
        BtnsCancel.Destroy();
        if (StSel != null) GameObject.Destroy(StSel.gameObject);
        if(SpView != null) GameObject.Destroy(SpView.gameObject);
    }
}

/// <summary>
/// Button type whose "sc_stage_selector" key makes a stage-selector skin with the "enter" click
/// sound; any other key falls back to the base skins.
/// </summary>
public class aBtnSc : aBtn
{
    public override ButtonSkin makeButtonSkin(string key)
    {
        switch (key)
        {
            case "sc_stage_selector":
                click_snd = "enter";
                return new ButtonSkinSCStageSelector(this, w, h);
        }
        return base.makeButtonSkin(key);
    }
}
