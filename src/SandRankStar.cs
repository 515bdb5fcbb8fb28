/*
 * Plays a timed "failed" image animation on one mesh, with frame counter t advancing once per
 * Update after MTR graphics are ready. Frame 0 binds the image texture and creates the Quaker. Up
 * to frame 18 the image shrinks to normal size while its color blends in and the radial blur blend
 * drops. It then shakes by the Quaker offset. From frame 66 it tilts and slides down off the
 * screen.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using XX;

public class SandRankStar : MonoBehaviour {
	private MultiMeshRenderer MMRD;
	private RankStar Rs;
	public int rank;
	private SORT<int> Sorter;
	private Material Mtr;
	private int t;
	private MeshDrawer Md;
	private Quaker Qu;

	/// <summary>
	/// These constants are the frame boundaries of the phases: appearance ends at 18, the shake
	/// ends at 48, and the fall starts at 66. quake_t is not read in this class.
	/// </summary>
	const int failed_anim_appear_t = 18;
	const int quake_t = 30;
	const int failed_anim_qt = 48;
	const int failed_fall_t = 66;

	public SandRankStar () {}

	public void Start() {
		this.MMRD	= this.gameObject.AddComponent<MultiMeshRenderer>();
		this.Mtr	= new Material(Shader.Find("Renvatia/ShaderBlurRadialGDT"));
		this.Md		= this.MMRD.Make (this.Mtr);
	}

	public void Update() {
		if (MTR.preparedG == false) return;
		if (this.t == 0) {
			this.Mtr.SetTexture("_MainTex", MTR.ImgUiFailed.texture);
			this.MMRD.setMaterial (this.Md, this.Mtr);
			this.Md.initForImg (MTR.ImgUiFailed);
			Qu = new Quaker (null);
		}
		this.Md.Identity ();
		this.Md.Rotate (XX.X.PI2 * 0.016666668f);

		if (this.t <= failed_anim_appear_t) {
			this.Md.Col = MTRX.cola.White().blend(0xff000000, X.ZLINE(t, failed_anim_appear_t)).C;
			// Scale is 1 + 5 × (1 − appearance progress), so the image grows larger the earlier
			// the frame.
			float W = 1 + (1 - X.ZLINE (this.t, failed_anim_appear_t)) * 5;
			this.Mtr.SetFloat ("_Blend", 1 - X.ZSINV (this.t, failed_anim_appear_t) * 0.6f);
			this.Md.DrawScaleGraph (0f, 0f, W, W , null);
			if (this.t == failed_anim_appear_t) {
				this.Md.updateForMeshRenderer ();
				// The vibration lasts failed_anim_qt − failed_anim_appear_t, which is 30 frames.
				Qu.Vib (12, failed_anim_qt - failed_anim_appear_t,3f, 0);
			}
		}
		else
		if (this.t < failed_fall_t) {
			// qt counts from 3 frames after the appearance ends, and the quaker advances every
			// third frame. While qt is negative or t is past 48, the frame only increments t and
			// skips drawing and the mesh update.
			int qt = t - failed_anim_appear_t - 3;
			if (qt % 3 == 0) Qu.run (3);
			if (qt < 0 || t > failed_anim_qt) {
				this.t++;
				return;
			}
							
			// At qt 0 (t = 21) the mesh switches to white color and a multiply blend material for
			// the shake phase.
			if (qt == 0) {
				this.Md.Col = MTRX.cola.White ().C;
				this.MMRD.setMaterial (this.Md, MTRX.blend2Mtr (BLEND.MUL, MTR.ImgUiFailed));
			}
			this.Md.Translate (Qu.x, Qu.y);
			this.Md.DrawScaleGraph (0f, 0f, 1f, 1f , null);
		} else {
			// tt counts frames from the start of the fall; the rotation and the downward offset
			// are both eased over tt.
			int tt = t - failed_fall_t;
			this.Md.Rotate01 (0.06f * X.ZCOS (tt - 5, 50));
			this.Md.Translate (0, -Screen.height * (-0.1f * X.ZSIN (tt, 28) + 1.2f * X.ZPOW (tt - 4, 49)) / IN.ppu);
			this.Md.DrawScaleGraph (0f, 0f, 1f, 1f , null);
		}	
		this.Md.updateForMeshRenderer ();
		this.t++;
	}
}
