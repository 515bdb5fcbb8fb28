/*
 * Draws a UI strip of width uiw and the overlays on it. UiBg builds the gradient ground and top
 * meshes, two wave meshes and a star container in Awake. It then recolors them by clock time,
 * fade-in progress and BGM beats, while Update advances the animations. UiCounterData lays out the
 * star, score and high-score counters plus a stage glyph, and refreshes a score-increase mesh the
 * two score counters share. UiKirakiraContainer keeps a pooled, ordered row of star items that
 * scrolls left, reinserts newly arrived stars by position and wraps items leaving the left edge to
 * the back. UiNamePlate slides and fades a sprite in, then removes itself.
 */
using System;
using UnityEngine;
using XX;

public class UiBg : MonoBehaviour
{
    MultiMeshRenderer MMRD;
    Material MtrGround;
    Material MtrTop;
    MeshDrawer MdGround;
    MeshDrawer MdTop;
    Material MtrWakuAula;
    SpriteRenderer SPRwaku_aula;
    SpriteRenderer SPRwaku;

    /// <summary>
    /// Last BGM beat seen; when BGM.beatcount differs, Update triggers a recolor.
    /// </summary>
    int beatcount;


    /// <summary>
    /// Strip width in pixels; offsets divide it by 64, e.g. -220 / 64 / 2 gives -1.71875.
    /// </summary>
    int uiw = 220;
    int t;
    /// <summary>
    /// Fade-in length in frames; resetColor's fade starts at frame 66 and runs 214 frames, ending
    /// exactly at this value.
    /// </summary>
    const int FADEIN_T = 280;
    bool fine_flag;
    BezierHuyohuyo Bh1;
    BezierHuyohuyo Bh2;
    MeshDrawer MdHuyo1;
    MeshDrawer MdHuyo2;
    UiStarBg UiStarBgI;
    public UiKirakiraContainer KiraCon;

    public UiBg()
    {
    }

    public void Awake()
    {
        MMRD = GetComponent<MultiMeshRenderer>();
        MMRD.base_z = 1f;

        // Ground and top share one gradient shader but get separate materials, so each can hold
        // its own pair of colors.
        Shader sh = Shader.Find("Renvatia/GradationMeshC");
        MtrGround = new Material(sh);
        MtrTop = new Material(sh);

        MdTop = MMRD.Make(MTRX.cola.White().C, BLEND.NORMAL, MtrTop);
        MdGround = MMRD.Make(MTRX.cola.White().C, BLEND.NORMAL, MtrGround);
        MdGround.base_x = MdTop.base_x = -uiw / 64f / 2;
        MdGround.base_y = MdTop.base_y = -4.21875f;

        MdGround.ColGrd.Set(0xFF000000);
        MdTop.ColGrd.Set(0xFF000000);
        // PosBezier returns how many vertices the curve added; the loop joins each consecutive
        // pair of them with index 0, using the relative indices Tri takes.
        int vcnt = MdGround.PosBezier(-5, 74f, 69f, 107f, uiw - 69, 107f, uiw + 5, 74f, 10f, false);
        for (int xf = 0; xf < vcnt; xf++)
        {
            MdGround.Tri(-vcnt + xf).Tri(-vcnt + xf + 1).Tri(0);
        }
        MdGround.Tri(-1).Tri(1).Tri(0);
        // Two corners 5 pixels below and outside the strip close the ground shape under the curve.
        MdGround.PosD(-5, -5, MdGround.ColGrd).PosD(uiw + 5, -5, MdGround.ColGrd);
        MdTop.RectBLGradation(-5, 40, uiw + 10, 520, GRD.TOP2BOTTOM);

        MdGround.updateForMeshRenderer(false);
        MdTop.updateForMeshRenderer(false);

        sh = Shader.Find("Renvatia/ShaderMesh");
        MdHuyo1 = MMRD.Make(MTRX.cola.White().C, BLEND.NORMAL, new Material(sh));
        GameObject gob1 = MMRD.GetGob(2);
        MdHuyo1.base_x = -uiw / 64f / 2;
        // Each wave mesh is driven through the transform of the game object MMRD.GetGob returns
        // for its slot, 2 here and 3 below. The two waves differ in width, height, vertical offset
        // and scroll speed.
        Bh1 = new BezierHuyohuyo(gob1.transform, MdHuyo1, uiw, 40, uiw);
        Bh1.xspd = 1.1f;

        MdHuyo2 = MMRD.Make(MTRX.cola.White().C, BLEND.NORMAL, new Material(sh));
        GameObject gob2 = MMRD.GetGob(3);
        MdHuyo2.base_x = -uiw / 64f / 2;
        MdHuyo2.base_y = 0.234375f;
        Bh2 = new BezierHuyohuyo(gob2.transform, MdHuyo2, uiw * 1.2f, 50, uiw);
        Bh2.xspd = 0.74f;

        MeshDrawer MdKira = MMRD.Make(MTRX.cola.White().C, BLEND.NORMAL, null);
        KiraCon = new UiKirakiraContainer(MdKira, MMRD.GetGob(4).transform, uiw);
        // Only the last 5 stars stay visible, and earlier ones count as hidden-out items in the
        // container.
        KiraCon.visible_count = 5;

        SPRwaku = GameObject.Find("UiBgWaku").GetComponent<SpriteRenderer>();
        SPRwaku_aula = GameObject.Find("UiBgWakuAula").GetComponent<SpriteRenderer>();
        // The glow frame gets its own material built from its current shader; resetColor tints it
        // and assigns it back.
        MtrWakuAula = new Material(SPRwaku_aula.materials[0].shader);

        morning_level = -1;

        UiStarBgI = GameObject.Find("UiBgStars").GetComponent<UiStarBg>();
        // Star layer depth sits halfway between the ground and top meshes.
        UiStarBgI.base_z = X.NAIBUN_I(MdGround.base_z, MdTop.base_z, 0.5f);
    }

