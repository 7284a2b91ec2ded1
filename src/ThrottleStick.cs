using UnityEngine;

/// <summary>
/// Manages a transform with threshold rotation (e.g.,
/// throttle stick on an aircraft).
/// </summary>
[AddComponentMenu("UnityFS/Cockpit/Throttle Stick")]
public class ThrottleStick : MonoBehaviour
{
	public float MaxDeflectionDegrees = 15;
	public Vector3 ThrottleAxis = new Vector3(1, 0, 0);

	[HideInInspector]
	public InputController Controller = new InputController();

	Quaternion InitialRotation = Quaternion.identity;
	
	void Start () 
	{
		ThrottleAxis.Normalize();
		InitialRotation = transform.localRotation;
	}
	
	void Update () 
	{
		float amountToRotate = Controller.GetAxisInput();
		
		// limit is by 0/1; no backward thrust yet
		amountToRotate = Mathf.Clamp(amountToRotate, 0, 1);
		
		// With the default 15, a clamped input of 0.5 gives 7.5 degrees.
		amountToRotate *= MaxDeflectionDegrees;
		
		// rotate about throttle axis
		transform.localRotation = InitialRotation;
		// Starts from the initial pose each frame, so deflection never accumulates. Rotate uses
		// local space by default.
		transform.Rotate(ThrottleAxis, amountToRotate);
	}
}
