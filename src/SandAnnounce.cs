/*
 * Starts MTR texture loading in Start, and on the first Update after MTRX reports prepared, adds
 * one SpineViewer to this object.
 */
using UnityEngine;
using XX;
using UnityEngine.SceneManagement;


public class SandAnnounce : MonoBehaviour {
	private SpineViewer Ann;

	public SandAnnounce () {}

	public void Start() {
		MTR.initT ();
	}

	public void Update() {
		if (this.Ann == null && MTRX.prepared) {
			this.Ann = this.gameObject.AddComponent<SpineViewer> ();
		}
	}
}
