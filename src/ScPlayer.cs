/*
 * Controls the player character. run() advances one frame of a state machine over NORMAL, DAMAGE,
 * KO and CLEAR, with t_state counting frames in the current state. Subclasses fill the protected
 * movement fields before base Start calls initS. run reads keyboard input, writes the Rigidbody2D
 * velocity, clamps the x position, and ticks the invulnerability, speed-up and tint timers.
 * initGetStar and initDamage handle pickups and hits, changing score, HP, UI and effects through
 * GM. Ground contact is tracked by collision callbacks on objects tagged "Ground".
 */
using UnityEngine;
using PixelLiner;
using PixelLiner.PixelLinerLib;
using XX;

public class ScPlayer : MonoBehaviour {
	public enum CSST : int {NORMAL = 0, DAMAGE, KO, CLEAR}
	public enum CSMAX : int { HP = 100, T_DAMAGE=130}
	/// <summary>
	/// A value of ±1 means a direction is held, and ±2 means it was freshly pressed, which the
	/// opposite held key cannot override; 0 means no input.
	/// </summary>
	private int move_aim;
	private int hp=100;
	private bool is_on_ground;
	private int jump_pushing;
	protected float gravity; protected float gravity_fast;
	protected float xspdmax; protected float xspdmax_fast; 
	/// <summary>
	/// With no input, a horizontal speed below xspd_min_thresh snaps to zero.
	/// </summary>
	protected float xax; protected float xax_fast; protected float xaxfl; protected float xaxfl_fast; protected float xspd_min_thresh = 0.00021875f; 
	protected int dmgstan; protected int dmgstan_ko;
	public int kostan;
	protected int korecover;
	protected int korecover_by_click;
	protected int korecovercount_by_click;
	protected float yjumpmax; protected float yjumpmax_fast;
	protected float yspdmax; protected float yspdmax_fast;
	protected float yspdstart;
	protected float yspdfin;
	/// <summary>
	/// The number of frames a held jump keeps the vertical speed at its jump value.
	/// </summary>
	static int JUMP_PUSH_F = 9;
	/// <summary>
	/// The value is −1 while speed-up is inactive; otherwise it counts frames since pickup, and
	/// speed-up ends at 420.
	/// </summary>
	private int t_speedup;
	/// <summary>
	/// Invulnerability frames; damage applies only when this is 0.
	/// </summary>
	private int t_nodamage;
	private int t_nogetitem;
	/// <summary>
	/// Frames left in the post-hit color fade, counted down inside fineSpriteColor.
	/// </summary>
	private int t_damageafter;
	private MeshFilter MyPxlMeshFilter;
	PxlCharaAnimator Anm;
	Rigidbody2D R2D;
	private CSST state;

	[SerializeField]
	private int t_state;


	private void Awake() {
		this.Anm	= this.GetComponent<PxlCharaAnimator> ();
		this.R2D	= this.GetComponent<Rigidbody2D> ();
		// Registers the component, its body and its animator with IN's pause handling.
		IN.AssignPauseable (this);
		IN.AssignPauseable (this.R2D);
		IN.AssignPauseable (this.Anm);
	}

