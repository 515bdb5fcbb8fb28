/*
 * Draws two thin rings with additive blending, centred on this object. Each frame, each ring is
 * squashed horizontally by the absolute cosine of one phase and rotated by another. Its colour
 * swings between color and color2 on a third phase. The two rings use different periods and random
 * start phases from Start, so they drift out of step.
 */
using UnityEngine;
using XX;

[RequireComponent(typeof(MultiMeshRenderer))]
public class CircleRotateDrawer : MonoBehaviour {
	public float radius_pixel = 54.0f;
	public Color32 color;
	public Color32 color2;

	float start_ang01_x1;
	float start_ang01_y1;
	float start_ang01_x2;
	float start_ang01_y2;
	float start_ang01_color1;
	float start_ang01_color2;
	
	MultiMeshRenderer MMRD;
	MeshDrawer Md1;
	MeshDrawer Md2;

	void Start() {
		MMRD = this.GetComponent<MultiMeshRenderer>();
		Md1  = MMRD.Make(MTRX.cola.White().C, BLEND.ADD, null);
		Md2  = MMRD.Make(MTRX.cola.White().C, BLEND.ADD, null);

		start_ang01_x1 = X.XORSP();
		start_ang01_y1 = X.XORSP();
		start_ang01_x2 = X.XORSP();
		start_ang01_y2 = X.XORSP();
		start_ang01_color1 = X.XORSP();
		start_ang01_color2 = X.XORSP();
	}

	void Update() {
		Md1.clear(false);
		Md1.Col = MTRX.cola.Set(color).blend(color2, 0.5f + 0.5f * X.Cos0(start_ang01_color1 + IN.totalframe / 193f)).C;
		Md1.Scale(X.Abs(X.Cos0(start_ang01_x1 + IN.totalframe / 277f)), 1f);
		Md1.Rotate01(start_ang01_y1 + IN.totalframe / 386f);
		// The last argument sets the inner radius 2 pixels inside the outer one. With radius 54 it
		// is 52/54 of it, which gives a 2-pixel line.
		Md1.CircleB(0, 0, radius_pixel, 0, 0, (radius_pixel-2)/radius_pixel);

		Md2.clear(false);
		Md2.Col = MTRX.cola.Set(color).blend(color2, 0.5f + 0.5f * X.Cos0(start_ang01_color2 + IN.totalframe / 174f)).C;
		Md2.Scale(X.Abs(X.Cos0(start_ang01_x2 + IN.totalframe / 248f)), 1f);
		Md2.Rotate01(start_ang01_y2 + IN.totalframe / 353f);
		Md2.CircleB(0, 0, radius_pixel, 0, 0, (radius_pixel-2)/radius_pixel);

		Md1.updateForMeshRenderer(false);
		Md2.updateForMeshRenderer(false);
	}
}
