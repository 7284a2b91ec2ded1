/*
 * Hides the waypoint's renderer during play mode, showing it otherwise.
 */
using UnityEngine;

public class Waypoint : MonoBehaviour {
	// Use this for initialization
	void Start () {
		if(Application.isPlaying)
			gameObject.renderer.enabled = false;
		else
			gameObject.renderer.enabled = true;
	}
}
