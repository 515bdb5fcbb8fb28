/*
 * Each frame draws one animated striped rectangle in the green color set at Start, and pushes it
 * to the mesh renderer. The stripe phase comes from X.ANMP on IN.totalframe with a 40-frame
 * period.
 */
using UnityEngine;
using XX;
public class SandStripedCircle : MonoBehaviour {
	private MultiMeshRenderer MMRD;
	private MeshDrawer Md0;
	public SandStripedCircle() {}

	public void Start() {
		this.MMRD = this.gameObject.AddComponent<MultiMeshRenderer> ();
		this.Md0 = this.MMRD.Make (MTRX.cola.Set(0xff92ffb5).C);
	}

	public void Update() {
		this.Md0.StripedRectBL (-120f, -40f, 240f, 40f + 50f, X.ANMP (IN.totalframe, 40, 1f), 0.5f , 8 );
		this.Md0.updateForMeshRenderer ();
	}
}
