/*
 * Drives the flight scene with simulated touches, mouse drags, keys, axes and button clicks, then
 * reads back control-surface inputs, engine throttles, camera states, UI alphas and pause state.
 * Tests start from the menu, through Fly or a copy of it, and set a mission by aircraft index.
 * Some switch the platform to Android so that on-screen controls and tilt apply. Touch, Release
 * and Key each advance exactly one frame, so a run of Touch calls with no Release between them is
 * read as one drag. Assertions that depend on timing rest on how many frames pass between calls.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The flight's controls, flown from the menu. Touches and drags are in screen pixels at 1920x1080,
/// on the insets the start's Controls.cs gives (stick x 1360-1765 y 67-472, throttle x 80-249
/// y 67-472, its camera button x 80-215 y 540-675, minimap button x 1720-1855 y 877-1012, eye
/// x 640-1180 y 337-742). The stick's full travel is 72 px across and 108 px up; the throttle's
/// 97 px up or down.
/// </summary>
public class ControlsTests : GameTest
{
	/// <summary>
	/// Aircraft indices handed to MissionOf; each test picks one by the controls it needs, such as
	/// Bae147 for four engines or Cessna for the hidden gear controls.
	/// </summary>
	const int Cessna = 0, Learjet = 2, Bae147 = 4, Boeing747 = 7;

	/// <summary>
	/// The platform is switched before LoadLevel so that it is already in place when the scene
	/// starts. The 0.5 s run lets start-up work finish before any input arrives.
	/// </summary>
	static void Fly(int plane, bool phone = false)
	{
		StartToMenu();
		MissionGenerator.setCurrentMission(MissionOf(plane, 0));
		if (phone) Application.platform = RuntimePlatform.Android;
		EngineLoop.LoadLevel("CenaBoeing");
		EngineLoop.Run(0.5f);
	}

	static float Surface(string name) { return Find(name).GetComponent<ControlSurface>().Controller.GetAxisInput(); }
	static GUITexture Texture(string name) { return Find(name).GetComponent<GUITexture>(); }
	static Camera Camera(string name) { return Find(name).GetComponent<Camera>(); }
	/// <summary>
	/// Each touch is a single point held for one frame, and consecutive calls without Release move
	/// that same touch, which is how the tests build drags.
	/// </summary>
	static void Touch(float x, float y) { Input.SetTouch(true, new Vector2(x, y)); EngineLoop.Frame(); }
	static void Release() { Input.SetTouch(false, Vector2.zero); EngineLoop.Frame(); }
	/// <summary>
	/// The key is held for one frame and then cleared without running another frame, so the release
	/// is seen on whatever frame the caller runs next.
	/// </summary>
	static void Key(string key) { Input.SetKey(key, true); EngineLoop.Frame(); Input.SetKey(key, false); }

	[Fact]
	public void StickTakesTheAxesElseADragTimesTheMultipliersAndReturnsToCentreOnRelease()
	{
		Fly(Learjet);
		AircraftInfo info = Object.FindObjectOfType<AircraftInfo>();
		info.joystickXMultiplicador = 1.5f;
		info.joystickYMultiplicador = 2f;
		// Roll 0.8 × 1.5 = 1.2 is expected as 1, so the surface input is capped at 1, while pitch
		// -0.25 × 2 gives -0.5. The on-screen stick keeps the unscaled 0.8.
		Input.SetAxis("Roll", 0.8f);
		Input.SetAxis("Pitch", -0.25f);
		EngineLoop.Run(0.4f);
		Assert.Equal(1f, Surface("AileronLeft"));
		Assert.Equal(1f, Surface("AileronRight"));
		Assert.Equal(-0.5f, Surface("Elevator"), 3);
		Assert.Equal(0.8f, Find("JoystickManche").GetComponent<JoystickManche>().getInputTouchNormalized().x, 3);

		// released keys ease the axes, the on-screen stick and the wings back to centre
		Input.SetAxis("Roll", 0);
		Input.SetAxis("Pitch", 0);
		EngineLoop.Run(0.4f);
		// This allows one decimal place because the return to centre eases over time and need not
		// reach exactly zero in 0.4 s.
		Assert.Equal(0f, Find("JoystickManche").GetComponent<JoystickManche>().getInputTouchNormalized().x, 1);
		Assert.Equal(0f, Surface("AileronLeft"), 1);
		// the keys turned tilt off, so the phone flies by the on-screen stick
		Application.platform = RuntimePlatform.Android;
		// The first touch lands near the stick's centre (1562.5, 269.5). The drag to (1596, 324)
		// is 36 px right and 54 px up, half of the 72 px and 108 px travel, so each axis reads 0.5
		// before the 0.6 factor and the multipliers: 0.45 aileron and 0.6 elevator.
		Touch(1560, 270);
		Touch(1596, 324);
		EngineLoop.Run(0.1f);
		Assert.Equal(0.5f * 0.6f * 1.5f, Surface("AileronLeft"), 3);
		Assert.Equal(0.5f * 0.6f * 2f, Surface("Elevator"), 3);
		Release();
		EngineLoop.Run(0.2f);
		// After release the knob is back at exactly zero, while the aileron only has to come
		// within four decimal places.
		Assert.Equal(Vector3.zero, Find("MancheStick").transform.localPosition);
		Assert.Equal(0f, Surface("AileronRight"), 4);
		Assert.Empty(Errors());
	}

	[Fact]
	public void ControlsFadeOutAfterAReleaseAndBackInOnATouch()
	{
		Fly(Learjet, true);
		UIPanel panel = Find("ControlsPanel").GetComponent<UIPanel>();
		// The point (900, 540) lies in the eye area, so the tap starts the fade. After 1.5 s the
		// panel is part way out, and by 3.5 s it and the control textures are fully transparent.
		Touch(900, 540);
		Release();
		EngineLoop.Run(1.5f);
		Assert.InRange(panel.alpha, 0.1f, 0.9f);
		EngineLoop.Run(2f);
		Assert.Equal(0f, panel.alpha);
		Assert.Equal(0f, Texture("MancheArea").color.a);
		Assert.Equal(0f, Texture("ThrottleButton").color.a);
		Touch(900, 540);
		EngineLoop.Run(0.6f);
		Assert.Equal(1f, panel.alpha);
		Assert.Equal(1f, Texture("MancheStick").color.a);
	}

	[Fact]
	public void ThrottleShowsTheEngineCountsAreaAndDragSliderAndKeysSetEveryEngine()
	{
		Fly(Bae147);
		// With four engines, only the four-engine throttle area texture and slider are shown.
		Assert.Equal(new[] { false, false, false, true }, new[] { "ThrottleArea", "ThrottleArea1", "ThrottleArea2", "ThrottleArea4" }.Select(n => Texture(n).enabled));
		Assert.Equal(new[] { false, false, true }, new[] { "ThrottleSlider1", "ThrottleSlider2", "ThrottleSlider4" }.Select(n => Find(n).activeSelf));
		Engine[] engines = (Engine[])Object.FindObjectsOfType(typeof(Engine));
		Assert.Equal(4, engines.Length);
		Assert.All(engines, e => Assert.Equal(0f, e.ThrottleController.GetAxisInput()));

		// The press at (160, 270) is near the throttle's centre (164.5, 269.5), and 48.6 px up is
		// about half of the 97 px travel. The expected 0.75 fits that half-way position on -1..1
		// mapped onto 0..1 as (0.5 + 1) / 2.
		Mouse(true, 160, 270);
		Mouse(true, 160, 318.6f);
		Mouse(false, 160, 318.6f);
		EngineLoop.Run(0.1f);
		Assert.All(engines, e => Assert.Equal(0.75f, e.ThrottleController.GetAxisInput(), 3));

		UISlider slider = Find("ThrottleSlider4").GetComponent<UISlider>();
		// A slider value reaches every engine. The lever angle is 15 × throttle, so 0.3 gives 4.5
		// and full throttle gives 15.
		slider.value = 0.3f;
		EngineLoop.Run(0.2f);
		Assert.All(engines, e => Assert.Equal(0.3f, e.ThrottleController.GetAxisInput(), 3));
		Assert.Equal(4.5f, Find("ThrottleLever").transform.localEulerAngles.x, 2);

		// Digit keys set every engine and move the slider as well: '0' gives full throttle 1, and
		// '4' gives 0.4.
		Key("0");
		EngineLoop.Run(0.1f);
		Assert.Equal(1f, slider.value);
		Assert.All(engines, e => Assert.Equal(1f, e.ThrottleController.GetAxisInput(), 3));
		Assert.Equal(15f, Find("ThrottleLever").transform.localEulerAngles.x, 2);
		Key("4");
		EngineLoop.Run(0.1f);
		Assert.All(engines, e => Assert.Equal(0.4f, e.ThrottleController.GetAxisInput(), 3));
	}

	[Fact]
	public void ThrottleKeysAndSliderReachAnAircraftSpawnedAfterTheirFirstStep()
	{
		StartToMenu();
		MissionGenerator.setCurrentMission(MissionOf(Learjet, 0));
		Application.platform = RuntimePlatform.Android;
		EngineLoop.LoadLevel("CenaBoeing");
		MissionCreator creator = Object.FindObjectOfType<MissionCreator>();
		// Disabling the creator for the first 0.1 s holds back the aircraft spawn. The keys and
		// slider must then reach engines that did not exist when the controls started.
		creator.enabled = false;
		EngineLoop.Run(0.1f);
		creator.enabled = true;
		EngineLoop.Run(0.2f);
		Engine[] engines = (Engine[])Object.FindObjectsOfType(typeof(Engine));
		Assert.Equal(2, engines.Length);
		// on a phone the keys reach the engines through the on-screen throttle alone, the slider through ThrottleController
		Key("5");
		EngineLoop.Run(0.1f);
		Assert.All(engines, e => Assert.Equal(0.5f, e.ThrottleController.GetAxisInput(), 3));
		Find("ThrottleSlider2").GetComponent<UISlider>().value = 0.3f;
		EngineLoop.Run(0.1f);
		Assert.All(engines, e => Assert.Equal(0.3f, e.ThrottleController.GetAxisInput(), 3));
	}

	[Fact]
	public void ThrottleButtonCyclesTheAircraftCameras()
	{
		Fly(Learjet, true);
		// The point (150, 600) is inside the camera button's inset, and each tap flips between the
		// chase and cockpit cameras.
		Touch(150, 600);
		Release();
		Assert.True(Camera("ChaseCamera").enabled);
		Assert.False(Camera("CockpitCamera").enabled);
		Touch(150, 600);
		Release();
		Assert.False(Camera("ChaseCamera").enabled);
		Assert.True(Camera("CockpitCamera").enabled);
	}

	[Fact]
	public void RudderSliderAndYawReachTheRudderAndPedalsAndItsButtonDoublesTheMinimap()
	{
		Fly(Learjet, true);
		UISlider slider = Find("RudderSlider").GetComponent<UISlider>();
		Transform pedal = Find("PedalLeft").transform;
		float rest = pedal.localPosition.z;
		// The slider's 0..1 maps onto the rudder's -1..1, so 0.75 gives 2 × 0.75 - 1 = 0.5. The
		// pedal moves 0.1 per unit of rudder: +0.05 here and -0.1 at full left yaw.
		slider.value = 0.75f;
		EngineLoop.Run(0.1f);
		Assert.Equal(0.5f, Surface("Rudder"), 3);
		Assert.Equal(rest + 0.05f, pedal.localPosition.z, 3);
		// The yaw axis overrides the slider and drags it to 0. Once yaw returns to 0, the slider
		// eases back to about 0.5, which centres the rudder.
		Input.SetAxis("Yaw", -1);
		EngineLoop.Run(0.5f);
		Assert.Equal(0f, slider.value);
		Assert.Equal(-1f, Surface("Rudder"));
		Assert.Equal(rest - 0.1f, pedal.localPosition.z, 3);
		Input.SetAxis("Yaw", 0);
		EngineLoop.Run(0.5f);
		Assert.Equal(0.5f, slider.value, 1);
		Assert.Equal(0f, Surface("Rudder"), 1);

		Camera minimap = Camera("MinimapCamera");
		GUITexture button = Texture("MinimapButton");
		float size = minimap.orthographicSize, width = minimap.rect.width, side = button.pixelInset.width;
		// The point (1800, 950) is inside the minimap button's inset. One tap doubles the camera's
		// size, the viewport width and the button width, and a second tap restores them exactly.
		Touch(1800, 950);
		Release();
		Assert.Equal(2 * size, minimap.orthographicSize);
		Assert.Equal(2 * width, minimap.rect.width, 4);
		Assert.Equal(2 * side, button.pixelInset.width);
		Touch(1800, 950);
		Release();
		Assert.Equal(size, minimap.orthographicSize);
		Assert.Equal(width, minimap.rect.width, 4);
		Assert.Equal(side, button.pixelInset.width);
	}

	[Theory]
	[InlineData(Learjet, false)]
	[InlineData(Boeing747, true)]
	public void GearKeyOrButtonPlaysTheGearUpAndDownSwitchingWheelsAndMovingSliderAndLever(int plane, bool inverted)
	{
		// With inverted set, gear down sits at clip time 2 and gear up at 0; otherwise it is the
		// reverse. The lever starts at a positive x when the gear is down.
		Fly(plane);
		AnimationState gear = Find("Gear").GetComponent<Animation>()["Gear"];
		WheelCollider[] wheels = Find("Wheels").GetComponentsInChildren<WheelCollider>();
		UISlider slider = Find("GearSlider").GetComponent<UISlider>();
		Transform lever = Find("GearHandle").transform;
		float down = inverted ? 2f : 0f, up = 2f - down, leverDown = lever.localPosition.x;
		Assert.Equal(down, gear.time);
		Assert.True(leverDown > 0);

		// One second into the 2 s travel the clip is at its middle, the wheels are already off,
		// the slider is at 0.5 and the lever at 0.
		Key("g");
		EngineLoop.Run(1f);
		Assert.Equal(1f, gear.time, 1);
		Assert.All(wheels, w => Assert.False(w.enabled));
		Assert.Equal(0.5f, slider.value, 1);
		Assert.Equal(0f, lever.localPosition.x, 2);
		// This click comes mid-travel, yet the gear still finishes going up 2.1 s after the key,
		// so the click does not reverse the motion under way.
		Click("GearButton");
		EngineLoop.Run(1.1f);
		Assert.False(GearControl.gearDown);
		Assert.Equal(up, gear.time);
		Assert.Equal(0.15f, slider.value);
		Assert.Equal(-leverDown, lever.localPosition.x, 4);

		// From the up position, a click lowers the gear over the full 2 s and re-enables the
		// wheels. The slider rests at 0.85 when down and 0.15 when up.
		Click("GearButton");
		EngineLoop.Run(2.1f);
		Assert.True(GearControl.gearDown);
		Assert.Equal(down, gear.time);
		Assert.All(wheels, w => Assert.True(w.enabled));
		Assert.Equal(0.85f, slider.value);
	}

	[Fact]
	public void EachAircraftStartsWithGearDownAndTheCessna172HidesTheGearControls()
	{
		Fly(Learjet);
		Key("g");
		EngineLoop.Run(2.1f);
		Assert.False(GearControl.gearDown);
		// Reloading the level resets the static gearDown to true and the lever to its down
		// position, and the next 'g' starts raising the gear with a positive clip speed.
		EngineLoop.LoadLevel("CenaBoeing");
		EngineLoop.Run(0.5f);
		Assert.True(GearControl.gearDown);
		Assert.True(Find("GearHandle").transform.localPosition.x > 0);
		Key("g");
		EngineLoop.Run(0.1f);
		Assert.True(Find("Gear").GetComponent<Animation>()["Gear"].speed > 0);

		Fly(Cessna);
		// The Cessna has no gear, so all three gear controls are inactive and no errors are
		// logged.
		Assert.False(Find("GearButton").activeInHierarchy);
		Assert.False(Find("GearSlider").activeInHierarchy);
		Assert.False(Find("JoystickGear").activeInHierarchy);
		Assert.Empty(Errors());
	}

	[Fact]
	public void EyeLooksOnlyWhileOneTouchHasLastedTwoStepsAndCameraButtonActivatesTheNextIndex()
	{
		Fly(Learjet, true);
		Transform eye = Find("EyeStick").transform;
		Click("CameraButton");
		Assert.True(Camera("ChaseCamera").enabled);
		Assert.False(Camera("CockpitCamera").enabled);
		// the button's tap counts as a second hit, so the eye stays still
		Touch(900, 540);
		EngineLoop.Run(0.1f);
		Touch(1100, 540);
		EngineLoop.Run(0.1f);
		Assert.Equal(0f, eye.localPosition.x);
		Release();

		// Two touches in back-to-back frames still leave the eye still. Only after 0.06 s more of
		// the same touch does the drag to 1000 move it, giving eyePosition.x of 1.
		Touch(900, 540);
		Touch(1100, 540);
		Assert.Equal(0f, eye.localPosition.x);
		EngineLoop.Run(0.06f);
		Touch(1000, 540);
		EngineLoop.Frame();
		Assert.True(eye.localPosition.x > 0);
		Assert.Equal(1f, JoystickEye.eyePosition.x, 3);
		Release();
		EngineLoop.Run(0.2f);
		Assert.Equal(0f, eye.localPosition.x, 4);

		// The second click moves the view from chase to cockpit, so the button steps to the next
		// camera each time.
		Click("CameraButton");
		Assert.False(Camera("ChaseCamera").enabled);
		Assert.True(Camera("CockpitCamera").enabled);
	}

	[Fact]
	public void PauseStopsTimeSoundMinimapAndStickAndResumeBringsThemBackTheStickInManualMode()
	{
		// Controller type 1 is shown as Manual. Switching to the accelerometer and then exiting
		// saves 0, which the end of the test reads back.
		PlayerPrefs.SetInt("CONTROLLER_TYPE", 1);
		Fly(Learjet, true);
		Assert.True(Texture("MancheArea").enabled);
		// Pausing zeroes timeScale, pauses audio, hides the minimap and hides the manual stick's
		// textures; resuming reverses each of these.
		Click("PauseButton");
		Assert.Equal(0f, Time.timeScale);
		Assert.True(AudioListener.pause);
		Assert.False(Find("Minimap").activeSelf);
		Assert.False(Texture("MancheArea").enabled || Texture("MancheStick").enabled);
		Click("ResumeButton");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(AudioListener.pause);
		Assert.True(Find("Minimap").activeSelf);
		Assert.True(Texture("MancheArea").enabled && Texture("MancheStick").enabled);

		Click("PauseButton");
		Assert.Equal("Control: Manual", Find("ControlLabel").GetComponent<UILabel>().text);
		// The calibrate button is absent under Manual and becomes clickable after the switch to
		// the accelerometer.
		Assert.Null(GameObject.Find("CalibrateButton"));
		Click("ControlButton");
		Assert.Equal("Control: Accelerometer", Find("ControlLabel").GetComponent<UILabel>().text);
		Assert.True(JoystickManche.usingAccelerometer);
		Click("ResumeButton");
		Assert.False(Texture("MancheArea").enabled || Texture("MancheStick").enabled);
		Click("PauseButton");
		// Calibrate opens its panel and leaves time running at 1 rather than paused.
		Click("CalibrateButton");
		Assert.True(Find("CalibrationPanel").activeSelf);
		Assert.Equal(1f, Time.timeScale);

		Click("PauseButton");
		// Exit restores time and sound at once and passes through the Loading level, which reaches
		// MainMenu within 0.2 s. TO_LOAD records that target.
		Click("ExitButton");
		Assert.Equal("Loading", Application.loadedLevelName);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(AudioListener.pause);
		EngineLoop.Run(0.2f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		PlayerPrefs.file = PlayerPrefs.file; // read back from the file
		Assert.Equal(0, PlayerPrefs.GetInt("CONTROLLER_TYPE", -1));
		Assert.Equal("MainMenu", PlayerPrefs.GetString("TO_LOAD"));
	}

	[Fact]
	public void BackButtonTogglesThePauseOncePerPressOnlyOnAPhone()
	{
		Fly(Learjet);
		// Escape does nothing off a phone. On Android a held key pauses only once, and only a
		// fresh press after a released frame resumes the game and hides the pause menu.
		Input.SetKey("escape", true);
		EngineLoop.Run(0.1f);
		Assert.Equal(1f, Time.timeScale);
		Input.SetKey("escape", false);
		Application.platform = RuntimePlatform.Android;
		Input.SetKey("escape", true);
		EngineLoop.Run(0.08f);
		Assert.Equal(0f, Time.timeScale);
		Input.SetKey("escape", false);
		EngineLoop.Frame();
		Input.SetKey("escape", true);
		EngineLoop.Frame();
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Find("PauseMenu").activeSelf);
	}

	[Fact]
	public void PhoneTiltLessTheCalibrationReachesTheSurfacesAndThePanelTakesThePresentTiltAsLevel()
	{
		// Calibration is zeroed so that raw tilt reaches the surfaces: x 0.2 goes to the ailerons
		// and y 0.5 to the elevator.
		CalibrationManager.calibrationValue = 0;
		Fly(Learjet, true);
		Input.acceleration = new Vector3(0.2f, 0.5f, -0.8f);
		EngineLoop.Run(0.1f);
		Assert.Equal(0.2f, Surface("AileronLeft"), 4);
		Assert.Equal(0.5f, Surface("Elevator"), 4);
		Click("PauseButton");
		Click("CalibrateButton");
		// Level takes the present tilt as level, closes the panel and brings the elevator to 0.
		// Afterwards the roll is still read straight from x, giving -0.2.
		Click("LevelButton");
		Assert.False(Find("CalibrationPanel").activeSelf);
		EngineLoop.Run(0.1f);
		Assert.Equal(0f, Surface("Elevator"), 4);
		Input.acceleration = new Vector3(-0.2f, 0.7f, 0.1f);
		EngineLoop.Run(0.1f);
		Assert.Equal(-0.2f, Surface("AileronRight"), 4);
		Assert.Equal(0.1f, Surface("Elevator"), 4);
	}
}
