/*
 * Polls every 0.05 s for the aircraft, then shows the throttle area that matches its engine count
 * and takes that area's UISlider. The areas are for one, two, or four or more engines; any other
 * count uses the one-engine area. Each physics step takes the throttle from input0To1, or from the
 * number keys on non-mobile platforms. It sends that value to every Engine in the scene when it
 * differs from the last value sent. Engines are searched for, and switched to manual input, until
 * at least one exists.
 */
using UnityEngine;

public class ThrottleController : MonoBehaviour {

	private Engine[] engines;
	private int CurrentCameraIndex = 0;
	private AircraftCamera[] AircraftCameras = null;
	private float throttle = 0;
	private float oldThrottle = 0;

	public GameObject areaOneEngine;
	public GameObject areaTwoEngines;
	public GameObject areaFourEngines;
	[HideInInspector]
	public UISlider slider;

	[HideInInspector]
	public float input0To1 = 0;
	private float oldInput;

	void getPlane() {
		Aircraft aircraft = (Aircraft) GameObject.FindObjectOfType(typeof(Aircraft));
		
		if(aircraft == null) {
			return;
		}
		
		// Polling stops once an aircraft exists, so the slider is chosen only once.
		CancelInvoke("getPlane");
		Engine[] list = aircraft.GetComponentsInChildren<Engine>();

		areaOneEngine.SetActive(false);
		areaTwoEngines.SetActive(false);
		areaFourEngines.SetActive(false);

		if(list.Length == 1) {
			areaOneEngine.SetActive(true);
			slider = areaOneEngine.GetComponent<UISlider>();
		} else if(list.Length == 2) {
			areaTwoEngines.SetActive(true);
			slider = areaTwoEngines.GetComponent<UISlider>();
		}
		else if(list.Length >= 4) {
			areaFourEngines.SetActive(true);
			slider = areaFourEngines.GetComponent<UISlider>();
		} else  {
			areaOneEngine.SetActive(true);
			slider = areaOneEngine.GetComponent<UISlider>();
		}
	}

	void Start() {
		//esconder tudo
		areaOneEngine.SetActive(false);
		areaTwoEngines.SetActive(false);
		areaFourEngines.SetActive(false);

		InvokeRepeating("getPlane", 0.05f, 0.05f);
	}

	void FixedUpdate () {
		throttle = input0To1;

		if(Application.platform ==  RuntimePlatform.Android || Application.platform ==  RuntimePlatform.IPhonePlayer || Application.platform ==  RuntimePlatform.WP8Player || Application.platform ==  RuntimePlatform.BlackBerryPlayer) {

		} else {
			// Key i gives i/10 and key 0 gives full throttle, so key 5 gives 0.5. The last
			// matching digit in the loop wins, so holding 0 and 5 gives 0.5.
			for(int i = 0; i < 10; i ++) {
				if(Input.GetKey("" + i)) {
					throttle = i / 10f;
					if(i==0) throttle = 1;

					slider.value = throttle;
				}
			}
		}

		// Nothing is sent while the value matches the last one sent, once the engines are found.
		if(throttle == oldInput && engines != null) {
			return;
		}

		if (engines != null)
		{
			foreach(Engine e in engines)
			{
				e.ThrottleController.SetManualInputMinusOneToOne(throttle);
			}
		}
		else //in case it becomes null in between (pilot not in aircraft)
		{
			try
			{
				engines =  FindObjectsOfType(typeof(Engine)) as Engine[];
				foreach(Engine e in engines)
				{
					e.ThrottleController.SetInputSource(InputController.InputSource.Manual);
				}
				// Searched again on the next step while none is found.
				if(engines.Length == 0) engines = null;
			}
			catch
			{}
		}
		// This records the value compared against at the start of the next step.
		oldInput = throttle;
	}

	/// <summary>
	/// Slider changes go into input0To1, which FixedUpdate reads on the next step.
	/// </summary>
	public void onValueChange() {
		if(slider != null) {
			input0To1 = slider.value;
		}
		JoystickController.hitCount = 2;
	}
}
