/*
 * Drives four approach lights every 0.2 s from the Aircraft's position. The angle between the
 * aircraft-to-light vector and this object's up axis decides how many of L0–L3 show white rather
 * than red, with more white the higher the aircraft is. The lights hide when the aircraft is below
 * y 2 and shrink within 800 units.
 */
using UnityEngine;

public class PAPI_Script : MonoBehaviour
{

	private Aircraft aircraft;
	public GameObject L0;
	public GameObject L1;
	public GameObject L2;
	public GameObject L3;
	public Material materialWhite;
	public Material materialRed;
	
	private float sMax;

	// Use this for initialization
	void Start ()
	{
		// sMax is read before any rescaling, so it is L0's scale as set up.
		sMax = L0.transform.localScale.x;
		InvokeRepeating ("PAPIManager", 0.2f, 0.2f);
	}

	private void PAPIManager ()
	{
		if (aircraft) {
			Vector3 vetListaPiloto = this.transform.position - aircraft.transform.position;
		
			float anguloY = Vector3.Angle (vetListaPiloto, this.transform.up);
			float anguloZ = Vector3.Angle (vetListaPiloto, this.transform.forward);

			float distance = Vector3.Distance (this.transform.position, aircraft.transform.position);

			// Farther than 10000 units, the lights keep their last state.
			if (distance > 10000)
				return;

			const float minLightAngle = 93;
			// An aircraft e degrees above this object's horizontal plane gives anguloY of about 90
			// + e, so refAngulo is about e - 3. At 5° it is 2, lighting two white.
			float refAngulo = anguloY - minLightAngle;

			// More than 20° off the forward axis, every light is white whatever the height.
			if (anguloZ > 20) {
				L0.renderer.material = materialWhite;
				L1.renderer.material = materialWhite;
				L2.renderer.material = materialWhite;
				L3.renderer.material = materialWhite;
			} else if (refAngulo < 0) {
				L0.renderer.material = materialRed;
				L1.renderer.material = materialRed;
				L2.renderer.material = materialRed;
				L3.renderer.material = materialRed;
			} else if (refAngulo < 2) {
				L0.renderer.material = materialWhite;
				L1.renderer.material = materialRed;
				L2.renderer.material = materialRed;
				L3.renderer.material = materialRed;
			} else if (refAngulo < 7) {
				L0.renderer.material = materialWhite;
				L1.renderer.material = materialWhite;
				L2.renderer.material = materialRed;
				L3.renderer.material = materialRed;
			} else if (refAngulo < 10) {
				L0.renderer.material = materialWhite;
				L1.renderer.material = materialWhite;
				L2.renderer.material = materialWhite;
				L3.renderer.material = materialRed;
			} else {
				L0.renderer.material = materialWhite;
				L1.renderer.material = materialWhite;
				L2.renderer.material = materialWhite;
				L3.renderer.material = materialWhite;
			}

			if (aircraft.transform.position.y < 2) {
				L0.SetActive (false);				
				L1.SetActive (false);				
				L2.SetActive (false);				
				L3.SetActive (false);
			} else {
				L0.SetActive (true);				
				L1.SetActive (true);				
				L2.SetActive (true);				
				L3.SetActive (true);
				if (distance < 800) {
					float sMin = 2;
					// Scale runs linearly from 2 at distance 0 to sMax at 800: with sMax 10,
					// distance 400 gives 0.5*8 + 2 = 6.
					float scaleFactor = distance / 800;
					scaleFactor = scaleFactor * (sMax - sMin) + sMin;
				
					L0.transform.localScale = new Vector3 (scaleFactor, scaleFactor, scaleFactor);
					L1.transform.localScale = new Vector3 (scaleFactor, scaleFactor, scaleFactor);
					L2.transform.localScale = new Vector3 (scaleFactor, scaleFactor, scaleFactor);
					L3.transform.localScale = new Vector3 (scaleFactor, scaleFactor, scaleFactor);	
				} else {
					L0.transform.localScale = new Vector3 (sMax, sMax, sMax);
					L1.transform.localScale = new Vector3 (sMax, sMax, sMax);
					L2.transform.localScale = new Vector3 (sMax, sMax, sMax);
					L3.transform.localScale = new Vector3 (sMax, sMax, sMax);			
				}
			}
			
		} else {
            aircraft = FindObjectOfType<Aircraft>();
		}
	}
}
