using UnityEngine;

/// <summary>
/// The calibration panel: takes the present tilt as level for the stick's accelerometer mode.
/// </summary>
public class CalibrationManager : MonoBehaviour {

	public static float calibrationValue = 0;

	public void calibrate () {
		calibrationValue = Input.acceleration.y;
		gameObject.SetActive(false);
	}
}
