/*
 * Moves the camera to the screen centre and sets orthographicSize to half the screen height, so
 * one world unit is one pixel.
 */
using UnityEngine;

public class GUICamera : MonoBehaviour {
	void Start () {
		Vector3 v = transform.position;
		v.x     = Screen.width/2;
		v.y     = Screen.height/2;
		transform.position = v;
		this.GetComponent<Camera>().orthographicSize = Screen.height / 2;
	}
}
