/*
 * Every frame, stretches a GUI texture over the whole pixel area of a camera.
 */
using UnityEngine;

public class MinimapEdge : MonoBehaviour {
	public GUITexture guiTexture;
	
	public Camera currentCamera;
	void Update () {
		// The rectangle is set again every frame, so it follows changes in the camera size.
		guiTexture.pixelInset = new Rect(0,0,currentCamera.pixelWidth,currentCamera.pixelHeight);
	}
}