    public void resetUIPosition()
    {
        // Screen.width is halved with integer division before conversion, e.g. width 1280 with the
        // UI on the right gives (640 - 220) / 64 = 6.5625.
        MdHuyo1.base_x = MdHuyo2.base_x = (GM.ui_left ? -Screen.width / 2 / 64f : (Screen.width / 2 - uiw) / 64f);
        Bh1.redrawMesh(0);
        Bh2.redrawMesh(0);
    }

    public void initS()
    {
        // Resetting t replays the whole fade-in, and resetColor then applies colors immediately.
        t = 0;
        beatcount = 0;
        resetColor();
        KiraCon.initS();
    }

    float morning_level = -1;

    public void resetColor()
    {
        float clock = GM.getClockValue(false);
        // Clock values from 0.6 upward feed the day ramp, e.g. clock 0.8 gives an argument of 0.5.
        float lmorning_level = X.ZLINE((clock - 0.6f) / 0.4f);
        // Colors are recomputed only when the ramp moved or the fade-in is still running;
        // otherwise only beatcount and fine_flag change.
        if (morning_level != lmorning_level || t < FADEIN_T)
        {
            morning_level = lmorning_level;

            // fadein0 rises over t 66 to 280, and fadein is its complement, so early frames blend
            // fully toward the fixed colc and colc2.
            float fadein0 = X.ZLINE(t - 66, 214);
            float fadein = 1f - fadein0;
            uint colc = 0xFF120B20;
            uint colc2 = 0xFF88858A;
            // Star alpha drops with fade-in and daylight, e.g. fully faded in at morning_level 1
            // gives 1 - 0.75 - 0.2 = 0.05.
            UiStarBgI.alpha = 1f - 0.75f * fadein0 - 0.2f * morning_level;

            // Each color picks HSV components between two endpoints by morning_level through
            // X.NAIBUN_I, then blends toward the fade color.
            MtrGround.SetColor("_Color", MTRX.cola.HSV(X.NAIBUN_I(243, 346, morning_level), X.NAIBUN_I(25, 15, morning_level), X.NAIBUN_I(36, 57, morning_level)).blend(colc2, fadein).setA1(0.7f).C);
            MtrGround.SetColor("_Color2", MTRX.cola.HSV(X.NAIBUN_I(261, 337, morning_level), X.NAIBUN_I(12, 17, morning_level), X.NAIBUN_I(11, 39, morning_level)).blend(colc2, fadein).C);

            MtrTop.SetColor("_Color", MTRX.cola.HSV(X.NAIBUN_I(240, 238, morning_level), X.NAIBUN_I(27, 16, morning_level), X.NAIBUN_I(40, 71, morning_level)).blend(colc, fadein).setA1(1f).C);
            MtrTop.SetColor("_Color2", MTRX.cola.HSV(X.NAIBUN_I(189, 337, morning_level), X.NAIBUN_I(17, 17, morning_level), X.NAIBUN_I(60, 68, morning_level)).blend(colc, fadein).C);

            MtrWakuAula.SetColor("_Tint", MTRX.cola.HSV(X.NAIBUN_I(360, 341, morning_level), X.NAIBUN_I(0, 26, morning_level), X.NAIBUN_I(73, 71, morning_level)).C);
            // Reassigns the material so the sprite renders with the freshly tinted copy.
            SPRwaku_aula.material = MtrWakuAula;
            SPRwaku.color = MTRX.cola.HSV(X.NAIBUN_I(261, 326, morning_level), X.NAIBUN_I(15, 3, morning_level), X.NAIBUN_I(74, 88, morning_level)).setA(180f).C;
        }
        beatcount = BGM.beatcount;
        fine_flag = false;
    }

