/*
 * Draws four copies of one MTRX.ADotKira sprite at 3x scale in a row near the right edge of the
 * screen. It moves to the next sprite every 20 game frames and wraps around the array.
 */
using PixelLiner;
using UnityEngine;
using XX;

public class SandDrawTexture : MonoBehaviour {
	public Color32 Col;
	private Sprite[] ATex;

	public SandDrawTexture () {}
	public void Start() {}

	public void OnRenderObject() {
	}
	public void Update() {
		int tt = GM.gamet / 20;
		this.ATex = MTRX.ADotKira;
		Sprite AAT = this.ATex [tt % this.ATex.Length];

		DTX.Lay (0);
		for (int i = 0; i < 4; i++) {
			DTX.G.DrawCenScaled (Screen.width - 540 + 40 * i, Screen.height / 2 - 40, 3f, 3f , AAT);
		}
	}

	// sprite の UVを引っ張ってくる
	public static Rect textureRectToSourceRect(Texture2D Tx, Rect Rc) {
		// Divides a pixel rectangle by the texture size to get UV fractions; for example, x = 32
		// on a 128-wide texture gives 0.25.
		return new Rect (
			Rc.x / Tx.width,
			Rc.y / Tx.height,
			Rc.width / Tx.width,
			Rc.height / Tx.height
		);
	}
}
