/*
 * Every 0.2 s, while the shared weather is rain or thunderstorm, reparents this object to the main
 * camera and zeroes its offset and rotation. The first such tick also spawns one splash below it
 * at height 0.2; the flag is never reset, so no further splash follows.
 */
using UnityEngine;

public class RainToFollowCamera : MonoBehaviour {

	// Use this for initialization
	void Start () {

		InvokeRepeating ("colocarChuva", 0.2f, 0.2f);

	}

	private void colocarChuva (){

		if (TimeOfTheDay.wheater == TimeOfTheDay.WHEATER_RAINING || TimeOfTheDay.wheater == TimeOfTheDay.WHEATER_THUNDER_STORM) {

			this.transform.parent = Camera.main.transform;
			this.transform.position = Vector3.zero;
			// Set after the world position, this leaves the object at the camera's origin.
			this.transform.localPosition = Vector3.zero;
			this.transform.rotation = Quaternion.identity;
			this.transform.localEulerAngles = Vector3.zero;
		
		
			if (!instantiateSplash){

				this.instantiateSplash = true;
				Instantiate(splash, new Vector3(this.transform.position.x, 0.2f, this.transform.position.z),  Quaternion.identity);

			}
	
		}
	}

	public GameObject splash;

	private bool instantiateSplash = false;
}
