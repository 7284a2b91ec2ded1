/*
 * Rotates a heading needle around its z axis to match the aircraft's yaw (local y Euler angle)
 * every frame, searching for the aircraft each frame until one exists.
 */
using UnityEngine;

public class HeadingScript : MonoBehaviour {
	public Transform ponteiro;
	private Aircraft aviao;
	public float multiplier = 1f;
	Vector3 rotationHeading = Vector3.zero;
	
	// Use this for initialization
	void Start () {
	}

	void Update () {
		if (aviao) {
			rotationHeading.z = aviao.gameObject.transform.localEulerAngles.y;
			ponteiro.transform.localEulerAngles = rotationHeading;
		} else {
			aviao = FindObjectOfType(typeof(Aircraft)) as Aircraft;
		}
	}

}
