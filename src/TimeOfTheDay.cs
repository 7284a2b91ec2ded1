/*
 * Switches a Light and all its descendant objects on or off to follow the static lightsOn flag,
 * applying it only when the flag differs from the last applied state. Also holds the shared
 * weather code that other scripts compare with the WHEATER constants.
 */
using UnityEngine;

public class TimeOfTheDay : MonoBehaviour {

	// Use this for initialization
	void Start () {
		light = gameObject.GetComponent("Light") as Light;
		
		// Without a Light, setLight returns early, so lightState never changes and Update keeps
		// calling it while lightsOn is true.
		if (light == null) return;
		setLight (lightsOn);
		
		
	}
	
	// Update is called once per frame
	void Update () {
		if (lightState != lightsOn) {
			setLight(lightsOn);
		}
	}
	
	void setLight(bool on){
		
		if (light == null) return;
		
		lightState = lightsOn;
		
		light.enabled = on;
		
		// includeInactive is true so hidden children can be switched back on; the root is skipped
		// so this script keeps running.
		Transform[] trans = this.GetComponentsInChildren<Transform>(true);
		foreach (Transform t in trans){
			if (t.gameObject != this.gameObject){
				t.gameObject.SetActive(on);
			}
		}
	}
	
	private Light light;
	
	public static int WHEATER_CLEAR_SKY = 0;
	public static int WHEATER_SOME_CLOUDS = 1;
	public static int WHEATER_RAINING = 2;
	public static int WHEATER_THUNDER_STORM = 3;
		
	/// <summary>
	/// -1 matches none of the weather constants.
	/// </summary>
	public static int wheater = -1;
		
	public static bool lightsOn = false;
	
	private bool lightState = false;
	
}
