/*
 * Every 0.2 s looks for the aircraft; once it has engines, creates one smoke object per engine
 * under this object at the engine's local position and rotation and stops searching. Each frame
 * the first engine's RPM fraction sets the particle velocity of all smoke objects.
 */
using UnityEngine;
using System.Collections;

public class SmokeManager : MonoBehaviour {

	public GameObject smoke;

	private Aircraft aircraft;

	private ArrayList lstSmoke;

	private Engine[] engines;

	private Vector3 velocity;

	public float maxZVelocity = -4.0f;

	// Use this for initialization
	void Start () {
		lstSmoke = new ArrayList ();
		velocity = Vector3.zero;
		InvokeRepeating("findEngines", 0.2f, 0.2f);
	}

	private void findEngines(){

		aircraft = FindObjectOfType<Aircraft>();
		if (aircraft == null) {
			return;
		}
		engines = this.aircraft.gameObject.GetComponentsInChildren<Engine>();
		
		if (engines != null && engines.Length > 0) {
			
			foreach (Engine engine in engines) {
				GameObject objSmoke = Instantiate(smoke, Vector3.zero, Quaternion.identity) as GameObject;
				objSmoke.transform.parent = this.gameObject.transform;
				objSmoke.transform.localPosition = engine.transform.localPosition;
				objSmoke.transform.rotation = engine.transform.rotation;
				
				lstSmoke.Add(objSmoke);
			}
			// Searching stops only once engines exist, so an aircraft without them keeps being
			// polled.
			CancelInvoke("findEngines");
			
		}

	}
	
	// Update is called once per frame
	void Update () {
		if (engines != null && engines.Length > 0) {
			// Fraction of max RPM, e.g. 1500 of 3000 gives 0.5.
			float rpm = engines[0].GetRPM()/engines[0].MaxRPM;
			
			foreach (GameObject smoke in lstSmoke){
				
				velocity.z = Mathf.Abs(maxZVelocity) * rpm;
				// Default -4 at 0.5 RPM gives 2; clamped to at least 1 and then negated, so smoke
				// moves along negative local z at 1 or more.
				velocity.z = velocity.z < 1 ? 1 : velocity.z;
				
				velocity.z *= -1;

				smoke.particleEmitter.localVelocity = velocity;
			}
		}
	}
}