    public void Update()
    {
        if (t < FADEIN_T)
        {
            // During fade-in, colors refresh on every fourth frame, when the low two bits of t are
            // zero.
            if ((t & 3) == 0) fine_flag = true;
        }

        if (beatcount != BGM.beatcount)
        {
            beatcount = BGM.beatcount;
            fine_flag = true;
        }
        if (fine_flag) resetColor();

        // Wave and star animations advance only when X.D is set, by X.AF frames at a time.
        if (X.D)
        {
            Bh1.run(X.AF);
            Bh2.run(X.AF);
            KiraCon.run(X.AF);
        }
        // t keeps counting past FADEIN_T, and afterward it is only compared against that limit.
        t++;
    }
}

public class UiCounterData : MonoBehaviour
{
    Color32 color_yellow;
    Color32 color_blue;
    public CounterStars CntStars;
    public CounterScore CntScore;
    public CounterHighScore CntHighScore;

    MultiMeshRenderer MMRD;
    MeshDrawer MdTitle;
    MeshDrawer MdStage;
    MeshDrawer MdScoreIncrease;
    /// <summary>
    /// Horizontal offset in pixels of the two counter columns from the center; px_margin_h is the
    /// vertical offset of the two rows.
    /// </summary>
    const float px_margin_w = 82f;
    const float px_margin_h = 8f;
    float title_w;
    float c_swidth;

