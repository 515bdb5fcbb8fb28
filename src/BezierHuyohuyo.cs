/*
 * Scrolls a wavy ribbon sideways and draws it as a chain of cubic Bézier segments into a
 * MeshDrawer. The points are kept in pixel space in ABhi, ordered by x. Each run moves the shared
 * offset shiftx left. While the last point plus shiftx still reaches the right threshold, only
 * redrawMesh runs, and resetPos moves the Transform so the existing mesh slides. Once it falls
 * short, prepare folds shiftx into every point, drops points that scrolled past the left edge, and
 * appends random points until the chain reaches past the threshold again.
 */
using System;
using UnityEngine;
using XX;

public class BezierHuyohuyo {
	public float maxw;
	public float maxh;
	public float xspd;

	MeshDrawer Md;
	Transform Trs;

	float thickness = 1.3f;

	float rpos;
	float shiftx;
	float right_threshold_pixel;
	BezierHuyohuyoItem[] ABhi;

	public BezierHuyohuyo (Transform _Trs, MeshDrawer _Md, float _maxw, float _maxh, float _right_threshold_pixel = 0f) {
		Trs    = _Trs;
		Md     = _Md;
		this.maxw = _maxw;
		this.maxh = _maxh;
		// A threshold of 0 means the chain is grown out to maxw pixels.
		this.right_threshold_pixel = _right_threshold_pixel == 0 ? _maxw : _right_threshold_pixel;

		ABhi  = new BezierHuyohuyoItem[8];
	}

	public void prepare(int time_progress=0) {
		// rpos is the x of the last point. Any pending scroll is folded in here and into each item
		// below, so shiftx can be reset to 0.
		rpos += shiftx;
		BezierHuyohuyoItem l = null;
		int lb = 0;
		for (int i = ABhi.Length-1; i >= 0; i--) {
			BezierHuyohuyoItem It = ABhi[i];
			if (It==null) continue;

			It.x += shiftx;
			// Walking from the end, the first non-null slot is the last point, so lb becomes the
			// point count.
			if (lb==0) {
				lb = i+1;
				l = It;
			}
			// The first point found left of 0 (searching from the right) is kept as the start of
			// the first visible segment. lb is reduced by i so it counts the items left after
			// X.shiftEmpty.
			if (It.x < 0 && i>0) {
				X.shiftEmpty(ABhi, i);
				lb -= i;
				break;
			}
		}
		shiftx = 0;
		if (l!=null) {
			rpos = l.x;
		}

		// The loop always leaves at least two points, because a segment needs both ends. The first
		// point of an empty chain gets vv 0 and so sits exactly at rpos.
		while (rpos < right_threshold_pixel || lb < 2) {
			BezierHuyohuyoItem It = new BezierHuyohuyoItem();
			// Spacing is a random share of maxw. For example, with maxw 100 and X.XORSP() giving
			// 0.5, vv is 62.5 pixels, and ctr_len below scales with that gap.
			float vv = lb==0 ? 0 : maxw * (0.5f + 0.25f * X.XORSP());
			It.x             = rpos + vv;
			It.y_sinpuku     = maxh * (0.30f + 0.20f * X.XORSP());
			It.y_syuuki      = 140f + 200f * X.XORSP();
			It.y_theta_agR   = X.PI2 * X.XORSP();
			It.ctr_len       = vv * (0.32f + 0.20f * X.XORSP());
			It.ctr_agR       = 0.09f * X.PI * X.XORSP();

			if (lb >= ABhi.Length) {
				// Capacity doubles when full, so ABhi can grow past its starting 8 slots.
				Array.Resize(ref ABhi, lb*2);
			}
			ABhi[lb++] = It;
			rpos += vv;
		}

		this.redrawMesh(time_progress);
	}

