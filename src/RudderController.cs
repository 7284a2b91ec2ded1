/*
 * Each physics step maps a rudder input to the range -1 to 1 and passes it to the ControlSurfaces
 * tagged RUDDER. A non-zero Yaw axis takes priority and moves the slider to match. Otherwise the
 * input comes from the slider value that onValueChange keeps in input0To1. The first step that
 * does the lookup switches the found surfaces to manual input; later steps only feed them.
 */
using UnityEngine;
using System.Collections;

public class RudderController : MonoBehaviour {
	
	private ControlSurface[] rudder;
	private float manual;
	private Rect originalButtonSize, doubleButtonSize;
	private bool smallSize = true;
	[HideInInspector]
	public UISlider slider;
	[HideInInspector]
	public float input0To1 = 0;
	
	void Start() {
		input0To1 = 0.5f;
		slider = gameObject.GetComponent<UISlider>();
	}
	
	void FixedUpdate () {
		bool hasInputOnEditor = false;
		manual = Input.GetAxis("Yaw");
		
		if(manual != 0f) {
			hasInputOnEditor = true;
		}
		
		if(!hasInputOnEditor) {
			// The slider range 0 to 1 maps to -1 to 1: the start value 0.5 gives 0 and 0.75 gives
			// 0.5.
			manual = input0To1*2 - 1;
		} else {
			// This is the inverse mapping, so a Yaw of -1 puts the slider at 0.
			float valueMidiaSlider = (manual + 1) / 2;
			slider.value = valueMidiaSlider;
		}
		
		// The clamp covers any axis or slider value outside -1 to 1.
		manual = manual > 1f ? 1f : manual < -1f ? -1f : manual;
		
		if(rudder != null)
		{
			foreach(ControlSurface s in rudder)
			{
				s.Controller.SetManualInputMinusOneToOne(manual);
			}
		}
		else
		{
			// The catch swallows lookup errors, leaving rudder null so the search runs again on
			// the next step.
			try
			{
				rudder =  getSurface("RUDDER");
				
				foreach(ControlSurface s in rudder)s.Controller.SetInputSource(InputController.InputSource.Manual);
			}
			catch
			{}
		}
	}

	public void onValueChange() {
		if(slider != null) {
			input0To1 = slider.value;
		}
		JoystickController.hitCount = 2;
	}
	
	public ControlSurface[] getSurface(string tag)
	{
		GameObject[] tags = GameObject.FindGameObjectsWithTag(tag);
		
		System.Collections.ArrayList list = new System.Collections.ArrayList();
		
		foreach(GameObject g in tags)
		{
			ControlSurface cs = (ControlSurface)g.GetComponent(typeof(ControlSurface));
			if(cs != null)
			{
				list.Add(cs);
			}
		}
		
		// Copies the ArrayList into a typed array; if no tagged surfaces are found, the result is
		// an empty array rather than null.
		int ctd = 0;
		
		ControlSurface[] array = new ControlSurface[list.Count];
		
		foreach(ControlSurface cs in list)
		{
			array[ctd++] = cs;
		}
		
		return array;
	}
}