    void Awake()
    {
        MMRD = GetComponent<MultiMeshRenderer>();
        MdTitle = MMRD.Make(MTRX.blend2Mtr(BLEND.NORMAL, MTR.ACntTitles));
        MdStage = MMRD.Make(MTRX.blend2Mtr(BLEND.NORMAL, MTRX.getChrs("ChrL").texture));
        // This additive-blend mesh is passed to both CounterScore and CounterHighScore, so both
        // draw their increases into it.
        MdScoreIncrease = MMRD.Make(MTRX.blend2Mtr(BLEND.ADDP, MTRX.getChrs("ChrL").texture));
        MdScoreIncrease.setMtrColor("_Color", new Color32(60, 60, 60, 0));
        Sprite BarTitle = MTR.ACntTitles[1];
        title_w = BarTitle.rect.width;
        this.color_yellow = new Color32(0xFF, 0xFF, 0xB2, 0xFF);
        this.color_blue = new Color(0.74f, 0.94f, 1f, 1f);

        CntStars = new CounterStars();
        CntStars.color_yellow = this.color_yellow;
        CntStars.color_blink = this.color_blue;
        CntStars.alignY = ALIGNY.MIDDLE;
        CntStars.Init(MMRD, "ChrL");
        // Star counter width, used to offset the stage glyph and the four title sprites.
        this.c_swidth = CntStars.swidth;

        CntScore = new CounterScore(MdScoreIncrease);
        CntScore.ColorIn = MdScoreIncrease.Col = this.color_blue;
        CntScore.alignY = ALIGNY.MIDDLE;
        CntScore.Init(MMRD, "ChrL");

        CntHighScore = new CounterHighScore(CntScore, MdScoreIncrease);
        CntHighScore.ColorIn = this.color_yellow;
        CntHighScore.alignY = ALIGNY.MIDDLE;
        CntHighScore.Init(MMRD, "ChrL");


        CntStars.base_px_x = px_margin_w + title_w / 2f;
        CntStars.base_px_y = px_margin_h;

        MdStage.Col = this.color_yellow;
        MdStage.base_px_x = -px_margin_w + this.c_swidth / 2f + title_w / 2f;
        MdStage.base_px_y = px_margin_h;

        CntScore.Md_base_px_x = MdScoreIncrease.base_px_x = -px_margin_w + title_w / 2f;
        CntScore.Md_base_px_y = MdScoreIncrease.base_px_y = -px_margin_h;

        CntHighScore.Md_base_px_x = px_margin_w + title_w / 2f;
        CntHighScore.Md_base_px_y = -px_margin_h;
        // High-score increases are shifted by the distance between the two column origins: (82 +
        // title_w/2) - (-82 + title_w/2) = 164 pixels.
        CntHighScore.incresing_shiftx = CntHighScore.Md_base_px_x - CntScore.Md_base_px_x;

        // Title sprites 0 and 2 go in the left column and 1 and 3 in the right, top row first;
        // sprite 1 also set title_w above.
        MdTitle.DrawCen(-px_margin_w - this.c_swidth / 2f - title_w / 2f, px_margin_h, MTR.ACntTitles[0]);
        MdTitle.DrawCen(px_margin_w - this.c_swidth / 2f - title_w / 2f, px_margin_h, BarTitle);
        MdTitle.DrawCen(-px_margin_w - this.c_swidth / 2f - title_w / 2f, -px_margin_h, MTR.ACntTitles[2]);
        MdTitle.DrawCen(px_margin_w - this.c_swidth / 2f - title_w / 2f, -px_margin_h, MTR.ACntTitles[3]);
        MdTitle.updateForMeshRenderer(false);
    }

    public void initS(StageInfo Stt)
    {
        CntStars.initS(Stt);
        CntScore.initS();

        int stage_num = Stt.getStageNum();
        CntHighScore.initS(stage_num);

        // Endless stages draw the 'i' glyph; other stages draw the first character of the
        // one-based number, e.g. stage 0 draws '1'.
        char ch = GM.isEndless(stage_num) ? 'i' : (stage_num + 1).ToString().ToCharArray()[0];
        MdStage.clear(false);
        MdStage.DrawScaleGraph2(0f, 0f, 1f, 0.5f, 1f, 1f, MTRX.getChrs("ChrL").getChar(ch));
        MdStage.updateForMeshRenderer(false);
    }

    public void AddStarRightCount(int cnt = 1)
    {
        CntStars.AddStarRightCount(cnt);
    }

    void Update()
    {
        CntStars.run();
        // High score and the shared increase mesh update only in frames where CntScore.run returns
        // true.
        if (CntScore.run())
        {
            CntHighScore.run();
            MdScoreIncrease.updateForMeshRenderer(false);
        }
    }
}