	protected virtual void Start() {
		this.initS();
	}
	public void initS() {
		this.state		= CSST.NORMAL;
		this.t_state	= 0;
		this.hp			= 100;
		this.jump_pushing			= 0;

		Anm.setPose("stand", -1);
		Anm.setAim(AIM.R, -1);
		this.transform.position		= new Vector3 (0f, -0.3f, 0f);
		this.R2D.velocity				= Vector3.zero;
		// Setting this to 1 blocks damage until the first run() brings it to 0.
		this.t_nodamage	= 1;
		this.t_speedup	= -1;

		this.is_on_ground				= false;
		this.t_nogetitem	= 0;
		this.t_damageafter	= 0;
		// Cleared here and fetched again at the next speed-up pickup.
		this.MyPxlMeshFilter= null;

		this.fineGravity ();
		this.fineSpriteColor ();
	}
	public void fineGravity() {

		// Picks fast or normal gravity depending on whether speed-up is active. It must be called
		// again whenever t_speedup switches on or off, as happens at pickup and at expiry.
		this.R2D.gravityScale = (this.t_speedup >= 0 ? - this.gravity_fast : -this.gravity) * 60;
	}
	public void run() {
		Vector2 velo = this.R2D.velocity;
		bool spup = this.t_speedup >= 0;

		// Bounds vertical speed from below, using yspdmax_fast during speed-up.
		velo.y		= XX.X.Mx(velo.y, spup ? this.yspdmax_fast : this.yspdmax);

		switch (this.state) {
		case CSST.NORMAL:
			// Landing after the stage is cleared stops horizontal motion and enters CLEAR.
			if (this.is_on_ground && GM.isStageCleared()) {
				velo.x = 0;
				this.changeState (CSST.CLEAR);
				break;
			}
			if (this.isRightOn () || this.isLeftOn ()) {
				// The ±2 checks keep a fresh press in one direction from being overridden by the
				// other key still held.
				if (this.isRightOn () && this.move_aim != -2) {
					this.move_aim = 1;
				}
				if (this.isLeftOn () && this.move_aim != 2) {
					this.move_aim = -1;
				}
			} else {
				this.move_aim = 0;
			}
			if (this.isRightPushDown ()) {
				this.move_aim = 2;
			}
			if (this.isLeftPushDown ()) {
				this.move_aim = -2;
			}
			// Releasing the freshly pressed key drops ±2 back to ±1.
			if (this.isLeftUp () && this.move_aim == -2) this.move_aim = -1;
			if (this.isRightUp () && this.move_aim == 2) this.move_aim = 1;

			// A jump can start only from the ground.
			if (this.is_on_ground && this.isTopPushDown ()) {
				this.jump_pushing = JUMP_PUSH_F;
				SND.play ("foot_jump");
			}

			// While the counter is positive, velo.y is set to jump speed each frame, so holding
			// jump longer, up to 9 frames, gives a higher jump. Releasing jump sets the counter to
			// −1 at once.
			if (this.jump_pushing > 0) {
				this.is_on_ground = false;
				if (!this.isTopOn ()) {
					this.jump_pushing = -1;
				} else
					jump_pushing--;
			}

			float xs = velo.x;

			// Falling faster than this, for example after walking off a ledge, clears the ground
			// flag.
			if (velo.y < -0.06f) this.is_on_ground = false;

			if (this.move_aim == 0) {
				// With no input, speed decays by a factor of 0.7 each frame, so 0.01 becomes
				// 0.007, then 0.0049, and so on until it falls under the threshold and becomes 0.
				xs		= X.Abs (xs) < this.xspd_min_thresh ? 0 : xs * 0.7f;
			} else {
				// X.VALWALK moves the speed toward ±xspdmax by steps of xax, taking the sign from
				// the direction of move_aim.
				xs = X.VALWALK(xs, (spup ? this.xspdmax_fast: this.xspdmax) * X.MPF(this.move_aim > 0), spup ? this.xax_fast : this.xax);
			}

			velo.x = xs;

			// ジャンプ開始とジャンプ中
			if (this.jump_pushing > 0) {
				velo.y = spup ? this.yjumpmax_fast : this.yjumpmax;
			} else if (this.isTopUp() && velo.y > this.yspdfin) {
				velo.y = this.yspdfin;
			}

			if (!this.is_on_ground) {
				Anm.setPose(velo.y > 0 ? "jump": "fall", -1);
			} else{
				// A speed under 0.6 shows the stand pose even while the player is still sliding.
				Anm.setPose((X.Abs(xs) < 0.6f) ? "stand": "run", -1);
			}
			if (this.move_aim != 0) {
				Anm.setAim((this.move_aim > 0) ? AIM.R: AIM.L, 0);
			}

			break;
		case CSST.DAMAGE:
			// The invulnerability timer is held at 100 throughout DAMAGE, so its countdown starts
			// only after the player leaves the state.
			this.t_nodamage = (int)CSMAX.T_DAMAGE - 30;
			if (X.Abs (velo.x) > 0.046875f) {
				velo.x *= 0.87f;
			}

			if (this.is_on_ground) {
				velo.x *= 0.8f;
				// With zero HP the player enters KO after dmgstan_ko frames; otherwise the player
				// returns to NORMAL after dmgstan frames. Both timers wait for landing.
				if (this.isKO () && this.t_state >= this.dmgstan_ko)
					this.initKO ();
				else
				if (this.t_state >= this.dmgstan) {
					this.changeState (CSST.NORMAL);
				}
			}
			break;

		case CSST.KO:
			// In endless mode a KO never recovers here; in other modes it ends after kostan
			// frames.
			if (this.t_state >= this.kostan && !GM.isEndless()) {
				this.quitKO ();
			}
			if (this.t_state == 35) {
				SND.play ("kostart");
			}
			break;

		case CSST.CLEAR:
			// CLEAR waits for landing. The first grounded frame sets the clear pose, and after
			// that stars spawn every 15 frames.
			if (this.is_on_ground == false)
				break;
			velo.x = 0;
			if (Anm.pose_title != "clear")
				Anm.setPose ("clear", -1);
			else {
				if (this.t_state % 15 == 0) {
					Vector3 v = this.transform.position;
					GM.EF.PtcN ("clear_star", v.x, v.y, 0f, 0, 30);
					GM.EF.PtcN ("clear_star2", v.x, v.y, 0f, 0, 34);
				}
			}
			break;
		}

		this.R2D.velocity	= velo;

		// The x position is clamped to ±6.875 only on frames with horizontal velocity.
		if (velo.x != 0) {
			Vector3 ap = this.transform.position;
			ap.x	= X.MMX (-6.875f, this.transform.position.x, 6.875f);
			this.transform.position	= ap;
		}

		// The color is recomputed only while invulnerability or the post-hit tint is active.
		if (this.t_nodamage > 0) {
			this.t_nodamage--;
			this.fineSpriteColor ();
		}
		else if (this.t_damageafter > 0) this.fineSpriteColor ();

		if (this.t_speedup != -1) {
			// After 420 frames of speed-up, the afterimage is stopped and normal gravity is
			// restored.
			if ((this.t_speedup += 1) >= 420) {
				this.t_speedup = -1;
				GM.SpdUpImage.quitAfterImage ();
				fineGravity ();
			}
		}
		this.t_state++;
	}
	/// <summary>
	/// t_state restarts at 0 unless _noresetframe is true.
	/// </summary>
	public void changeState(CSST st, bool _noresetframe = false) {
		this.state = st;
		if (_noresetframe == false) this.t_state = 0;
	}

