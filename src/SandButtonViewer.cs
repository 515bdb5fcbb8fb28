/*
 * Drives an aBtnMeter in a test scene. Start creates a scroll box child sized to 65% of the screen
 * and places it inside this transform. Update does nothing until MTRX is prepared and the button
 * has a skin. It then registers a change callback once and applies the title sprite named by
 * title.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using XX;

[RequireComponent(typeof(aBtnMeter))]
public class SandButtonViewer : MonoBehaviour {
	private aBtnMeter Btn;
	private ButtonSkin Skin;
	private MultiMeshRenderer MMRD;
	private RankStar Rs;
	private SORT<int> Sorter;
	public string title = "backtotitle";

	GameObject GobScroll;
	ScrollBox SCR;

	public SandButtonViewer () {}

	public void Start() {
		if(MTR.preparedG == false)
			MTR.initG ();

		// Content の作り方
		GobScroll	= IN.CreateGob (this, "_scroll");
		SCR			= GobScroll.AddComponent<ScrollBox> ();
		this.Sorter = new SORT<int> ((SORT<int>.FnSort)X.FnSortIntager);
		this.Btn 	= this.GetComponent<aBtnMeter> ();

		SCR.WHAllPx (Screen.width * 0.65f, Screen.height * 0.65f, 2400, 1000).AssignToInnerAt (this.transform, new Vector2(20f / IN.ppu, 20f/IN.ppu));
	}
	public void Update() {
		if (title == string.Empty || MTRX.prepared == false)
			return;
		// A null Skin also serves as the one-time flag: the callback is registered only on the
		// frame the skin is first found.
		if (Skin == null) {
			Skin = this.Btn.Skin;
			if (Skin == null) return;
			this.Btn.addChangedFn (this.fnChangedValue);
		}
		// This check repeats every frame while the skin title differs. An empty title makes Update
		// return at its first check.
		if (Skin.title != title) {
			Sprite Tmp = MTRX.getButtonTitleSprite (title);
			if (Tmp == null) { title = string.Empty; return; } // 設定ターゲットがSpriteが見つからなくなった場合は、元の設定を消しておく
			Skin.setTitle (title);
		}
	}
	bool fnChangeCheck(aBtn B) {
		B.SetChecked (!B.isChecked (), true);
		X.dl (B.isChecked () ? "checked" : "unchecked");
		return true;
	}
	bool fnChangedValue(aBtnMeter B, float pre, float post) {
		return true;
	}
}