public class UiKirakiraContainer
{
    /// <summary>
    /// Item pool; slots 0 to count-1 form the active row, and later slots wait for add.
    /// </summary>
    UiKirakiraItem[] AKira;
    MeshDrawer Md;
    Transform Trs;
    public float base_y = 3f;
    /// <summary>
    /// Scroll step per frame, negative so the row drifts left by 0.6 pixels per frame.
    /// </summary>
    public float xspd = -0.6f / IN.ppu;
    int count;
    public float base_x;
    public const float BASE_Y0 = 3f;
    public int last_vertex_count = 0;
    public bool loop_enable = true;
    public bool force_draw;
    public int visible_count;
    public bool hidden_reposit;
    public float xmargin = 0.6f;
    public float left_threshold;
    public float left_anim_threshold;

    /// <summary>
    /// Shift applied to items wrapping to the back; -1000 marks that the last item has wrapped and
    /// the next run must rebase.
    /// </summary>
    float loop_shift_x;
    /// <summary>
    /// Number of completed full wraps of the row; items compare their looped count against it.
    /// </summary>
    int last_loop;

    const int T_XMOVE_MAX = 60;
    const int POOL_INCR = 64;
    int beatcount;

    static SORT<UiKirakiraItem> Sorter;

    public UiKirakiraContainer(MeshDrawer _Md, Transform _Trs, int _container_w)
    {
        Md = _Md;
        Trs = _Trs;
        container_width = _container_w;

        if (UiKirakiraContainer.Sorter == null) UiKirakiraContainer.Sorter = new SORT<UiKirakiraItem>(UiKirakiraContainer.FnSortByIndex);
    }

    /// <summary>
    /// First use allocates max(n, 64) slots; later calls resize to n + 64 only when Length &lt;= n,
    /// and otherwise return early. New null slots are then filled from the end down until an
    /// existing item is met.
    /// </summary>
    void poolKirakira(int n)
    {
        if (AKira == null)
        {
            AKira = new UiKirakiraItem[X.Mx(n, UiKirakiraContainer.POOL_INCR)];
        }
        else if (AKira.Length <= n)
        {
            Array.Resize<UiKirakiraItem>(ref AKira, n + UiKirakiraContainer.POOL_INCR);
        }
        else return;

        for (int i = AKira.Length - 1; i >= 0; i--)
        {
            if (AKira[i] == null) AKira[i] = new UiKirakiraItem(this, Md);
            else break;
        }
    }

    public void initS()
    {
        // Pool size starts from the stage's star drop count.
        poolKirakira(GM.Stt.getDropCount(GM.OBJ.STAR));
        for (int i = AKira.Length - 1; i >= 0; i--)
        {
            AKira[i].clear();
        }
        clearValues();
    }

    void clearValues()
    {
        Md.clear(false, false);
        Md.updateForMeshRenderer(false);

        last_loop = 0;
        count = 0;
        last_vertex_count = 0;
        hidden_reposit = false;
        // -1 makes the next run treat the current beat as new.
        beatcount = -1;
    }

    /// <summary>
    /// With a source container, copies its count, activates each item from the counterpart and
    /// sorts by index with -1 entries last. In every case the row is then laid out from x 0 with
    /// jittered spacing and drawn once with force_draw set.
    /// </summary>
    public void initResult(UiKirakiraContainer BaseKiraCon, float set_x, float bright)
    {
        if (BaseKiraCon != null)
        {
            clearValues();
            count = BaseKiraCon.count;
            poolKirakira(count);
            for (int i = 0; i < count; i++)
            {
                AKira[i].activate(BaseKiraCon.AKira[i]);
            }
            UiKirakiraContainer.Sorter.qSort(AKira, null);
        }
        this.base_x = set_x;
        float dep_x = 0f;
        for (int i = 0; i < count; i++)
        {
            UiKirakiraItem Kira = AKira[i];
            Kira.xMoveQuit().initializeAnimDecline();
            Kira.x = dep_x;
            Kira.setBright(bright);
            // Spacing is xmargin scaled by 1 + 0.15 times X.XORSPS, e.g. 0.6 × 1.15 = 0.69 when
            // XORSPS returns 1.
            dep_x += xmargin * (1f + X.XORSPS() * 0.15f);
        }

        Vector3 pos = Trs.localPosition;
        pos.x = base_x;
        pos.y = this.base_y;
        Trs.localPosition = pos;

        force_draw = true;
        run(1);
        force_draw = false;
    }

