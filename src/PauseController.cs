/*
 * Handles pause and the control scheme. Start reads CONTROLLER_TYPE from PlayerPrefs: 0, or an
 * unset key, means accelerometer and any other value means manual. It then sets
 * JoystickManche.usingAccelerometer and shows either the calibrate object or the on-screen stick.
 * Pausing stops Time.timeScale and audio and hides the minimap and stick. Resuming brings them
 * back, but shows the stick only in manual mode.
 */
using UnityEngine;

public class PauseController : MonoBehaviour {

	public GameObject pauseMenu;
	public UILabel lblChangeControl;
	public GameObject minimap;
	public GUITexture mancheBkg;
	public GUITexture mancheLever;
	public GameObject calibrate;
	public GameObject calibratePanel;

	void Start () {
		int controlType = PlayerPrefs.GetInt("CONTROLLER_TYPE");

		if(controlType == 0) { //Accelerometer
			lblChangeControl.text = "Control: Accelerometer";

			calibrate.SetActive(true);
			JoystickManche.usingAccelerometer = true;

			mancheBkg.enabled = false;
			mancheLever.enabled = false;
		} else {
			lblChangeControl.text = "Control: Manual";

			calibrate.SetActive(false);
			JoystickManche.usingAccelerometer = false;

			mancheBkg.enabled = true;
			mancheLever.enabled = true;
		}
	}

	public static void setPause(bool pause) {
		if(pause) {
			AudioListener.pause = true;
			// A timeScale of 0 stops FixedUpdate and zeroes scaled delta time until it is set back
			// to 1.
			Time.timeScale = 0;
		} else {
			AudioListener.pause = false;
			Time.timeScale = 1;
		}
	}

	/// <summary>
	/// The same call pauses or resumes, depending on whether the menu is open.
	/// </summary>
	public void enablePause() {
		if(pauseMenu.activeSelf) {
			resumeGame();
		} else {
			pauseMenu.SetActive(true);
			setPause(true);

			minimap.SetActive(false);

			mancheBkg.enabled = false;
			mancheLever.enabled = false;
		}
	}

	public void resumeGame() {
		pauseMenu.SetActive(false);
		setPause(false);

		minimap.SetActive(true);

		if(!JoystickManche.usingAccelerometer) {
			mancheBkg.enabled = true;
			mancheLever.enabled = true;
		}
	}

	/// <summary>
	/// The stick textures are not touched here; they stay hidden from the pause until resumeGame
	/// shows them for manual mode.
	/// </summary>
	public void changeControl() {
		if(!JoystickManche.usingAccelerometer) {
			lblChangeControl.text = "Control: Accelerometer";

			calibrate.SetActive(true);
			JoystickManche.usingAccelerometer = true;
		} else {
			lblChangeControl.text = "Control: Manual";

			calibrate.SetActive(false);
			JoystickManche.usingAccelerometer = false;
		}

		// Stored as 0 for accelerometer and 1 for manual, which matches what Start reads.
		PlayerPrefs.SetInt("CONTROLLER_TYPE", (JoystickManche.usingAccelerometer)? 0:1);
		PlayerPrefs.Save();
	}

	public void recalibrate() {
		calibratePanel.SetActive(true);
		// Shows the calibration panel and leaves pause in one call.
		resumeGame();
	}

	public void exit() {
		pauseMenu.SetActive(false);
		// Unpausing before the scene load matters because timeScale carries over into the next
		// scene.
		setPause(false);
		PlayerPrefs.SetString("TO_LOAD", "MainMenu");
		PlayerPrefs.Save();
		Application.LoadLevel("Loading");
	}
}
