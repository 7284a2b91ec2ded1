/*
 * Turns two altimeter needles from the aircraft's altitude each physics step and writes the
 * whole-number altitude to a label every 0.1 s; the aircraft is looked up until one is found.
 */
using UnityEngine;

public class AltimeterScript : MonoBehaviour {
	public Transform ponteiro1;
	public Transform ponteiro2;
	private Aircraft aviao;
	public TextMesh altitude;
	float y;
	public float multiplier = 1f;
	Vector3 rotPonteiro1 = Vector3.zero;
	Vector3 rotPonteiro2 = Vector3.zero;

	private string number = "";
	public UILabel label;

	// Use this for initialization
	void Start () {
		InvokeRepeating ("updateLabel", 0.1f, 0.1f);
		
	}

	void FixedUpdate () {
		
		if (aviao) {
			y = aviao.GetAltitude(); //altímetro
			// Negative altitudes clamp to 0 so the needles rest at zero below ground.
			y = y < 0 ? 0 : y;
			// Fast needle turns 180 degrees per 50 units, the slow one 100 times slower: altitude
			// 250 gives -900 and -9 degrees.
			rotPonteiro1.z = y*-180.0f/50.0f;
			rotPonteiro2.z = y*-180.0f/50.0f/100.0f;
			
			ponteiro1.transform.localEulerAngles = rotPonteiro1;
			ponteiro2.transform.localEulerAngles = rotPonteiro2;
		} else {
			aviao = FindObjectOfType<Aircraft>();
		}
	}
	
	void updateLabel () {

		label.text = "" + (int)y;
	}
}