    public void add(GM.STARPOS starpos)
    {
        // Grows the pool first so the item used at index count is present, then activates it with
        // the current last_loop.
        poolKirakira(count);

        UiKirakiraItem Kira = AKira[count];
        Kira.activate(count, starpos, last_loop);
        count++;
    }

    public int get_last_vertex_count() { return last_vertex_count; }
    public void add_last_vertex_count(int a) { last_vertex_count += a; }

    public void run(int fcnt = 1)
    {
        if (count == 0) return;

        bool redraw = false;
        // base_x advances before the rebase check, so fcnt frames move the row by xspd * fcnt.
        base_x += xspd * fcnt;

        // After the last item wrapped, passes the accumulated base_x to every item's xshift and
        // zeroes both offsets; items also rebuild their bezier points.
        if (this.loop_shift_x == -1000)
        {
            for (int i = 0; i < count; i++)
            {
                UiKirakiraItem Kira = AKira[i];
                Kira.xshift(this.base_x, false);
                Kira.reset_bezier_points = true;
            }
            this.base_x = this.loop_shift_x = 0;
        }

        int loopback_attach = -1;

        // Set by an earlier wrap of hidden items: repositions them and clears the mesh and vertex
        // count for a full rebuild.
        if (hidden_reposit)
        {
            for (int i = 0; i < count; i++)
            {
                UiKirakiraItem Kira = AKira[i];
                Kira.hiddenReposit();
            }
            last_vertex_count = 0;
            Md.clear(false, false);
            hidden_reposit = false;
        }

        for (int i = 0; i < count; i++)
        {
            UiKirakiraItem Kira = AKira[i];
            redraw = Kira.run(fcnt) || redraw;
            // Only the first item reporting appeared is reinserted this frame; later ones wait for
            // following runs.
            if (Kira.appeared && loopback_attach == -1) loopback_attach = i;
        }


        // この最後の★を正しい位置に挿入する
        if (loopback_attach >= 0)
        {
            // The appeared item leaves its slot, and the scan below closes the gap while looking
            // for the first active item whose target x lies right of it. Example: for [A, B, K, C,
            // D] with K between C and D, the null at 2 sets join_left to 1 and C moves to 2. D is
            // copied to 3 and then overwritten by K, giving [A, B, C, K, D].
            UiKirakiraItem Kira = AKira[loopback_attach];
            Kira.appeared = false;
            AKira[loopback_attach] = null;

            int join_left = 0;
            for (int i = 0; i < count; i++)
            {
                // With join_left 0 items are read in place; with 1 each is copied one slot down,
                // and a second gap stops the scan.
                UiKirakiraItem DepAK = join_left == 0 ? AKira[i] : (AKira[i - join_left] = AKira[i]);
                if (DepAK == null || !DepAK.isActive())
                {
                    join_left++;
                    if (join_left >= 2) break;
                    continue;
                }

                // ★がループした場合、最後にループしてどんどん前に進んでいくので、場所調整の必要がない
                if (this.loop_shift_x > 0f && DepAK.looped > last_loop)
                {
                    // During an active shift, items already wrapped past last_loop are skipped as
                    // insertion targets.
                    continue;
                }

                if (Kira.x < DepAK.getDepX())
                {
                    Kira.looped = DepAK.looped;

                    // 挿入位置
                    if (join_left == 1)
                    {
                        // Fills the slot just behind the compacted items.
                        AKira[i - 1] = Kira;
                    }
                    else
                    {
                        // When the target comes before the old slot, items from i up to the old
                        // slot move right by one instead.
                        for (int j = loopback_attach; j > i; j--)
                            AKira[j] = AKira[j - 1];
                        AKira[i] = Kira;
                    }
                    // -1 marks the item as placed so it is not appended below.
                    join_left = -1;
                    break;
                }
                continue;
            }
            if (join_left >= 0)
            {
                // No target matched, so the item goes last.
                AKira[count - 1] = Kira; // 末尾に
            }

            // prev_dep 書き換え
            UiKirakiraItem prev_item = null;
            // Each item's left_index becomes the number of visible items before it.
            int nleft = 0;
            for (int i = 0; i < count; i++)
            {
                UiKirakiraItem Ki = AKira[i];
                Ki.left_index = nleft;
                if (Ki.hidden == 0 && !this.isHiddenOutItem(Ki.index))
                {
                    nleft++;
                    if (prev_item != null)
                    {
                        float item_depx = prev_item.getDepX();
                        // Across a wrap boundary, the previous target is pulled back by
                        // loop_shift_x so spacing stays continuous.
                        if (this.loop_shift_x > 0f && Ki.looped < prev_item.looped)
                        {
                            item_depx -= this.loop_shift_x;
                        }
                        // Each visible item after the first moves toward the previous item's
                        // target plus jittered xmargin.
                        Ki.xMoveInit(item_depx + xmargin * (1f + X.XORSPS() * 0.15f));
                    }
                    prev_item = Ki;
                }
            }
        }

        // 左端に来たオブジェクトを最後尾に持っていく処理
        if (this.loop_enable)
        {
            // Wrapping starts once the last item is no longer appearing and its target has passed
            // -0.15 world units, or continues while a shift is active.
            UiKirakiraItem OLast = AKira[count - 1];
            if (this.loop_shift_x > 0f || (!OLast.isAppearing() && OLast.getDepX() + this.base_x < -0.15f))
            {
                for (int i = 0; i < count; i++)
                {
                    UiKirakiraItem Kira = AKira[i];
                    // Items already wrapped more times than the last one are skipped.
                    if (Kira.looped > OLast.looped) continue;

                    // Walks from the front while items are past left_threshold or already hidden;
                    // the first item still inside stops the walk.
                    if (Kira.hidden == 2 || Kira.x + this.base_x < this.left_threshold)
                    {
                        ++Kira.looped;
                        if (i == 0)
                        {
                            // The front item sets the shift as -left_threshold - base_x - depX.
                            this.loop_shift_x = -this.left_threshold - this.base_x - Kira.getDepX();
                        }

                        if (Kira.hidden == 2 || this.isHiddenOutItem(Kira.index))
                        {
                            // Hidden items are flagged for a full reposition on the next run.
                            hidden_reposit = true;
                            Kira.hidden = 2;
                        }
                        if (!Kira.isAppearing())
                        {
                            Kira.xshift(this.loop_shift_x, true);
                        }
                        if (i == count - 1)
                        {
                            // Once the last item has wrapped, the row completed a loop, and the
                            // -1000 sentinel requests the rebase.
                            this.last_loop++;
                            this.loop_shift_x = -1000f;
                            break;
                        }
                    }
                    else break;
                }
            }
        }

        Vector3 pos = Trs.localPosition;
        pos.x = base_x;
        pos.y = this.base_y;
        Trs.localPosition = pos;

        // The mesh is uploaded only when some item reported a change.
        if (redraw) Md.updateForMeshRenderer(true);

        if (beatcount != BGM.beatcount)
        {
            beatcount = BGM.beatcount;
            // On odd beats every other item flashes, alternating sets and types: beat 1 uses type
            // 0 on items 0, 2, 4, beat 3 uses type 1 on items 1, 3, 5, and beat 5 is type 0 again.
            if (beatcount % 2 == 1)
            {
                UiKirakiraItem.ANMTYPE anmt = (UiKirakiraItem.ANMTYPE)((beatcount / 2) % 2);

                for (int i = (beatcount / 2) % 2; i < count; i += 2)
                {
                    UiKirakiraItem Kira = AKira[i];
                    // Appearing, first-flash and hidden items are skipped, as are items outside
                    // the narrower animation band.
                    if (Kira.isAppearing() || Kira.isFirstFlash() || Kira.hidden == 2) continue;
                    if (this.isinAnimX(Kira.x)) Kira.initAnim(anmt);
                }
            }
        }
    }

