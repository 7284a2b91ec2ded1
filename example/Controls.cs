// The flight scene's controls: stick, throttle, rudder, gear, view, pause and calibration.
// On-screen sticks are GUITextures under "Controls" (at the origin, so a directional's position is
// its stick input); their pixel insets are given at the 480x320 reference screen and scaled by
// JoystickController to the screen (1920x1080: x times 4, y, width and height times 3.375).
// NGUI sliders and buttons sit under "ControlsPanel", the panel that fades with the stick.
using UnityEngine;

namespace Example
{
	public static partial class Flight
	{
		/// <summary>
		/// Makes a GUITexture at the origin and sets its inset in 480x320 reference pixels, which
		/// JoystickController scales as the header says. For MancheArea (340, 20, 120, 120) on
		/// 1920x1080, x 340 * 4 = 1360 and width 120 * 3.375 = 405 give x 1360-1765. Likewise y 20
		/// * 3.375 = 67.5 and height 405 give y 67-472.
		/// </summary>
		static GUITexture Texture(string name, Transform parent, float x, float y, float w, float h)
		{
			GUITexture t = Scenes.Make(name, parent, Vector3.zero, typeof(GUITexture)).GetComponent<GUITexture>();
			t.pixelInset = new Rect(x, y, w, h);
			return t;
		}

		/// <summary>
		/// Makes a UISlider set to value (NGUI slider values run 0 to 1) with receiver as its
		/// eventReceiver. It then adds each extra script type to the slider's own object; with no
		/// types it only sets those two fields.
		/// </summary>
		static UISlider Slider(string name, Transform parent, float value, GameObject receiver, params System.Type[] scripts)
		{
			UISlider slider = Scenes.Make(name, parent, Vector3.zero, typeof(UISlider)).GetComponent<UISlider>();
			slider.value = value;
			slider.eventReceiver = receiver;
			foreach (System.Type t in scripts) slider.gameObject.AddComponent(t);
			return slider;
		}

