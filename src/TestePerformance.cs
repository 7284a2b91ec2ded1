/*
 * Once an Aircraft is found, raises it 0.5 units on local y every frame and zeroes its local
 * rotation, overriding its own motion.
 */
using UnityEngine;

public class TestePerformance : MonoBehaviour {

	private Aircraft aircraft;

	void Start () { 

	}

	void Update() {
		if (aircraft != null) {
			aircraft.transform.localPosition = new Vector3(aircraft.transform.localPosition.x, aircraft.transform.localPosition.y + 0.5f, aircraft.transform.localPosition.z);
			aircraft.transform.localEulerAngles = Vector3.zero;
		} else {
			aircraft = FindObjectOfType<Aircraft>();
		}
	}
}