    public bool isinX(float _x)
    {
        // True when the item's on-screen x lies between left_threshold and its mirror on the
        // right.
        return X.BTW(this.left_threshold, _x + this.base_x, -this.left_threshold);
    }

    public bool isinAnimX(float _x)
    {
        return X.BTW(this.left_anim_threshold, _x + this.base_x, -this.left_anim_threshold);
    }

    public bool isHiddenOutItem(int index)
    {
        // With visible_count 5 and count 8, indices 0 to 2 count as hidden; visible_count 0 hides
        // none.
        return visible_count > 0 && index < count - visible_count;
    }

    public float getLastStarX()
    {
        // An empty row reports 0.
        if (count == 0) return 0;
        UiKirakiraItem Kira = AKira[count - 1];
        return Kira.getDepX() + base_x;
    }

    public int get_count()
    {
        return count;
    }


    public int container_width
    {
        set
        {
            // Thresholds sit 70 pixels beyond half the width, e.g. width 220 gives -180 / IN.ppu,
            // and -135 / IN.ppu for animations.
            left_threshold = (-value * 0.5f - 70f) / IN.ppu;
            left_anim_threshold = left_threshold * 0.75f;
        }
    }

    public static int FnSortByIndex(UiKirakiraItem KiraA, UiKirakiraItem KiraB)
    {
        // Items with index -1 sort after all others, and the rest sort by ascending index.
        if (KiraA.index == -1 && KiraB.index == -1) return 0;
        if (KiraA.index == -1) return 1;
        if (KiraB.index == -1) return -1;
        return KiraA.index - KiraB.index;
    }
}