		static partial void BuildControls(GameObject world)
		{
			Transform controls = Scenes.Make("Controls", null, Vector3.zero).transform;
			UIPanel panel = Scenes.Make("ControlsPanel", controls, Vector3.zero, typeof(UIPanel)).GetComponent<UIPanel>();

			// Stick: screen x 1360-1765, y 67-472.
			JoystickManche manche = Scenes.Make("JoystickManche", controls, Vector3.zero, typeof(JoystickManche)).GetComponent<JoystickManche>();
			manche.joypadArea = Texture("MancheArea", manche.transform, 340, 20, 120, 120);
			manche.joypadDirectional = Texture("MancheStick", manche.transform, 380, 60, 40, 40);
			manche.panelNGui = panel;

			// Throttle: area x 80-249, y 67-472 (the default pair shows until the aircraft is found);
			// camera button x 80-215, y 540-675.
			JoystickThrottle throttle = Scenes.Make("JoystickThrottle", controls, Vector3.zero, typeof(JoystickThrottle)).GetComponent<JoystickThrottle>();
			// Throttle, rudder and gear set this false; the stick and eye leave it at the
			// component's default.
			throttle.onReleaseReturnPosition = false;
			throttle.joypadArea = Texture("ThrottleArea", throttle.transform, 20, 20, 50, 120);
			throttle.joypadDirectional = Texture("ThrottleHandle", throttle.transform, 30, 60, 30, 40);
			// The one-, two- and four-engine pairs share the default pair's insets, so whichever
			// pair is shown sits in the same x 80-249, y 67-472 box.
			throttle.areaOneEngine = Texture("ThrottleArea1", throttle.transform, 20, 20, 50, 120);
			throttle.areaTwoEngines = Texture("ThrottleArea2", throttle.transform, 20, 20, 50, 120);
			throttle.areaFourEngines = Texture("ThrottleArea4", throttle.transform, 20, 20, 50, 120);
			throttle.directionalOneEngine = Texture("ThrottleHandle1", throttle.transform, 30, 60, 30, 40);
			throttle.directionalTwoEngines = Texture("ThrottleHandle2", throttle.transform, 30, 60, 30, 40);
			throttle.directionalFourEngines = Texture("ThrottleHandle4", throttle.transform, 30, 60, 30, 40);
			throttle.joypadFireButton = Texture("ThrottleButton", throttle.transform, 20, 160, 40, 40);

			// Minimap button: x 1720-1855, y 877-1012 (doubled: x 1585-1855, y 742-1012).
			JoystickRudder rudder = Scenes.Make("JoystickRudder", controls, Vector3.zero, typeof(JoystickRudder)).GetComponent<JoystickRudder>();
			rudder.onReleaseReturnPosition = false;
			rudder.joypadFireButton = Texture("MinimapButton", rudder.transform, 430, 260, 40, 40);

			// Gear lever: area x 360-495, y 67-337; its button x 360-495, y 371-506.
			JoystickGear gear = Scenes.Make("JoystickGear", controls, Vector3.zero, typeof(JoystickGear)).GetComponent<JoystickGear>();
			gear.onReleaseReturnPosition = false;
			gear.joypadArea = Texture("GearArea", gear.transform, 90, 20, 40, 80);
			gear.joypadDirectional = Texture("GearHandle", gear.transform, 100, 40, 20, 40);
			gear.joypadFireButton = Texture("GearToggle", gear.transform, 90, 110, 40, 40);

			// Eye stick: x 640-1180, y 337-742.
			JoystickEye eye = Scenes.Make("JoystickEye", controls, Vector3.zero, typeof(JoystickEye)).GetComponent<JoystickEye>();
			eye.joypadArea = Texture("EyeArea", eye.transform, 160, 100, 160, 120);
			eye.joypadDirectional = Texture("EyeStick", eye.transform, 220, 140, 40, 40);

			// The three engine sliders start at 0 and name the controller's own object as
			// eventReceiver. ThrottleController keeps each slider's object in its one-, two- and
			// four-engine fields.
			ThrottleController throttleSliders = Scenes.Make("ThrottleSliders", panel.transform, Vector3.zero, typeof(ThrottleController)).GetComponent<ThrottleController>();
			throttleSliders.areaOneEngine = Slider("ThrottleSlider1", throttleSliders.transform, 0, throttleSliders.gameObject).gameObject;
			throttleSliders.areaTwoEngines = Slider("ThrottleSlider2", throttleSliders.transform, 0, throttleSliders.gameObject).gameObject;
			throttleSliders.areaFourEngines = Slider("ThrottleSlider4", throttleSliders.transform, 0, throttleSliders.gameObject).gameObject;
			// The rudder slider starts at 0.5, the middle of the slider range, and carries
			// RudderController itself instead of naming a receiver.
			Slider("RudderSlider", panel.transform, 0.5f, null, typeof(RudderController));
			// GearController sits on the gear button and is given the gear slider, which starts at
			// 0.85.
			Scenes.Button("GearButton", panel.transform, null, "clicked", typeof(GearController)).GetComponent<GearController>().sliderGear = Slider("GearSlider", panel.transform, 0.85f, null);
			Scenes.Button("CameraButton", panel.transform, null, "clicked", typeof(ChangeCameraController));

			// The on-screen button and the device back key reach one handler: DeviceBackButton,
			// set to custom, targets enablePause on this same object.
			PauseController pause = Scenes.Button("PauseButton", panel.transform, null, "enablePause", typeof(PauseController), typeof(DeviceBackButton)).GetComponent<PauseController>();
			DeviceBackButton back = pause.GetComponent<DeviceBackButton>();
			back.action = DeviceBackButton.Action.custom;
			back.targetObject = pause.gameObject;
			back.functionTarget = "enablePause";
			// Finds the Minimap that Flight.Build makes before it calls BuildControls.
			// GameObject.Find returns only active objects, so both that call order and Minimap
			// staying active matter here.
			pause.minimap = GameObject.Find("Minimap");
			// Pause gets the stick's two textures, the same objects JoystickManche holds.
			pause.mancheBkg = manche.joypadArea;
			pause.mancheLever = manche.joypadDirectional;
			// The pause menu stays active while its buttons are made under it, and is switched off
			// only after they exist.
			pause.pauseMenu = Scenes.Make("PauseMenu", controls, Vector3.zero);
			Scenes.Button("ResumeButton", pause.pauseMenu.transform, pause.gameObject, "resumeGame");
			GameObject control = Scenes.Button("ControlButton", pause.pauseMenu.transform, pause.gameObject, "changeControl");
			// The label is a child of the control button, not of the menu itself.
			pause.lblChangeControl = Scenes.Make("ControlLabel", control.transform, Vector3.zero, typeof(UILabel)).GetComponent<UILabel>();
			pause.calibrate = Scenes.Button("CalibrateButton", pause.pauseMenu.transform, pause.gameObject, "recalibrate");
			Scenes.Button("ExitButton", pause.pauseMenu.transform, pause.gameObject, "exit");
			pause.pauseMenu.SetActive(false);
			// The calibration panel's LevelButton sends calibrate to the panel itself, where
			// CalibrationManager sits. The panel is then hidden like the pause menu.
			pause.calibratePanel = Scenes.Make("CalibrationPanel", controls, Vector3.zero, typeof(CalibrationManager));
			Scenes.Button("LevelButton", pause.calibratePanel.transform, pause.calibratePanel, "calibrate");
			pause.calibratePanel.SetActive(false);
		}
	}
}