	/// <summary>
	/// Builds a color in the shared MTRX.cola and copies it to the animator. During DAMAGE the
	/// color blends through two reds toward pale by frame 24. Otherwise, each call lowers
	/// t_damageafter and fades from pale to white over 130 frames. In the first of every three
	/// 3-frame blocks a 30% dark red is mixed in. Outside DAMAGE, invulnerability blinks the alpha
	/// to 140 on odd 6-frame blocks.
	/// </summary>
	public void fineSpriteColor() {
		if (this.t_damageafter > 0) {
			bool ow1 = true;
			if (state == CSST.DAMAGE) {
				if (this.t_state <= 4) {
					MTRX.cola.Set (168f, 62f, 62f, 255f).blend (197f, 41f, 41f, 255f, this.t_state / 4f);
				} else
					if (this.t_state <= 24) {
					MTRX.cola.Set (197f, 41f, 41f, 255f).blend (216f, 206f, 206f, 255f, X.ZSIN (this.t_state, 20f));
				} else {
					MTRX.cola.Set (216f, 206f, 206f, 255f);
				}
			} else
			if (this.t_damageafter > 0) {
				this.t_damageafter--;
				MTRX.cola.Set (216f, 206f, 206f, 255f).blend (255f, 255f, 255f, 255f, 1f - X.ZCOS (this.t_damageafter, 130));
			}
			else { ow1 = false; MTRX.cola.Set (255f, 255f, 255f, 255f); }
			if (ow1 && this.t_state / 3 % 3 == 0) {
				MTRX.cola.blend (130f, 0f, 0f, 255f, 0.3f);
			}
		}
		else MTRX.cola.White ();
		if (this.state != CSST.DAMAGE && this.t_nodamage > 0 && this.t_state / 6 % 2 == 1) {
			MTRX.cola.setA (140f);
		}
		Anm.color = MTRX.cola.C;
	}