public class UiNamePlate : MonoBehaviour
{
    /// <summary>
    /// Starts at -20, so the plate waits 20 frames before moving.
    /// </summary>
    int t = -20;
    Transform Trs;
    Vector3 Pos;
    SpriteRenderer SPR;
    float inity;
    float shifty_gu;
    public float shiftY = 30;
    public float maxTime = 50;
    public UiNamePlate()
    {
    }
    public void Awake()
    {
        Trs = this.transform;
        Pos = Trs.localPosition;
        // Starting offset below the resting y, in world units.
        shifty_gu = -shiftY / IN.ppu;
        this.inity = Pos.y;
        SPR = GetComponent<SpriteRenderer>();
        // Applies the starting pose at once, with t = -20 giving z = -0.4.
        setPos();
    }
    public void Update()
    {
        t++;
        if (t >= 0)
        {
            setPos();
        }
    }
    public void setPos()
    {
        // z is progress through maxTime frames, e.g. t 25 with maxTime 50 gives 0.5.
        float z = (float)t / maxTime;
        // y rises from inity + shifty_gu back to inity as z goes to 1, eased through X.ZSIN.
        Pos.y = this.inity + shifty_gu * (1 - X.ZSIN(z));
        C32 col = MTRX.cola.Set(0xFF000000).blend(uint.MaxValue, z);
        // The color goes from black toward white over the whole run, while the alpha argument
        // reaches 1 at a quarter of it.
        col.setA1(X.MMX(0, z / 0.25f, 1));

        SPR.color = col.C;
        Trs.localPosition = Pos;
        if (z >= 1f)
        {
            // Destroy(this) removes only this component, leaving the sprite at its final position
            // and color.
            Destroy(this);
        }
    }
}
