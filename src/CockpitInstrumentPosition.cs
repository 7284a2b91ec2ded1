/*
 * Moves an instrument object under this transform and back. The first PositionInstruments call
 * records the instrument's original parent, local position and scale, then schedules
 * RestoreInstruments. That call puts the instrument back and records again, and on this first pass
 * schedules PositionInstruments a second time, so the first request ends with the instrument
 * placed. While placed, the GPS frame's renderer and its direct children other than PIN_Player are
 * hidden.
 */
using UnityEngine;

public class CockpitInstrumentPosition : MonoBehaviour {

	public GameObject instrument;
	
	private Vector3	oldPosition;
	
	private Transform oldParent;

	private Vector3 oldScale;

	public Vector3 myScale;

	public GameObject gpsFrame;

	private bool started = false;

	public void CopyPositions ()
	{
		
		// myScale is applied to this object first, so the multiplication in PositionInstruments
		// uses it.
		transform.localScale = myScale;

		oldPosition = instrument.transform.localPosition;
		
		oldParent = instrument.transform.parent;
		
		oldScale = instrument.transform.localScale;

	}
	
	public void PositionInstruments ()
	{
		if (!started) {
			CopyPositions();
			Invoke ("RestoreInstruments", 0.0f);
		}

		if (gpsFrame) {
			foreach (Transform t in gpsFrame.transform) {
				if (t.gameObject.name != "PIN_Player") t.gameObject.SetActive(false);
			}
			gpsFrame.renderer.enabled = false;
		}

		instrument.transform.parent = transform;
		
		instrument.transform.localPosition = Vector3.zero;

		// Component-wise product built on the instrument's current scale: own scale (2,2,1) on
		// (0.5,0.5,1) gives (1,1,1); placing again without RestoreInstruments multiplies again.
		instrument.transform.localScale = new Vector3(transform.localScale.x * instrument.transform.localScale.x, transform.localScale.y * instrument.transform.localScale.y, transform.localScale.z * instrument.transform.localScale.z);

	}
	
	public void RestoreInstruments ()
	{
		
		instrument.transform.parent = oldParent;
		
		instrument.transform.localScale = oldScale;
		
		instrument.transform.localPosition = oldPosition;
		
	
		transform.localScale = myScale;
		
		CopyPositions();

		if (gpsFrame) {
			foreach (Transform t in gpsFrame.transform) {
				if (t.gameObject.name != "PIN_Player") t.gameObject.SetActive(true);
			}
			gpsFrame.renderer.enabled = true;
		}

		// started stays false until the first restore, so the place, restore, place cycle runs
		// once.
		if (!started) {
			started = true;
			Invoke ("PositionInstruments", 0.0f);
		}
	}
	
	
}
