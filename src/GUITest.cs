/*
 * Draws texture in a centred square 0.8 of the screen width wide on every render.
 */
using UnityEngine;

public class GUITest : MonoBehaviour {
	public Texture2D texture;
	void OnRenderObject () {
		int w = Screen.width;
		int h = Screen.height;

		Graphics.DrawTexture(new Rect(0.1f*w, 0.5f*h - 0.4f*w, 0.8f*w, 0.8f*w), texture);
	}
}
