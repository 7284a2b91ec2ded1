/*
 * Drives an attitude indicator with two transforms: the inclinometer pitches from the aircraft's x
 * angle while its parent rolls opposite to the aircraft's z angle.
 */
using UnityEngine;

public class HorizonMeter : MonoBehaviour {
			private Aircraft aviao;
	public GameObject inclinometer;
	// Use this for initialization
	void Start () {

	}
	
	void FixedUpdate () {
		if (aviao) {
			// Level flight (pitch 0) gives 270 on x.
			inclinometer.transform.localRotation = Quaternion.Euler(270f - aviao.gameObject.transform.localEulerAngles.x, 180f, 0.0f);
			inclinometer.transform.parent.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, -aviao.gameObject.transform.localEulerAngles.z);
		} else {
			aviao = FindObjectOfType<Aircraft>();
		}
	}
}
