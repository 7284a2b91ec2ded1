/*
 * Drives an airspeed needle and two numeric labels from the first Aircraft found in the scene.
 * FixedUpdate looks for the aircraft until it exists; when found, it derives a full-scale speed
 * from the summed engine force and the aircraft mass, and after that it turns the needle each
 * physics step. A repeating updateLabel call every 0.1 s reads the airspeed in knots into the
 * shared speed field and writes km/h and mph, so the needle follows values refreshed at that rate.
 */
using UnityEngine;

public class AirSpeed : MonoBehaviour {
	public Transform ponteiro1;
	public UILabel airspeedKmh;
	public UILabel airspeedMph;
	int ialt;
	private Aircraft aviao;
	
	public float multiplier = 1f;
	private float speed;
	
	private float maxSpeed = 100;
	
	
	private float step;
	private float angle;
	private bool setIndicators = false;
	
	private string number = "";
	

	// Use this for initialization
	void Start () {
		InvokeRepeating ("updateLabel", 0.1f, 0.1f);
	}

	void FixedUpdate () {
	
		if (aviao) {
			// Maps speed onto 312.5 degrees of dial travel: with maxSpeed 200 and speed 100 the
			// angle is 156.25.
			angle = (310.0f + 2.5f) / maxSpeed * speed;
				
				ponteiro1.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, -angle * multiplier);

		} else {
			aviao = FindObjectOfType<Aircraft>();
			if (aviao) {
				Engine[] engines = FindObjectsOfType(typeof(Engine)) as Engine[];
				float finnalForce = 0;
				foreach (Engine engine in engines) {
					finnalForce += engine.ForceAtMaxRPM;
				}
				
				// Example: two engines of 500 each with mass 1000 give (1000 * 2) / 100 = 20, so
				// maxSpeed becomes 40.
				finnalForce = (finnalForce * 2) / (aviao.rigidbody.mass / 10);
				
				this.maxSpeed = finnalForce * 2;
			}
		}
	}
	
	void updateLabel(){

		if (aviao) {
			
			
			speed = aviao.GetAirspeedKnots();
			
			// 1 knot is 1.852 km/h and 1 km/h about 0.621 mph; the int casts below truncate, so
			// 9.9 shows as 9.
			float airspeedkmh = speed * 1.852f;
			
			float airspeedmph = airspeedkmh * 0.621f;
			
			
			
			airspeedKmh.text = ""+(int)airspeedkmh;
			airspeedMph.text = ""+(int)airspeedmph;

		}


	}
}
