/*
 * Drives a Spine character portrait on this object's MeshRenderer. A static table of sixteen
 * skeleton data sets is built once from Resources, and changeAnimSpineData switches the portrait
 * to one of them by ANM index, choosing the main loop, emotion track, skin and fill color for the
 * new state. Update runs every frame to fade the _FillPhase tint, count down to the next mabataki
 * on track 1 and retry auto-resume. When track 0 completes, animAutoResume picks the follow-up
 * state, while the public init* and stackGetStar calls start new states from outside. Pausing
 * zeroes the SkeletonAnimation time scale and keeps the old value in saved_timescale.
 */
using Spine;
using Spine.Unity;
using UnityEngine;
using XX;

[RequireComponent(typeof(MeshRenderer))]
public class CSPIC : MonoBehaviour
{
	/// <summary>
	/// While paused, the new scale becomes the value restored on resume, so the animation stays
	/// frozen; otherwise it applies at once. Returns this for chaining.
	/// </summary>
	public CSPIC setTimeScale(float f)
	{
		if (this.saved_timescale >= 0f)
		{
			this.saved_timescale = f;
		}
		else
		{
			this.charaAnim.timeScale = f;
		}
		return this;
	}
	public bool isPause()
	{
		return this.saved_timescale >= 0f;
	}
	public void PlayPause()
	{
		this.setPause(!this.isPause());
	}
	/// <summary>
	/// State changes only on a real transition, so calling setPause(true) twice keeps the first
	/// saved scale instead of overwriting it with 0.
	/// </summary>
	public void setPause(bool f)
	{
		if (f && this.saved_timescale < 0f)
		{
			this.saved_timescale = this.charaAnim.timeScale;
			this.charaAnim.timeScale = 0f;
			return;
		}
		if (!f && this.saved_timescale >= 0f)
		{
			this.charaAnim.timeScale = this.saved_timescale;
			this.saved_timescale = -1f;
		}
	}
	/// <summary>
	/// Mirrors this component's enabled state onto the SkeletonAnimation added in Awake.
	/// </summary>
	private void OnDisable()
	{
		this.charaAnim.enabled = false;
	}
	private void OnEnable()
	{
		this.charaAnim.enabled = true;
	}
	/// <summary>
	/// The ATextures null check makes every call after the first return at once.
	/// </summary>
	public static void prepareSpineData()
	{
		if (CSPIC.ATextures != null)
		{
			return;
		}
		CSPIC.ATextures = new Texture2D[16];
		CSPIC.ATxAtlas = new TextAsset[16];
		CSPIC.ATxJson = new TextAsset[16];
		CSPIC.ASpAtlasAsset = new SpineAtlasAsset[16];
		CSPIC.ASpDataAsset = new SkeletonDataAsset[16];
		// Slots 0 to 6 load tama_cspic files 0 to 6, slots 7 and 8 load files 80 and 81, and slots
		// 9 to 15 load for_viewer files 0 to 6; for example i = 8 gives fi = 80 + 8 - 7 = 81.
		for (int i = 15; i >= 0; i--)
		{
			int fi;
			string path;
			if (i >= 9)
			{
				path = "SpineAnim/for_viewer/tama_cspic";
				fi = i - 9;
			}
			else
			{
				path = "SpineAnim/tama_cspic";
				if (i >= 7)
				{
					fi = 80 + i - 7;
				}
				else
				{
					fi = i;
				}
			}
			CSPIC.ATextures[i] = Resources.Load<Texture2D>(path + X.spr0(fi, 2, '0') + "_00");
			CSPIC.ATxAtlas[i] = Resources.Load<TextAsset>(path + X.spr0(fi, 2, '0') + "_00.atlas");
			CSPIC.ATxJson[i] = Resources.Load<TextAsset>(path + X.spr0(fi, 2, '0') + "_00");
			// The atlas and skeleton data assets are created in code and chained together; the
			// atlas materials are filled in later by changeAnimSpineData for each instance.
			SpineAtlasAsset spineAtlasAsset = CSPIC.ASpAtlasAsset[i] = ScriptableObject.CreateInstance<SpineAtlasAsset>();
			spineAtlasAsset.Clear();
			spineAtlasAsset.atlasFile = CSPIC.ATxAtlas[i];
			SkeletonDataAsset skeletonDataAsset = CSPIC.ASpDataAsset[i] = ScriptableObject.CreateInstance<SkeletonDataAsset>();
			skeletonDataAsset.Clear();
			skeletonDataAsset.atlasAssets = new SpineAtlasAsset[]
			{
				spineAtlasAsset
			};
			skeletonDataAsset.skeletonJSON = CSPIC.ATxJson[i];
			skeletonDataAsset.scale = 0.01f;
			skeletonDataAsset.fromAnimation = new string[0];
			skeletonDataAsset.toAnimation = new string[0];
			skeletonDataAsset.duration = new float[0];
			skeletonDataAsset.defaultMix = 0.2f;
		}
	}
	/// <summary>
	/// id indexes the static tables (0 to 15), so prepareSpineData must already have run; ids 9 and
	/// up behave as id minus 9, for example 14 behaves as DAMAGE. type picks the item skin, the
	/// NORMAL follow-up animation and the KO variants of DAMAGE and FAILED.
	/// </summary>
	public void changeAnimSpineData(int id, CSPIC.ATYPE type = CSPIC.ATYPE.DEFAULT)
	{
		this.Mtr.mainTexture = CSPIC.ATextures[id];
		SpineAtlasAsset spineAtlasAsset = CSPIC.ASpAtlasAsset[id];
		// The shared atlas asset is given this instance's material, whose texture was just set,
		// right before GetAtlas is called.
		spineAtlasAsset.materials = new Material[]
		{
			this.Mtr
		};
		spineAtlasAsset.GetAtlas();
		// The previous state lets the NORMAL branch choose between after_damage and after_ko.
		CSPIC.ANM anm = this.anm_id;
		this.anm_id = (CSPIC.ANM)((id >= 9) ? (id - 9) : id);
		this.anm_t = 0;
		// -1 keeps Update from fading track 1 until the next blink completes.
		this.t_mabataki_release = -1f;
		this.meshRenderer.materials = new Material[]
		{
			this.Mtr
		};
		this.charaAnim.ClearState();
		this.charaAnim.skeletonDataAsset = CSPIC.ASpDataAsset[id];
		this.charaAnim.initialSkinName = "default";
		this.charaAnim.loop = true;
		this.charaAnim.timeScale = 1f;
		string anim = "main";
		string emo = string.Empty;
		bool loop = false;
		bool emoloop = false;
		// Reset here; only the NORMAL branch raises it to 3 when a follow-up animation plays.
		this.anm_normal_rep_cnt = 0;
		this.anm_fade_color_level_max = 0.7f;
		// A positive mabataki_dryeye is a running countdown; negating it suspends blinking outside
		// NORMAL, and the NORMAL branch below flips it back.
		if (this.anm_id != CSPIC.ANM.NORMAL && this.mabataki_dryeye > 0f)
		{
			this.mabataki_dryeye = -this.mabataki_dryeye;
		}
		switch (this.anm_id)
		{
		case CSPIC.ANM.NORMAL:
			anim = "yokoyure";
			this.anm_t_fade = 8;
			loop = true;
			this.Mtr.SetColor("_FillColor", MTRX.ColWhite);
			// FORCE_DMG and TO_KO force a follow-up, INITS never gets one, and other types take it
			// from the previous state; coming from DAMAGE, after_damage loops three times before
			// yokoyure.
			if (type == CSPIC.ATYPE.FORCE_DMG)
			{
				this.anm_normal_rep_cnt = 3;
				anim = "after_damage";
			}
			else if (type == CSPIC.ATYPE.TO_KO)
			{
				this.anm_normal_rep_cnt = 3;
				anim = "after_ko";
			}
			else if (type != CSPIC.ATYPE.INITS)
			{
				this.anm_normal_rep_cnt = 3;
				if (anm == CSPIC.ANM.DAMAGE)
				{
					anim = "after_damage";
				}
				else if (anm == CSPIC.ANM.KO)
				{
					anim = "after_ko";
				}
				else
				{
					this.anm_normal_rep_cnt = 0;
				}
			}
			if (this.mabataki_dryeye < 0f)
			{
				this.mabataki_dryeye = -this.mabataki_dryeye;
			}
			break;
		case CSPIC.ANM.GET_T:
			this.anm_t_fade = 12;
			this.Mtr.SetColor("_FillColor", MTRX.cola.Set(4294942585u).C);
			break;
		case CSPIC.ANM.GET_G:
			this.anm_t_fade = 12;
			this.Mtr.SetColor("_FillColor", MTRX.cola.Set(4288085923u).C);
			break;
		case CSPIC.ANM.GET_B:
			this.anm_t_fade = 12;
			this.Mtr.SetColor("_FillColor", MTRX.cola.Set(4288141055u).C);
			break;
		case CSPIC.ANM.GET_ITEM:
			this.anm_t_fade = 14;
			this.Mtr.SetColor("_FillColor", MTRX.cola.Set(4294952179u).C);
			if (type == CSPIC.ATYPE.ITEM_CURE)
			{
				this.charaAnim.initialSkinName = "getitem_2";
			}
			if (type == CSPIC.ATYPE.ITEM_SPEEDUP)
			{
				this.charaAnim.initialSkinName = "getitem_1";
			}
			if (type == CSPIC.ATYPE.ITEM_SHIELD)
			{
				this.charaAnim.initialSkinName = "getitem_3";
			}
			break;
		case CSPIC.ANM.DAMAGE:
			this.anm_fade_color_level_max = 0.7f;
			this.Mtr.SetColor("_FillColor", MTRX.cola.Set(4290014337u).C);
			this.anm_t_fade = 50;
			anim = ((type == CSPIC.ATYPE.TO_KO) ? "main_ko" : anim);
			emo = ((type == CSPIC.ATYPE.TO_KO) ? "dmg_emo2" : "dmg_emo1");
			break;
		case CSPIC.ANM.KO:
			loop = true;
			this.anm_fade_color_level_max = 0.6f;
			this.anm_t_fade = 70;
			this.Mtr.SetColor("_FillColor", MTRX.cola.Set(4286938753u).C);
			// The remainder modulo 40 gives a fresh countdown of 100 to 139 frames for KO.
			this.mabataki_dryeye = (float)(100u + X.xors() % 40u);
			break;
		case CSPIC.ANM.CLEAR:
			loop = true;
			this.anm_fade_color_level_max = 1f;
			// CLEAR restarts the countdown at 140 to 179 frames.
			this.mabataki_dryeye = (float)(140u + X.xors() % 40u);
			this.Mtr.SetColor("_FillColor", MTRX.ColWhite);
			break;
		case CSPIC.ANM.FAILED:
			loop = true;
			this.anm_fade_color_level_max = 1f;
			this.Mtr.SetColor("_FillColor", MTRX.ColWhite);
			emo = ((type == CSPIC.ATYPE.TO_KO) ? "emotion_damaged" : "emotion");
			emoloop = true;
			// Zero halts blinking, since Update only decrements positive values.
			this.mabataki_dryeye = 0f;
			break;
		}
		this.anm_type = type;
		// Initialize(true) rebuilds the animation state, so charaState is fetched again and the
		// handlers are attached to the new state.
		this.charaAnim.Initialize(true);
		this.charaState = this.charaAnim.state;
		this.charaState.SetAnimation(0, anim, loop);
		if (emo != string.Empty)
		{
			this.charaState.SetAnimation(2, emo, emoloop);
			// MixTime 0 starts the emotion track without blending in.
			this.charaState.GetCurrent(2).MixTime = 0f;
		}
		// The time scale was forced to 1 above; re-zeroing it keeps a paused portrait paused, with
		// saved_timescale still holding the value to restore.
		if (this.isPause())
		{
			this.charaAnim.timeScale = 0f;
		}
		this.charaState.Complete += this.animComplete;
		this.charaState.Event += this.animEvent;
		// Starts the tint at full strength; Update fades it over anm_t_fade frames.
		this.Mtr.SetFloat("_FillPhase", this.anm_fade_color_master_level * this.anm_fade_color_level_max);
	}
	/// <summary>
	/// The first Awake prepares the static data; the SkeletonAnimation is added here, before
	/// OnEnable uses it.
	/// </summary>
	private void Awake()
	{
		if (CSPIC.ATextures == null)
		{
			CSPIC.prepareSpineData();
		}
		this.charaAnim = gameObject.AddComponent<SkeletonAnimation>();
		this.meshRenderer = gameObject.GetComponent<MeshRenderer>();
		this.meshRenderer.sortingLayerName = "UI2";
		this.meshRenderer.sortingOrder = 0;
	}
	/// <summary>
	/// Starts in NORMAL with INITS, so no follow-up plays, and schedules the first blink.
	/// </summary>
	public void initS()
	{
		this.anm_id = CSPIC.ANM.NORMAL;
		this.changeAnimSpineData(0, CSPIC.ATYPE.INITS);
		this.cancel_auto_resume = (this.auto_resume = false);
		this.addMabataki();
	}
	/// <summary>
	/// A short wait (7 plus 8 times the draw) is picked when the draw is below mabataki_thresh,
	/// which then drops to 0; otherwise a long wait (50 plus 63 times the draw) is picked and the
	/// threshold steps 0, 0.2, 0.3 and upward, capped at 0.55.
	/// </summary>
	public void addMabataki()
	{
		if (X.XORSP() < this.mabataki_thresh)
		{
			this.mabataki_dryeye = (float)((int)(7f + 8f * X.XORSP()));
			this.mabataki_thresh = 0f;
		}
		else
		{
			this.mabataki_dryeye = (float)((int)(50f + 63f * X.XORSP()));
			this.mabataki_thresh = ((this.mabataki_thresh <= 0f) ? 0.2f : X.Mn<float>(0.55f, this.mabataki_thresh + 0.1f));
		}
		// Stored negative so Update does not count while the blink plays; animComplete flips it
		// back when track 1 finishes.
		this.mabataki_dryeye = -this.mabataki_dryeye;
		// If charaState is not set yet, ClearTrack throws and the method returns with the
		// countdown left suspended.
		try
		{
			this.charaState.ClearTrack(1);
		}
		catch
		{
			return;
		}
		TrackEntry trackEntry;
		// NORMAL and CLEAR blink at full alpha and KO plays pikupiku at 0.45; other states return
		// with the countdown suspended until a state change restores it.
		if (this.anm_id == CSPIC.ANM.NORMAL || this.anm_id == CSPIC.ANM.CLEAR)
		{
			trackEntry = this.charaState.SetAnimation(1, "mabataki", false);
			this.mabataki_dep_alpha = 1f;
		}
		else
		{
			if (this.anm_id != CSPIC.ANM.KO)
			{
				return;
			}
			trackEntry = this.charaState.SetAnimation(1, "pikupiku", false);
			this.mabataki_dep_alpha = 0.45f;
		}
		trackEntry.mixDuration = 5f;
		trackEntry.Alpha = this.mabataki_dep_alpha;
		// Lets animComplete start the release fade again after this blink.
		this.t_mabataki_release = -1f;
	}
	/// <summary>
	/// Completion of track 1 restarts the blink countdown, and the first completion after
	/// addMabataki starts the 14-frame alpha release in Update. Completion of track 0 goes to
	/// animAutoResume. FAILED ignores track 1, so its countdown stays at 0.
	/// </summary>
	private void animComplete(TrackEntry Trk)
	{
		if (Trk.TrackIndex == 1)
		{
			if (this.anm_id == CSPIC.ANM.FAILED)
			{
				return;
			}
			if (this.mabataki_dryeye < 0f)
			{
				this.mabataki_dryeye = -this.mabataki_dryeye;
			}
			if (this.t_mabataki_release < 0f)
			{
				this.t_mabataki_release = 0f;
				return;
			}
		}
		else if (Trk.TrackIndex == 0)
		{
			this.animAutoResume();
		}
	}
	/// <summary>
	/// With repeating set, a finished track 0 is rewound in place. With cancel_auto_resume set,
	/// auto_resume stays true, so Update calls this again every frame until the flag is cleared.
	/// </summary>
	private void animAutoResume()
	{
		if (this.repeating)
		{
			this.auto_resume = false;
			TrackEntry current = this.charaState.GetCurrent(0);
			if (current.IsComplete)
			{
				current.trackTime = 0f;
				return;
			}
		}
		else
		{
			if (this.cancel_auto_resume)
			{
				this.auto_resume = true;
				return;
			}
			this.auto_resume = false;
			// KO, FAILED and CLEAR keep looping.
			if (this.anm_id == CSPIC.ANM.KO || this.anm_id == CSPIC.ANM.FAILED || this.anm_id == CSPIC.ANM.CLEAR)
			{
				return;
			}
			// A star queued by stackGetStar plays first, and only once.
			if (this.star_stack != CSPIC.ANM.NONE)
			{
				this.changeAnimSpineData((int)this.star_stack, CSPIC.ATYPE.DEFAULT);
				this.star_stack = CSPIC.ANM.NONE;
				return;
			}
			// A DAMAGE that led to KO goes on into KO (slot 6).
			if (this.anm_id == CSPIC.ANM.DAMAGE && this.anm_type == CSPIC.ATYPE.TO_KO)
			{
				this.changeAnimSpineData(6, CSPIC.ATYPE.DEFAULT);
				return;
			}
			if (this.anm_id != CSPIC.ANM.NORMAL)
			{
				this.changeAnimSpineData(0, CSPIC.ATYPE.DEFAULT);
				return;
			}
			// The NORMAL loop fires Complete on every pass; starting from 3, the count goes 2, 1,
			// 0, and on the third pass yokoyure replaces the follow-up.
			if (this.anm_normal_rep_cnt > 0)
			{
				if (--this.anm_normal_rep_cnt == 0)
				{
					this.charaState.SetAnimation(0, "yokoyure", true);
				}
			}
		}
	}
	/// <summary>
	/// On the first event of an entry whose AnimationStart is 0, the current track time becomes the
	/// loop start and playback restarts from there.
	/// </summary>
	private void animEvent(TrackEntry Trk, Spine.Event Ev)
	{
		if (Trk.AnimationStart == 0f)
		{
			Trk.AnimationStart = Trk.trackTime;
			Trk.trackTime = 0f;
		}
	}
	/// <summary>
	/// Runs one frame of this component's logic, then has the skeleton update with zero elapsed
	/// time.
	/// </summary>
	public void forceUpdate()
	{
		this.Update();
		this.charaAnim.Update(0f);
	}
	private void Update()
	{
		// The countdown shrinks by the time scale, so it freezes while paused; reaching 0 starts
		// the next blink.
		if (this.mabataki_dryeye > 0f)
		{
			this.mabataki_dryeye -= this.charaAnim.timeScale;
			if (this.mabataki_dryeye <= 0f)
			{
				this.mabataki_dryeye = 0f;
				this.addMabataki();
			}
		}
		// Applied only while anm_t is below anm_t_fade: the base tint times 1 minus X.ZSIN of the
		// elapsed frames.
		if (this.anm_t < this.anm_t_fade)
		{
			this.Mtr.SetFloat("_FillPhase", this.anm_fade_color_master_level * this.anm_fade_color_level_max * (1f - X.ZSIN((float)this.anm_t, (float)this.anm_t_fade)));
		}
		// After a blink completes, track 1's alpha is scaled down from mabataki_dep_alpha over 14
		// time-scaled frames.
		if (this.t_mabataki_release >= 0f && this.t_mabataki_release < 14f)
		{
			TrackEntry current = this.charaState.GetCurrent(1);
			this.t_mabataki_release += this.charaAnim.timeScale;
			current.Alpha = this.mabataki_dep_alpha * (1f - X.ZSIN(this.t_mabataki_release, 14f));
		}
		if (this.auto_resume)
		{
			this.animAutoResume();
		}
		// anm_t counts Update calls since the last state change, and it also counts while paused.
		this.anm_t++;
	}
	/// <summary>
	/// Ignored during DAMAGE and KO. The star plays at once from NORMAL, or from a GET_T, GET_G or
	/// GET_B that has run at least 44 frames; otherwise it is queued, replacing any star already
	/// queued.
	/// </summary>
	public void stackGetStar(CSPIC.ANM _anm_id)
	{
		if (this.anm_id == CSPIC.ANM.DAMAGE || this.anm_id == CSPIC.ANM.KO)
		{
			return;
		}
		if (this.anm_id == CSPIC.ANM.NORMAL || ((this.anm_id == CSPIC.ANM.GET_T || this.anm_id == CSPIC.ANM.GET_G || this.anm_id == CSPIC.ANM.GET_B) && this.anm_t >= 44))
		{
			this.changeAnimSpineData((int)_anm_id, CSPIC.ATYPE.DEFAULT);
			return;
		}
		this.star_stack = _anm_id;
	}
	/// <summary>
	/// _ITEM_BASE maps to the ITEM_CURE skin; other object types only clear the queue.
	/// </summary>
	public void initGetItem(GM.OBJ objtype)
	{
		this.star_stack = CSPIC.ANM.NONE;
		switch (objtype)
		{
		case GM.OBJ._ITEM_BASE:
			this.changeAnimSpineData(4, CSPIC.ATYPE.ITEM_CURE);
			return;
		case GM.OBJ.ITEM_SPEEDUP:
			this.changeAnimSpineData(4, CSPIC.ATYPE.ITEM_SPEEDUP);
			return;
		case GM.OBJ.ITEM_SHIELD:
			this.changeAnimSpineData(4, CSPIC.ATYPE.ITEM_SHIELD);
			return;
		default:
			return;
		}
	}
	/// <summary>
	/// Slot 5 is DAMAGE; with is_ko it plays main_ko and moves on to KO when it ends.
	/// </summary>
	public void initDamage(bool is_ko = false)
	{
		this.star_stack = CSPIC.ANM.NONE;
		this.changeAnimSpineData(5, is_ko ? CSPIC.ATYPE.TO_KO : CSPIC.ATYPE.DEFAULT);
	}
	/// <summary>
	/// Slot 7 is CLEAR and slot 8 is FAILED.
	/// </summary>
	public void initResultAnimation(bool is_cleared, bool is_ko)
	{
		this.star_stack = CSPIC.ANM.NONE;
		this.changeAnimSpineData(is_cleared ? 7 : 8, is_ko ? CSPIC.ATYPE.TO_KO : CSPIC.ATYPE.DEFAULT);
	}
	public void wakeUpFromKo()
	{
		this.star_stack = CSPIC.ANM.NONE;
		this.changeAnimSpineData(0, CSPIC.ATYPE.DEFAULT);
	}
	/// <summary>
	/// Multiplies every _FillPhase value this class writes.
	/// </summary>
	public float anm_fade_color_master_level = 1f;
	public static Texture2D[] ATextures;
	public static TextAsset[] ATxAtlas;
	public static TextAsset[] ATxJson;
	/// <summary>
	/// Shared by all instances; each changeAnimSpineData overwrites the atlas asset's materials
	/// with its own Mtr.
	/// </summary>
	private static SpineAtlasAsset[] ASpAtlasAsset;
	private static SkeletonDataAsset[] ASpDataAsset;
	private MeshRenderer meshRenderer;
	private SkeletonAnimation charaAnim;
	private Spine.AnimationState charaState;
	private CSPIC.ANM anm_id;
	private int anm_t;
	private CSPIC.ATYPE anm_type = CSPIC.ATYPE.DEFAULT;
	/// <summary>
	/// Blink countdown in time-scaled frames: positive counts down, negative is suspended, 0 is
	/// stopped.
	/// </summary>
	private float mabataki_dryeye = 60f;
	private float mabataki_thresh = 0.2f;
	private int anm_t_fade = 30;
	private int anm_normal_rep_cnt;
	/// <summary>
	/// Negative turns the release fade off; from 0 to 14 while it runs.
	/// </summary>
	private float t_mabataki_release = -1f;
	private float anm_fade_color_level_max = 1f;
	private float mabataki_dep_alpha;
	/// <summary>
	/// -1 means not paused; any other value is the time scale to restore.
	/// </summary>
	private float saved_timescale = -1f;
	/// <summary>
	/// Holds at most one queued star; NONE when empty.
	/// </summary>
	private CSPIC.ANM star_stack = CSPIC.ANM.NONE;
	private bool auto_resume;
	public bool cancel_auto_resume;
	public bool repeating;
	public Material Mtr;
	/// <summary>
	/// Values 0 to 15 index the static tables; each V_ value is a for_viewer slot that behaves as
	/// its value minus 9, and _MAX equals the table size of 16.
	/// </summary>
	public enum ANM
	{
		NONE = -1,
		NORMAL,
		GET_T,
		GET_G,
		GET_B,
		GET_ITEM,
		DAMAGE,
		KO,
		CLEAR,
		FAILED,
		V_NORMAL,
		V_GET_T,
		V_GET_G,
		V_GET_B,
		V_GET_ITEM,
		V_DAMAGE,
		V_KO,
		_MAX
	}
	/// <summary>
	/// Track numbers used with charaState: 0 main, 1 blink, 2 emotion.
	/// </summary>
	public enum ANMTRACK
	{
		MAIN,
		MABATAKI,
		EMOT
	}
	public enum ATYPE
	{
		DEFAULT = -1,
		INITS,
		TO_KO,
		ITEM_CURE,
		ITEM_SPEEDUP,
		ITEM_SHIELD,
		FORCE_DMG
	}
}
