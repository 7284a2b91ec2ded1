/*
 * Animates the gear lever slider and sets GearControl.changeState on a click or the G key. The
 * slider moves in maxRepeating equal steps spread over GearControl.animationTime and ends exactly
 * at minValue or maxValue. It hides itself and the slider once it finds an aircraft whose name
 * contains "172".
 */
using UnityEngine;

public class GearController : MonoBehaviour {
	
	public UISlider sliderGear;
	private Aircraft aircraft;
	[HideInInspector]
	public float input0To1 = 0;

	private bool movingLever = false;
	private bool valueIncrease;
	private float minValue = 0.15f;
	private float maxValue = 0.85f;
	private int maxRepeating = 100;
	private int ctdRepeating;

	void Start() {
		input0To1 = maxValue;
	}

	void Update () {
		if(Input.GetKeyDown("g")) {
			clicked();
		}

		if(aircraft == null) {
			aircraft = (Aircraft) GameObject.FindObjectOfType(typeof(Aircraft));
			if(aircraft != null) {
				if((aircraft.name.IndexOf("172") >= 0)) {
					gameObject.SetActive(false);
					sliderGear.gameObject.SetActive(false);
				}
			}
		}
	}

	private void move() {
		// Each step is (0.85 − 0.15) / 100 = 0.007; valueIncrease sets the direction.
		float increment = (maxValue - minValue )/maxRepeating;
		sliderGear.value += valueIncrease ? increment : -increment;
		
		
		ctdRepeating ++;
		if(ctdRepeating >= maxRepeating) {
			// The final snap removes any drift that builds up from adding floats.
			sliderGear.value = valueIncrease ? maxValue : minValue;
			ctdRepeating = 0;
			movingLever = false;

			CancelInvoke("move");
		}
	}

	public void clicked() {
		// A click during an animation only sets hitCount.
		if(!movingLever) {
			GearControl.changeState = true;

			//========== movendo a barra
			valueIncrease = !GearControl.gearDown;
			movingLever = true;
			float animationTime = Mathf.Abs(GearControl.animationTime);
			// For example, an animationTime of 2 s gives one step every 0.02 s, for 100 steps.
			InvokeRepeating("move", animationTime/maxRepeating, animationTime/maxRepeating);
		}

		JoystickController.hitCount  =2;
	}

	private void moverLever(){
		movingLever = false;
	}
}
