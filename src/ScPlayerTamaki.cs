/*
 * Supplies this character's movement, stagger and KO tuning, converting speeds through GM.xspeed
 * and GM.yspeed, and then runs the base Start.
 */
using PixelLiner.PixelLinerLib;
using XX;

public class ScPlayerTamaki : ScPlayer {
	public ScPlayerTamaki() {}

	protected override void Start() {
		this.gravity			= GM.yspeed(0.29f);
		this.gravity_fast		= GM.yspeed(0.63f);

		this.xspdmax			= GM.xspeed(6f);
		this.xspdmax_fast		= GM.xspeed(10f);

		this.xax				= GM.xspeed(0.8f);
		this.xax_fast			= GM.xspeed(2.8f);
		this.xaxfl				= GM.xspeed(0.2f);
		this.xaxfl_fast			= GM.xspeed(2.8f);

		this.dmgstan = 53;
		this.dmgstan_ko = 41;

		// Outside endless mode a KO lasts 400 frames and recovers to 75 HP.
		this.kostan = 400;
		this.korecover = 75;
		this.korecover_by_click = 2;
		this.korecovercount_by_click = 30;
		this.yjumpmax			= GM.yspeed(-8.2f);
		this.yjumpmax_fast		= GM.yspeed(-13f);

		this.yspdmax			= GM.yspeed(9f);
		this.yspdmax_fast		= GM.yspeed(16f);
		this.yspdstart			= GM.yspeed(-20f);
		this.yspdfin			= GM.yspeed(-3.3f);

		// This call must come last, because initS calls fineGravity, which reads the gravity
		// fields set above.
		base.Start ();
	}
}