	/// <summary>
	/// Returns false, with no effect, while the player is KO; otherwise it returns true. Large
	/// stars give their drop item's score and may move the clock back by timeRecover.
	/// </summary>
	public bool initGetStar(DropObject Dob) {
		if (this.isKO())
			return false;
		Vector3 AP = Dob.transform.position;

		DropItem Dt = Dob.getDropItem ();
		if (Dob.objtype == GM.OBJ.STARL) {
			GM.addScore (Dt.starLScore);
			GM.addStarCount (1);

			if (GM.isEndless())
				GM.UiCntData.AddStarRightCount (1);

			GM.EF.setE("score_digit", AP.x, AP.y, 100, Dt.starLScore, 2);
			GM.EF.PtcST ("get_star_l", AP.x, AP.y);
			GM.Gbg.setEGbg ("get_star_l", AP.x, AP.y, 0f, 0, 0, true);
			if (Dt.timeRecover > 0f) {
				GM.UiClock.addval(-Dt.timeRecover, true);
			}
		}
		else if (Dob.isStar())
        {
            // Star points are checked in order: dropped 100, high 800, middle-high 500, low 1000,
            // and anything else counts as middle for 300. A dropped star scores 100 even if it is
            // also high.
            int pts = 0;

            if (Dob.isDropped()) {
                GM.CsPic.stackGetStar (CSPIC.ANM.GET_B);
                GM.UiKiraCon.add(GM.STARPOS.DROPPED);
                pts = 100;
            }
            else if (Dob.isHigh()) {
                GM.CsPic.stackGetStar(CSPIC.ANM.GET_T);
                GM.UiKiraCon.add(GM.STARPOS.HIGH);
                pts = 800;
            }
            else if (Dob.isMiddleHigh())
            {
                GM.CsPic.stackGetStar(CSPIC.ANM.GET_G);
                GM.UiKiraCon.add(GM.STARPOS.MIDDLEHIGH);
                pts = 500;
            }
            else if (Dob.isLow()) {
                GM.CsPic.stackGetStar(CSPIC.ANM.GET_B);
                GM.UiKiraCon.add(GM.STARPOS.LOW);
                pts = 1000;
            }
            else
            {
                GM.CsPic.stackGetStar(CSPIC.ANM.GET_G);
                GM.UiKiraCon.add(GM.STARPOS.MIDDLE);
                pts = 300;
            }

            // 得点処理
            GM.addScore(pts);
            GM.EF.setE("score_digit", AP.x, AP.y, 50, pts, 2);

            // HP回復処理
            this.hp = X.MMX(0, this.hp + Dob.hpplus, 100);
            GM.UiHpGage.setHp(this.hp, true);

            // ノーマルスターの場合は特に何もないけど、特別なエフェクトを使う
            GM.EF.PtcST("get_star", AP.x, AP.y);

			GM.addStarCount(1);

			// 統合回数にカウント
			if (GM.isEndless ())
				GM.UiCntData.AddStarRightCount (1);

			if (Dt.timeRecover > 0f) {
				GM.UiClock.addval(-Dt.timeRecover, true);
			}
		}
        else
        {
			// Items other than stars either restore full HP, start the 420-frame speed-up with an
			// afterimage and faster gravity, or start a shield.
			GM.CsPic.initGetItem (Dob.objtype);
			switch (Dob.objtype) {
			case GM.OBJ._ITEM_BASE: // 回復
				this.hp = 100;
                GM.UiHpGage.setHp(this.hp, true);
                GM.EF.PtcST ("get_item_cure", AP.x, AP.y);
				break;
			case GM.OBJ.ITEM_SPEEDUP: // スピードアップ
				GM.EF.PtcST ("get_item_spdup", AP.x, AP.y, 6.46875f, -2.53125f);
				this.t_speedup = 0;
				if (this.MyPxlMeshFilter == null){
					this.MyPxlMeshFilter = this.GetComponent<MeshFilter>();
				}
				GM.SpdUpImage.initAfterImage (this.MyPxlMeshFilter, this.transform, this.Anm.getCurrentTexture());
				this.fineGravity ();
				break;
			case GM.OBJ.ITEM_SHIELD: // シールド
				GM.EF.PtcST ("get_item_shield", AP.x, AP.y);
				GM.Stt.shieldInit ();
				// The ground effect for the shield starts only if one is not already running.
				if (GM.EF.getRunningPtcST ("get_item_shield_ground") == null) {
					GM.EF.PtcST ("get_item_shield_ground", AP.x, AP.y, GM.underpos);
				}
				break;
			}
		}
        return true;
	}

