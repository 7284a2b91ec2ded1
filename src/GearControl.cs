using UnityEngine;

public class GearControl : MonoBehaviour
{
	public static bool gearDown = true;
	/// <summary>
	/// Set to request one toggle; it is cleared every frame, so a request made while animating is
	/// dropped.
	/// </summary>
	public static bool changeState = false;
	public static float animationTime = 1f;
	public float animationSpeed = 1f;
	private bool animating = false;
	private Aircraft aircraft;
	private WheelCollider[] wheels;
    public bool invert;

	void Awake ()
	{
		// The flag outlives the scene: each new aircraft starts with its gear down.
		gearDown = true;
	}

	void Start ()
	{
		animationTime = animation["Gear"].length / animationSpeed;
        if (invert)
        {
            animation["Gear"].normalizedTime = 0;
            // Fast playback from the start snaps an inverted clip to its end pose at startup.
            animation["Gear"].speed = 100;
            animation.Play("Gear");
        }
	}

	void LateUpdate ()
	{	
        if ((Input.GetKey("g") && animating == false) || (changeState && animating == false)) {
			gearDown = !gearDown;
			changeState = false;
			if (gearDown) {
				// Negative speed plays the clip backward from its end; invert swaps which end is
				// gear-down.
				animation["Gear"].normalizedTime = invert ? 0f : 1f;
				animation["Gear"].speed = invert ? animationSpeed : -animationSpeed;
			} else {
				animation["Gear"].normalizedTime = invert ? 1f : 0f;
				animation["Gear"].speed = invert ? -animationSpeed : animationSpeed;
			}
			audio.Play ();
			animating = true;
			animation.Play ("Gear");
			// Blocks further toggles until the clip finishes; for example, a 2 s clip at speed 2
			// unblocks after 1 s.
			Invoke ("Unblock", animation["Gear"].length / animationSpeed);
			if (wheels != null && wheels.Length > 0) {
				foreach (WheelCollider item in wheels) {
					item.enabled = gearDown;
				}
			}
		}else{
			changeState = false;
		}
        if (aircraft == null)
        {
			// The lookup runs after the toggle check, so a toggle on the very first frame leaves
			// the wheel colliders untouched.
			aircraft = FindObjectOfType<Aircraft>();
			wheels = aircraft.transform.FindChild("Wheels").GetComponentsInChildren<WheelCollider>();
		}
	}
	
	public void Unblock(){
		animating = false;
	}
}
