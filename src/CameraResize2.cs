/*
 * Sets the orthographic size to cameraSize × 16/9 × height/width, so the visible width matches
 * what a 16:9 screen would show.
 */
using UnityEngine;

public class CameraResize2 : MonoBehaviour {

	public float cameraSize = 5;
	public Camera cam;

	void Start () {
		cameraSize = cameraSize * 16f/9f*Screen.height/Screen.width;
		cam.orthographicSize = cameraSize;
	}
}
