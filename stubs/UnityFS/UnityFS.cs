// Stand-in for the UnityFS flight kit: the aircraft reads its airspeed, altitude and climb rate off
// its rigidbody and transform (flying it is the start's part), engines turn their throttle input
// into state, RPM (spooling toward the throttle's) and power, control surfaces and cockpit pieces
// take their input through an InputController, and the aircraft cameras switch on and off.
using UnityEngine;

/// <summary>Input of one control: a manual value in -1..1 once switched to manual input.</summary>
public class InputController
{
	public enum InputSource { Axis, Manual }

	InputSource source = InputSource.Axis;
	float manual;

	public void SetInputSource(InputSource inputSource) { source = inputSource; }
	public void SetManualInputMinusOneToOne(float value) { manual = Mathf.Clamp(value, -1f, 1f); }
	public float GetAxisInput() { return source == InputSource.Manual ? manual : 0f; }
}

public class Aircraft : MonoBehaviour
{
	public float GetAirspeedKnots() { return rigidbody != null ? rigidbody.velocity.magnitude * Conversions.MetersPerSecondToKnots : 0f; }
	public float GetAltitude() { return transform.position.y; }
	public float GetRateOfClimbFPM() { return rigidbody != null ? rigidbody.velocity.y * Conversions.MetersToFeet * 60f : 0f; }

	/// <summary>The cockpit's throttle levers follow the first engine, its pedals the rudder.</summary>
	void Start()
	{
		Engine[] engines = GetComponentsInChildren<Engine>(true);
		foreach (ThrottleStick stick in GetComponentsInChildren<ThrottleStick>(true))
			if (engines.Length > 0) stick.Controller = engines[0].ThrottleController;
		foreach (ControlSurface surface in GetComponentsInChildren<ControlSurface>(true))
			if (surface.Type == ControlSurface.SurfaceType.Rudder)
				foreach (RudderPedal pedal in GetComponentsInChildren<RudderPedal>(true)) pedal.Controller = surface.Controller;
	}
}

public class Engine : MonoBehaviour
{
	public enum EngineState { Off, Running }

	public float ForceAtMaxRPM = 10000f;
	public float IdleRPM = 800f;
	public float MaxRPM = 2800f;
	public float PitchAtIdleRPM = 0.5f;
	public AudioClip EngineRunClip;
	public EngineState CurrentEngineState = EngineState.Running;
	[HideInInspector]
	public InputController ThrottleController = new InputController();

	float rpm;

	public float GetEnginePowerZeroToOne() { return CurrentEngineState == EngineState.Running ? Mathf.Clamp01(ThrottleController.GetAxisInput()) : 0f; }

	/// <summary>The RPM that the state and throttle call for: idle to max when running, 0 when off.</summary>
	float TargetRPM { get { return CurrentEngineState == EngineState.Running ? IdleRPM + (MaxRPM - IdleRPM) * GetEnginePowerZeroToOne() : 0f; } }

	void Start() { rpm = TargetRPM; }

	/// <summary>The engine spools up and down: the RPM moves toward its target by the idle-to-max span in 2 seconds.</summary>
	void Update() { rpm = Mathf.MoveTowards(rpm, TargetRPM, (MaxRPM - IdleRPM) / 2f * Time.deltaTime); }

	public float GetRPM() { return rpm; }
}

public class ControlSurface : MonoBehaviour
{
	public enum SurfaceType { Aileron, Elevator, Rudder }

	public SurfaceType Type;
	[HideInInspector]
	public InputController Controller = new InputController();
}

public class AircraftCamera : MonoBehaviour
{
	public int cameraIndex;

	public void SetCameraActive(bool active)
	{
		Camera cam = GetComponent<Camera>();
		if (cam != null) cam.enabled = active;
	}
}

public class CenterOfGravity : MonoBehaviour { }
