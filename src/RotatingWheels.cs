/*
 * Spins this object about its local x axis each frame by 50° times airspeed/100, capped at 1,
 * divided by 25 above altitude 3; reverse flips direction.
 */
using UnityEngine;

public class RotatingWheels : MonoBehaviour
{

	
	private Vector3 rotation;

	private Aircraft aircraft;

	public bool reverse = false;

	void Start ()
	{
		rotation = new Vector3 (0, 0, 0);
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (aircraft == null) {
			aircraft = FindObjectOfType<Aircraft> ();

		} else {

			float rotationSpeed = aircraft.GetAirspeedKnots () / 100;
			rotationSpeed = rotationSpeed > 1 ? 1 : rotationSpeed;
			rotation.x = (reverse ? -1 : 1) * 50f * rotationSpeed;

			rotation.x = aircraft.GetAltitude () > 3 ? rotation.x / 25 : rotation.x;

			transform.Rotate (rotation);
		}
	}

}
