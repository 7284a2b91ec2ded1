/*
 * Appears at a random point at height 5000, creates a thunder-sound child and flickers its Light 6
 * to 29 times, spawning bolts along the way, then destroys itself.
 */
using UnityEngine;

public class LightningManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
		this.transform.position = new Vector3 (Random.Range (-65000, 18000), 5000, Random.Range (-24000, 30000));
		// The int overload excludes the upper bound, so 6 to 29.
		qtdeLighting = Random.Range (6, 30);
		GameObject soundBell = (GameObject)Instantiate (this.thunderSound);
		soundBell.transform.parent = this.transform;
		Invoke ("piscar", 0.1f);

	}	

	private void piscar(){

		float min = 30;
		float max = 150;

		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer){
				min /= 2;
				max /= 2;
		}

		// Intensity 3 to 15, halved on Android and iOS to 1.5 to 7.5.
		float intensity = Random.Range (min, max) / 10.0f;
		this.light.intensity = intensity;
		
		// Integer Range(1, 3) yields 1 or 2, so the next flicker comes after 0.1 or 0.2 s.
		float time = Random.Range (1, 3) / 10.0f;
		qtdeLighting--;
		if (qtdeLighting < 0) {
			Destroy (gameObject);
			return;
		}
		
		// Bolts appear only on even counts above 2.
		if (qtdeLighting > 2 && qtdeLighting % 2 == 0) {
			Instantiate (thunder, this.transform.position, Quaternion.identity);
		}
		
		Invoke ("piscar", time);
		
	}

	private int qtdeLighting;

	public GameObject thunder;

	public GameObject thunderSound;
}
