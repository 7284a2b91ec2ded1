/*
 * Scrolls a tip text across a bar as wide as the camera view, from the right edge to past the left
 * edge. After showMessageCount passes it hides, then reappears once secondsOff seconds have
 * passed.
 */
using UnityEngine;

public class MissionTip : MonoBehaviour {

	public float speed = 0.1f;
	public int showMessageCount = 3;
	public float secondsOff = 90;

	public Camera cam;
	public TextMesh text;
	public GameObject tipBar;

	private Vector3 startPos;
	private Vector3 endPos;

	private float increment;
	private float timePassed;
	private int messageShowedCount;

	private bool visible = true;
	
	void Start () {
		// The full view height is twice the orthographic size, and the width follows from the
		// screen aspect.
		float orthoSize = cam.orthographicSize * 2;
		float wSize = orthoSize * Screen.width / Screen.height;

		tipBar.transform.localScale = new Vector3(wSize, 0.5f, 1);
		
		startPos = new Vector3(wSize/2, text.transform.localPosition.y, text.transform.localPosition.z);
		// showTip has to run before endPos is computed because it sets the text that getTextSize
		// measures.
		showTip();
		// The end point lies past the left edge by the tip's width, so the text fully leaves the
		// bar.
		endPos = new Vector3( - wSize/2 - getTextSize(), text.transform.localPosition.y, text.transform.localPosition.z);
		hideTip();
	}

	private void showTip() {
		text.gameObject.SetActive(true);
		tipBar.gameObject.SetActive(true);

		text.text = "Aqui vem o texto falando sobre a missao atual";

		text.transform.localPosition = startPos;

		visible = true;
		increment = 0;
		messageShowedCount = 0;
	}

	private void hideTip() {
		text.gameObject.SetActive(false);
		tipBar.gameObject.SetActive(false);

		// timePassed is reset only here, so secondsOff counts from the moment the tip hides.
		timePassed = 0;
		visible = false;
	}

	private float getTextSize() {
		TextSize ts = new TextSize(text);
		return ts.getTextWidth(text.text);
	}

	void Update () {
		timePassed += Time.deltaTime;

		if(visible) {
			text.transform.localPosition = Vector3.Lerp(startPos, endPos, increment);
			// increment grows by speed per second, so one pass at speed 0.1 takes 10 s.
			increment += speed * Time.deltaTime;

			if(increment > 1) {
				messageShowedCount ++;
				text.transform.localPosition = startPos;
				increment = 0;
			}

			if(messageShowedCount >= showMessageCount) {
				hideTip();
			}
		} else if(timePassed >= secondsOff) {
			showTip();
		}
	}
}