	public void redrawMesh(int time_progress=0) {
		Md.clear(false);

		BezierHuyohuyoItem Ml = ABhi[0];
		if (Ml==null) return;

		Ml.t += time_progress;
		int len = ABhi.Length;

		float ppu      = IN.ppu;
		// Pixel values are divided by IN.ppu to get mesh units, and dy is the ribbon's thickness
		// in those units.
		float dy       = thickness/ppu;
		// The Transform sits at shiftx/ppu, so mesh x -shiftx/ppu is world x 0. That makes pLeft
		// and pRight the visible left and right edges.
		float pLeft    = -shiftx/ppu;
		float mPos     = right_threshold_pixel - shiftx;
		float pRight   = mPos / ppu;
		for (int i =  1; i < len; i++) {
			BezierHuyohuyoItem It = ABhi[i];
			if (It==null) break;

			It.t += time_progress;
			float bxp  = Ml.x / ppu;
			float byp  = Ml.y / ppu;
			// The start control point lies ctr_len along ctr_agR from Ml. The end control point
			// lies the same way behind It, so neighbouring segments meet with matching tangents.
			float bxc  = (Ml.x + Ml.ctr_len * X.Cos(Ml.ctr_agR)) / ppu;
			float byc  = (Ml.y + Ml.ctr_len * X.Sin(Ml.ctr_agR)) / ppu;
			float exc  = (It.x - It.ctr_len * X.Cos(It.ctr_agR)) / ppu;
			float eyc  = (It.y - It.ctr_len * X.Sin(It.ctr_agR)) / ppu;
			float exp  = It.x / ppu;
			float eyp  = It.y / ppu;

			// One step is taken for every 9 pixels of gap. A 90-pixel gap gives jC 10 and W 0.1,
			// and the last step is forced to t = 1 so the segment ends exactly on It.
			int jC = (int)(X.Abs(It.x - Ml.x)/9);
			float prgx = bxp;
			float prgy = byp;
			float W = 1f/jC;
			float st = W;

			bool is_lineSkipped = false;
			for (int j = 1; j <= jC; j++) {
				if (jC==j) st = 1f;

				float curx = X.BEZIER_I(bxp, bxc, exc, exp, st);
				// Steps left of pLeft emit nothing. When drawing resumes after skipped steps, or
				// at a segment start, the previous top/bottom vertex pair is emitted first so the
				// quad has a left edge.
				if (curx >= pLeft) {
					if (!is_lineSkipped) {
						prgy = X.BEZIER_I(byp, byc, eyc, eyp, st - W);
						Md.Pos(prgx, prgy).Pos(prgx, prgy - dy);
					}

					// These six indices form two triangles between the previous vertex pair and
					// the pair added next.
					Md.Tri(-2).Tri(0).Tri(-1).Tri(0).Tri(1).Tri(-1);

					float rty = X.BEZIER_I(byp, byc, eyc, eyp, st);
					Md.Pos(curx, rty).Pos(curx, rty - dy);
					// Drawing stops after the first step that passes the right edge.
					if (curx > pRight) break;

					is_lineSkipped = true;
					prgy = rty;
				} else {
					is_lineSkipped = false;
				}

				prgx = curx;
				st += W;
			}

			if (It.x > mPos) break;
			Ml = It;
		}

		if (Trs!=null) {
			Md.updateForMeshRenderer(false);
		}
		this.resetPos();
	}

	public void resetPos() {
		if (Trs == null) return;

		Vector3 pos = Trs.position;
		pos.x = shiftx/IN.ppu;
		Trs.position = pos;
	}

	public void run(int fcnt=1) {
		// shiftx only decreases, moving the ribbon left by xspd pixels per frame.
		shiftx -= xspd * fcnt;
		if (shiftx + rpos < right_threshold_pixel) {
			this.prepare();
		} else {
			this.redrawMesh(fcnt);
		}
	}

	public void SetEnabled(bool f) {
		if (f) {
			this.redrawMesh();
		} else {
			Md.clear(false);
		}
	}
}