    // ダメージを与える。
	public bool initDamage(float dmgx, int dmgval){
		// dmgx is the x position of the damage source, and the player is knocked away from it. The
		// call does nothing and returns false while the player is invulnerable or at zero HP.
		if (this.canApplyDamage () == false) return false;

		this.jump_pushing = 0;
		this.changeState (CSST.DAMAGE);
		Vector2 AP = this.transform.position;
		Vector2 velo = this.R2D.velocity;

		// When airborne, the player is dropped 0.28125 units and given a new downward speed that
		// includes a random part.
		if (this.checkFalling ()) {
			AP.y -= 0.28125f;
			velo.y = GM.yspeed(-1.1f - X.XORSP() * 3f);
		}

		GM.Qu.Vib (13f, 8, -1f, 0).SinV (22f, 70, 0f, 0);
		this.t_nodamage		= (int)CSMAX.T_DAMAGE - 30;
		// Knockback is 15 units to the right when the player is right of dmgx, otherwise to the
		// left. The position is also pushed by three frames of that velocity and clamped to
		// ±6.875.
		velo.x				= GM.xspeed(15f * X.MPF(AP.x > dmgx));
		AP.x				= X.MMX (-6.875f, AP.x + (velo.x * 3f) / 60f, 6.875f);
		this.transform.position	= AP;
		this.R2D.velocity	= velo;
		// dmgval is added to HP, so a negative value lowers it, and the result is clamped to the
		// range 0 to 100.
		this.hp				= X.MMX(0, this.hp + dmgval, 100);
		GM.UiHpGage.setHp (this.hp, true);
		GM.Stt.hitBombCount++;
		SND.play ("bomb");

		string animkey = this.isKO () ? "damage_ko": "damage";
		// Facing left while knocked right, or facing right while knocked left, uses the plain
		// pose; other cases use the "_back" variant.
		this.Anm.setPose (this.Anm.pose_aim == AIM.L == (velo.x > 0) ? animkey: animkey + "_back", -1);
		if (this.isKO()) this.t_nogetitem = 2;
		GM.CsPic.initDamage (this.isKO());
		this.t_damageafter	= 130;
		this.fineSpriteColor ();
		return true;
	}
	/**
	 * KOするだけ
	 */
	public void initKO() {
		GM.Stt.kocount++;
		this.changeState (CSST.KO);
		if (GM.isEndless()) {
			GM.EF.setE ("stage_blackin", 0, 0, 0, 200, 40);
			this.Anm.setPose ("kodown", -1);
		} else {
			this.Anm.setPose ("ko", -1);
			GM.UiHpGage.initKO (this.kostan);
		}
	}
	/// <summary>
	/// Recovery restores HP to korecover and grants 100 frames of invulnerability.
	/// </summary>
	public void quitKO() {
		this.changeState (CSST.NORMAL);
		this.t_nodamage = 100;
		this.hp = this.korecover;
		GM.UiHpGage.setHp (this.hp, false);
		this.Anm.setPose ("stand", -1);
		GM.CsPic.wakeUpFromKo ();
		SND.play ("koend");
	}

	/// <summary>
	/// Zero HP already counts as KO during the damage stagger, before the state changes.
	/// </summary>
	public bool isKO() {
		return this.hp <= 0 || this.state == ScPlayer.CSST.KO;
	}
	public bool isDamageOrKo() {
		return this.isKO () || this.state == ScPlayer.CSST.DAMAGE;
	}
	public bool checkFalling() {
		return !this.is_on_ground;
	}
	public bool canApplyDamage() {
		return (false || this.hp > 0 && this.t_nodamage == 0);
	}
	/// <summary>
	/// Each input helper combines the arrow keys with WASD; the jump helpers also accept Z, X and
	/// C.
	/// </summary>
	bool isLeftOn(){
		return IN.isLeftOn () || IN.isAOn () ;
	}
	bool isRightOn(){
		return IN.isRightOn () || IN.isDOn ();
	}
	bool isLeftPushDown(){
		return IN.isLeftPushDown() || IN.isAPushDown();
	}
	bool isRightPushDown() {
		return IN.isRightPushDown () || IN.isDPushDown();
	}
	bool isTopOn() {
		return IN.isTopOn() || IN.isWOn() || IN.isZOn() || IN.isXOn() || IN.isCOn();
	}
	bool isTopUp() {
		return IN.isTopUp() || IN.isWUp() || IN.isZUp() || IN.isXUp() || IN.isCUp();
	}
	bool isTopPushDown() {
		return IN.isTopPushDown () || IN.isWPushDown() || IN.isZPushDown() || IN.isXPushDown() || IN.isCPushDown();
	}
	bool isLeftUp () {
		return IN.isLeftUp () || IN.isAUp ();
	}
	bool isRightUp() {
		return IN.isRightUp () || IN.isDUp ();
	}

	// 地面と衝突イベント
	void OnCollisionEnter2D(Collision2D col){
		// The foot_fall sound plays only when the ground flag changes from false to true.
		if(col.gameObject.tag == "Ground" && this.is_on_ground == false){
			this.is_on_ground = true;
			SND.play ("foot_fall");
		}
	}

	/// <summary>
	/// Stay also sets the flag, because run clears it on jumps and fast falls while the contact may
	/// still be ongoing.
	/// </summary>
	void OnCollisionStay2D(Collision2D col){
		if(col.gameObject.tag == "Ground" && this.is_on_ground == false){
			this.is_on_ground = true;
			SND.play ("foot_fall");
		}
	}

	/// <summary>
	/// Returns 0 unless the player is KO in endless mode. In that case it returns X.ZSIN of t_state
	/// over the first 180 frames, then 2.
	/// </summary>
	public float isKOendStage() {
		return GM.isEndless () && this.isKO () ? (this.t_state <= 180 ? X.ZSIN (this.t_state, 180) : 2f) : 0;
	}
}
