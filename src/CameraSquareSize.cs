/*
 * Sets this camera's viewport to a square in the top-right corner, 0.01 in from both edges, with
 * its width a fraction of the screen.
 */
using UnityEngine;

public class CameraSquareSize : MonoBehaviour {

	public float percentOfScreen = .15f;

	void Start () {
		this.reScaleCamera(1);
	}

	public void reScaleCamera(float scale) {
		Rect r = camera.rect;

		float size = percentOfScreen * scale;
		r.width = size;
		// Height in viewport units is width × screen width / screen height, which keeps the pixel
		// area square. For example, 0.15 on 1920×1080 gives 0.2667.
		float height = Screen.width * size / Screen.height;
		r.height = height;

		float shift = 0.01f;
		r.x = 1 - r.width - shift;
		r.y = 1 - height - shift;
		camera.rect = r;
	}
}
