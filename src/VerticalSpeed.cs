/*
 * Each physics step rotates the ponteiro1 needle to the aircraft's rate of climb, and searches for
 * an Aircraft until one exists.
 */
using UnityEngine;

public class VerticalSpeed : MonoBehaviour {

	public Transform ponteiro1;
	private Aircraft aviao;
	private float speed;
	private float angle;
	private bool setIndicators = false;
	private string number = ""; //speed as a string

	private Vector3 rotationVertical = Vector3.zero;
	
	void Start () {

	}

	void FixedUpdate () {
		if(aviao) {
			//--- Vertical speed indicator
			float verticalSpeed = aviao.GetRateOfClimbFPM();
			// The rate is clamped to the range -2000 to 2000 before it is mapped to an angle.
			verticalSpeed = (verticalSpeed > 0) ?
				((verticalSpeed > 2000) ? 2000 : verticalSpeed) : //up speed
					((verticalSpeed < -2000) ? -2000 : verticalSpeed); //down speed
			
			// The mapping is linear to a z angle from 180 to -180: +1000 gives -90 and -2000 gives
			// 180.
			float z =  -180 * verticalSpeed / 2000;
			
			rotationVertical.z = z;
			ponteiro1.transform.localEulerAngles = rotationVertical;
		} else {
			aviao = (Aircraft)GameObject.FindObjectOfType(typeof(Aircraft));
		}
	}
}
