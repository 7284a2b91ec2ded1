/*
 * Flies a mission in a chosen weather and steps frames to check the scene effects. These cover sky
 * and fog by weather, rain, lightning and thunder, camera jolts, engine exhaust, smoke and
 * propeller fades, wheel spin, shadow, airport lights, PAPI, beacons, radio chatter, the audio
 * listener and camera set-up. Fly stores the weather in PlayerPrefs before loading the level and
 * returns the Player-tagged aircraft after one frame; tests then move it, set its velocity or
 * throttle, and run frames. Random.seed is fixed where timings or clips are random so that counts
 * stay repeatable. Static switches such as TimeOfTheDay.lightsOn are reset in finally blocks.
 */
using System.Collections.Generic;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

/// <summary>Weather, storm, engine effects, airport lights, sound and cameras in the flight.</summary>
public class EffectsTests : GameTest
{
	/// <summary>From the menu into the mission (aircraft in indice order) in the weather; one frame in.</summary>
	static GameObject Fly(int plane, int mission, int weather)
	{
		StartToMenu();
		// The weather is written before the level loads so that it is in place when the scene
		// starts.
		PlayerPrefs.SetInt(MissionCreator.WEATHER, weather);
		MissionGenerator.setCurrentMission(MissionOf(plane, mission));
		EngineLoop.LoadLevel("CenaBoeing");
		EngineLoop.Frame();
		return GameObject.FindGameObjectWithTag("Player");
	}

	/// <summary>Moves the on-screen throttle as the digit keys do (its area is found 0.05 s into the flight).</summary>
	static void Throttle(float value)
	{
		// A call made before 0.1 s first steps frames up to that time.
		if (Time.time < 0.1f) RunTo(0.1f);
		Object.FindObjectOfType<JoystickThrottle>().setPositionZeroAUm(0, value);
	}

	static T[] All<T>() where T : Object { return (T[])Object.FindObjectsOfType(typeof(T)); }

	/// <summary>
	/// This steps whole frames, so it stops on the first frame at or past the time and may
	/// overshoot by up to one frame.
	/// </summary>
	static void RunTo(float time) { while (Time.time < time) EngineLoop.Frame(); }

	// ---- weather ----

	[Theory]
	[InlineData(0, "ClearSky", 80)]
	[InlineData(1, "SomeClouds", 64)]
	[InlineData(2, "Raining", 50)]
	[InlineData(3, "ThunderStorm", 50)]
	public void WeatherTurnsOnItsSkyRainAndTintAndThinsTheFogForRainAndStorm(int weather, string sky, int tint)
	{
		// Only the weather's own sky is active. Rain and storm (weather 2 and 3) add rain and
		// white fog at a tenth of the density, 0.00005 against 0.0005. The terrain emission's
		// green is tint / 255, for example 50 / 255 ≈ 0.196 in rain.
		Fly(0, 0, weather);
		foreach (string s in new[] { "ClearSky", "SomeClouds", "Raining", "ThunderStorm" }) Assert.Equal(s == sky, Find(s).activeSelf);
		Assert.Equal(weather >= 2, Find("Rain").activeSelf);
		Assert.Equal(tint / 255f, ((GameObject)Resources.Load("NewTerrain/Terrain_1_1")).renderer.sharedMaterial.GetColor("_Emission").g, 4);
		Assert.Equal(weather >= 2 ? 0.00005f : 0.0005f, RenderSettings.fogDensity, 7);
		Assert.Equal(weather >= 2 ? Color.white : new Color(0.6f, 0.7f, 0.8f), RenderSettings.fogColor);
	}

	[Fact]
	public void RainFollowsTheMainCameraWithOneSplashAndStopsAbove9000()
	{
		// Rain is parented to Camera.main and sits at its position, and switching cameras moves it
		// to the chase camera within 0.3 s.
		GameObject aircraft = Fly(0, 0, 2);
		EngineLoop.Run(1f);
		Transform rain = Find("Rain").transform, cockpit = Camera.main.transform;
		Assert.Same(cockpit, rain.parent);
		Assert.Equal("CockpitCamera", cockpit.name);
		Assert.Equal(cockpit.position, rain.position);
		cockpit.camera.enabled = false;
		aircraft.transform.Find("CameraRig/ChaseCamera").camera.enabled = true;
		EngineLoop.Run(0.3f);
		Assert.Equal("ChaseCamera", rain.parent.name);
		// Moving 9500 up puts the aircraft above 9000 and turns the rain off. Dropping 1000, to
		// about 8500, turns it on again.
		aircraft.transform.position += Vector3.up * 9500;
		EngineLoop.Run(0.6f);
		Assert.False(rain.gameObject.activeSelf);
		aircraft.transform.position -= Vector3.up * 1000;
		EngineLoop.Run(0.6f);
		Assert.True(rain.gameObject.activeSelf);
		// Exactly one splash clone exists, at height 0.2 under the cockpit camera's x and z.
		ParticleEmitter splash = Assert.Single(All<ParticleEmitter>(), p => p.name == "RainSplash(Clone)");
		Assert.Equal(new Vector3(cockpit.position.x, 0.2f, cockpit.position.z), splash.transform.position);
	}

	/// <summary>Runs frames and gives each jolt's sideways offset; every jolt must settle within 0.2 s.</summary>
	static List<float> Jolts(Transform rig, Vector3 first, float seconds)
	{
		// Here off counts consecutive frames away from rest. The first such frame records the
		// jolt's x, and each later frame checks that y stays at first.y plus that x until the rig
		// returns. The loop treats each frame as 0.02 s, so 11 frames away, 0.22 s, is the most
		// allowed.
		List<float> jolts = new List<float>();
		int off = 0;
		for (int i = 0; i < seconds / 0.02f; i++)
		{
			EngineLoop.Frame();
			if (rig.localPosition == first) { off = 0; continue; }
			if (off++ == 0) jolts.Add(rig.localPosition.x);
			Assert.Equal(first.y + jolts[jolts.Count - 1], rig.localPosition.y, 4);
			Assert.True(off <= 11, "the rig did not settle back");
		}
		return jolts;
	}

	[Fact]
	public void TurbulenceJoltsTheCameraRigByWeatherSpeedAndAltitudeAndSettles()
	{
		// The seed fixes the jolt sequence. At rest in the storm there are no jolts, and at speed
		// 20 near the ground there are at least three of 0.1 to 3.9. At 750 up at least one jolt
		// exceeds 3.9, and at 5000 up every jolt is ten times smaller, 0.01 to 0.39.
		Random.seed = 9;
		GameObject aircraft = Fly(0, 0, 3);
		Transform rig = aircraft.transform.Find("CameraRig");
		Vector3 first = rig.localPosition;
		Assert.Empty(Jolts(rig, first, 4f));
		aircraft.rigidbody.velocity = new Vector3(20, 0, 0);
		List<float> low = Jolts(rig, first, 8f);
		Assert.True(low.Count >= 3);
		Assert.All(low, x => Assert.InRange(Mathf.Abs(x), 0.1f, 3.9f));
		aircraft.transform.position = new Vector3(0, 750, 0);
		Assert.Contains(Jolts(rig, first, 12f), x => Mathf.Abs(x) > 3.9f);
		aircraft.transform.position = new Vector3(0, 5000, 0);
		Assert.All(Jolts(rig, first, 8f), x => Assert.InRange(Mathf.Abs(x), 0.01f, 0.39f));
	}

	[Fact]
	public void LightsAndTheirChildrenFollowTheDayNightSwitchEachWay()
	{
		Fly(0, 0, 0);
		// There is one TimeOfTheDay per airport. Switching the static lightsOn each way twice
		// shows that the lights and their Glow children follow it within one frame, and the
		// finally block leaves it off.
		TimeOfTheDay[] lights = All<TimeOfTheDay>();
		Assert.Equal(World.Airports.Length, lights.Length);
		try
		{
			foreach (bool on in new[] { false, true, false, true })
			{
				TimeOfTheDay.lightsOn = on;
				EngineLoop.Frame();
				Assert.All(lights, l => Assert.Equal(on, l.GetComponent<Light>().enabled));
				Assert.All(lights, l => Assert.Equal(on, l.transform.Find("Glow").gameObject.activeSelf));
			}
		}
		finally { TimeOfTheDay.lightsOn = false; }
	}

	// ---- storm ----

	[Fact]
	public void StormStrikesAtRandomIntervalsWithFlashesAndBoltsThatGrowSegmentBySegmentAndBlinkOut()
	{
		// Seed 3 fixes the strike timing. Strikes are matched by reference because a destroyed one
		// compares equal to null.
		Random.seed = 3;
		Fly(0, 0, 3);
		List<LightningManager> strikes = new List<LightningManager>();
		List<float> times = new List<float>(), intensities = new List<float>();
		ThunderManager bolt = null;
		LineRenderer line = null;
		List<int> grown = new List<int>();
		int blinks = 0;
		bool shown = true;
		for (int i = 0; i < 1500; i++)
		{
			EngineLoop.Frame();
			foreach (LightningManager l in All<LightningManager>())
				if (!strikes.Any(s => ReferenceEquals(s, l))) { strikes.Add(l); times.Add(Time.time); }
			// Intensities of the first strike's light other than 1 are collected once each, to
			// show that it flashes through several values between 3 and 15 before it is destroyed.
			if (strikes.Count > 0 && strikes[0] != null && strikes[0].light.intensity != 1 && !intensities.Contains(strikes[0].light.intensity)) intensities.Add(strikes[0].light.intensity);
			// ReferenceEquals is true only until a bolt is first found. After that bolt is
			// destroyed, bolt != null is false, so the loop stops looking and later bolts are
			// ignored.
			if (ReferenceEquals(bolt, null)) bolt = All<ThunderManager>().FirstOrDefault();
			else if (bolt != null && (line = bolt.GetComponent<LineRenderer>()) != null)
			{
				// Trailing duplicate points are not counted, so positions a, b, c, c, c count as
				// 3.
				int n = line.positionCount;
				while (n > 1 && line.GetPosition(n - 2) == line.GetPosition(n - 1)) n--;
				if (grown.Count == 0 || grown[grown.Count - 1] != n) grown.Add(n);
				// The variable shown tracks the line's enabled state, and each change to disabled
				// counts as one blink.
				if (line.enabled != shown && !(shown = line.enabled)) blinks++;
			}
		}
		Assert.True(times.Count >= 4);
		for (int i = 1; i < times.Count; i++) Assert.InRange(times[i] - times[i - 1], 0.49f, 9.93f);
		// Rounded to 0.1 s, the gaps are not all equal, so the interval varies.
		Assert.True(times.Skip(1).Select((t, i) => System.Math.Round(t - times[i], 1)).Distinct().Count() > 1);
		Assert.True(strikes[0] == null);
		Assert.InRange(intensities.Count, 6, 30);
		Assert.All(intensities, x => Assert.InRange(x, 3f, 15f));
		Assert.True(bolt == null);
		// The counts must run up one at a time from the first, for example 2, 3, 4, so the bolt
		// grows a single segment per change and ends with 5 to 14 points.
		Assert.Equal(Enumerable.Range(grown[0], grown.Count), grown);
		Assert.InRange(grown.Last(), 5, 14);
		Assert.InRange(blinks, 3, 5);
	}

	/// <summary>
	/// Holds, for each thunder sound, its parent lightning, when it appeared, when its audio first
	/// existed, and the clip assigned at that time.
	/// </summary>
	class Heard { public ThunderSoundManager sound; public LightningManager lightning; public float born, played = -1; public AudioClip clip; }

	[Fact]
	public void ThunderPlaysARandomClipDelayedAndPitchedByItsVolumeThenRemovesItself()
	{
		Random.seed = 5;
		Fly(0, 0, 3);
		List<Heard> heard = new List<Heard>();
		int removedItself = 0;
		for (int i = 0; i < 3000; i++)
		{
			EngineLoop.Frame();
			foreach (ThunderSoundManager s in All<ThunderSoundManager>())
				if (!heard.Any(h => ReferenceEquals(h.sound, s))) heard.Add(new Heard { sound = s, lightning = s.transform.parent.GetComponent<LightningManager>(), born = Time.time });
			foreach (Heard h in heard)
			{
				// The first frame with an AudioSource marks the play. Its delay from creation is
				// 0.19 to 1.03 s, and the pitch is 0.75 plus half the delay, with up to 0.015
				// below allowed; a 0.5 s delay, for example, gives a pitch of 1.0.
				if (h.sound != null && h.played < 0 && h.sound.audio != null)
				{
					h.played = Time.time;
					h.clip = h.sound.audio.clip;
					Assert.InRange(h.played - h.born, 0.19f, 1.03f);
					Assert.InRange(h.sound.audio.pitch - 0.75f - (h.played - h.born) / 2, -0.015f, 0.001f);
					Assert.Contains(h.clip, Prefabs.ThunderClips);
					Assert.True(h.sound.audio.isPlaying);
				}
				// Once the sound object is gone while its lightning remains, the time since play
				// matches the clip length to 0.1 s. Clearing lightning stops the same sound from
				// being counted twice.
				if (h.sound == null && h.lightning != null && h.played >= 0)
				{
					Assert.Equal(h.clip.length, Time.time - h.played, 1);
					h.lightning = null;
					removedItself++;
				}
			}
		}
		Assert.True(removedItself >= 1);
		// With seed 5, exactly two different clips are heard.
		Assert.True(heard.Select(h => h.clip).Where(c => c != null).Distinct().Count() == 2);
	}

	// ---- engine effects ----

	[Fact]
	public void ExhaustLifetimesFollowTheFirstEnginesPowerAndTheExhaustStopsWithAnyEngine()
	{
		GameObject aircraft = Fly(3, 0, 0);
		// The exhaust is read from the first JetEngineManager; at idle, fire minEnergy is 1.
		JetEngineManager jet = aircraft.GetComponentInChildren<JetEngineManager>();
		Engine[] engines = aircraft.GetComponentsInChildren<Engine>();
		EngineLoop.Run(0.1f);
		Assert.Equal(1f, jet.emitterFire.minEnergy, 3);
		Throttle(1);
		// The second engine is set to 0 while the throttle goes to full, and the lifetimes still
		// reach full-power values, so they follow the first engine only.
		engines[1].ThrottleController.SetManualInputMinusOneToOne(0);
		EngineLoop.Frame();
		Assert.Equal(new[] { 4f, 4f, 2f, 0.8f, 0.4f }, new[] { jet.emitterFire.minEnergy, jet.emitterFire.maxEnergy, jet.emitterCircle.minEnergy, jet.emitterFlash.maxEnergy, jet.emitterSparcle.minEnergy }.Select(e => (float)System.Math.Round(e, 3)));
		// Switching off only the second engine is enough to deactivate the exhaust object.
		engines[1].CurrentEngineState = Engine.EngineState.Off;
		EngineLoop.Frame();
		Assert.False(jet.gameObject.activeSelf);
	}

	[Fact]
	public void SmokeOfEachEngineDriftsBackWithTheFirstEnginesRpm()
	{
		GameObject aircraft = Fly(3, 0, 0);
		EngineLoop.Run(0.3f);
		Transform smoke = aircraft.transform.Find("Smoke");
		Engine[] engines = aircraft.GetComponentsInChildren<Engine>();
		// The smoke children sit at the engines in order. The second puff drifts back at -4 × 3000
		// / 10000 = -1.2 at idle, at -4 at full power, and at -1 once the first engine is off.
		Assert.Equal(engines.Select(e => e.transform.position), smoke.Cast<Transform>().Select(t => t.position));
		ParticleEmitter puff = smoke.GetChild(1).particleEmitter;
		Assert.Equal(-4f * 3000 / 10000, puff.localVelocity.z, 3);
		Throttle(1);
		EngineLoop.Run(2.1f);
		Assert.Equal(-4f, puff.localVelocity.z, 3);
		engines[0].CurrentEngineState = Engine.EngineState.Off;
		EngineLoop.Run(3);
		Assert.Equal(-1f, puff.localVelocity.z, 3);
	}

	[Fact]
	public void PropellerFadesFromTheSlowToTheFastBladesWithRpm()
	{
		GameObject aircraft = Fly(0, 0, 0);
		PropelerController prop = aircraft.GetComponentInChildren<PropelerController>();
		// Each step lists the throttle, then the fast-blade alpha and the slow-blade alpha after
		// 2.1 s. At idle only the slow blades show, at 0.9; at 0.5 the alphas are 0.5 and 0.4; at
		// 0.9 only the fast blades show, at 0.7.
		foreach (float[] step in new[] { new[] { 0f, 0f, 0.9f }, new[] { 0.5f, 0.5f, 0.4f }, new[] { 0.9f, 0.7f, 0f } })
		{
			Throttle(step[0]);
			EngineLoop.Run(2.1f);
			Assert.Equal(step[1], prop.propelerFast.color.a, 3);
			Assert.Equal(step[2], prop.propeler.color.a, 3);
		}
		// full power from idle spools up through the fade: half way in a second, then the fast blades
		Throttle(0);
		EngineLoop.Run(2.1f);
		Throttle(1);
		EngineLoop.Run(1);
		Assert.Equal(0.5f, prop.propelerFast.color.a, 1);
		EngineLoop.Run(1.1f);
		Assert.Equal(0.7f, prop.propelerFast.color.a, 3);
	}

	[Fact]
	public void WheelsSpinWithAirspeedAndSlowlyOnceAirborne()
	{
		GameObject aircraft = Fly(0, 0, 0);
		Transform tyre = aircraft.transform.Find("Wheels/WheelLeft/Tyre");
		foreach (float[] step in new[] { new[] { 50f, 1.5f, 25f }, new[] { 300f, 1.5f, 50f }, new[] { 50f, 100f, 1f } })
		{
			// Each step gives a speed in knots converted to velocity, a height, and the expected
			// tyre turn between two frames. At 50 kn on the ground the turn is 25°, at 300 kn only
			// 50°, and at 50 kn with the aircraft 100 up just 1°.
			aircraft.rigidbody.velocity = new Vector3(0, 0, step[0] / Conversions.MetersPerSecondToKnots);
			aircraft.transform.position = new Vector3(0, step[1], 0);
			// One frame lets the new speed take effect before the measured frame.
			EngineLoop.Frame();
			Quaternion before = tyre.rotation;
			EngineLoop.Frame();
			Assert.Equal(step[2], Quaternion.Angle(before, tyre.rotation), 1);
		}
	}

	[Fact]
	public void ShadowFollowsTheAircraftOnTheGroundGrowingAndFadingWithAltitude()
	{
		GameObject aircraft = Fly(0, 0, 0);
		EngineLoop.Frame();
		Transform shadow = Find("Shadow").transform;
		// The shadow has no parent, so it is positioned each frame rather than carried along with
		// the aircraft.
		Assert.Null(shadow.parent);
		foreach (float y in new[] { 0f, 100f })
		{
			aircraft.transform.position = new Vector3(500, y, 700);
			aircraft.transform.eulerAngles = new Vector3(0, 30, 0);
			EngineLoop.Frame();
			// At height y the shadow sits y/2 further along x and z on the ground, for example
			// (550, 0, 750) at 100 up. It scales as 10 + y/10 and fades as 0.6 - y/400, giving 20
			// and 0.35 at 100 up.
			Assert.True((shadow.position - new Vector3(500 + y / 2, 0, 700 + y / 2)).magnitude < 0.01f);
			Assert.True(shadow.rotation == Quaternion.Euler(90, 30, 0));
			Assert.Equal(10f + y / 10, shadow.localScale.x, 3);
			Assert.Equal(0.6f - y / 400, shadow.renderer.material.color.a, 3);
		}
	}

	// ---- airport lights ----

	[Fact]
	public void RunwayLightRowsAreBuiltOnceForTheMachinesQualityAndScaledByTheCamerasDistance()
	{
		Fly(0, 0, 0);
		// After 4 s the lights are built. The first child is still the same object a second later,
		// so the row is not rebuilt.
		EngineLoop.Run(4f);
		Transform airport = Find("Lights XCEN").transform, runway = airport.Find("RunwayLights 09-27");
		Transform firstLight = runway.GetChild(0);
		EngineLoop.Run(1f);
		Assert.Same(firstLight, runway.GetChild(0));
		Assert.Equal(430, runway.childCount);
		// More than two processors selects all 430 renderers, two selects 188 and fewer selects
		// 122; all 430 children exist in every case.
		int quality = SystemInfo.processorCount > 2 ? 0 : SystemInfo.processorCount == 2 ? 1 : 2;
		Assert.Equal(new[] { 430, 188, 122 }[quality], runway.GetComponentsInChildren<MeshRenderer>().Length);
		// Building disables RunwayLights and leaves no CombineChildren on the runway.
		Assert.False(runway.GetComponent<RunwayLights>().enabled);
		Assert.Null(runway.GetComponent<CombineChildren>());
		Transform[] centre = runway.Cast<Transform>().Where(t => t.localPosition.x == 0 && t.localPosition.z > 0 && t.localPosition.z < 2990 && t.renderer != null).ToArray();
		Assert.NotEmpty(centre);
		Assert.All(centre, t => Assert.Equal(6f * 300 / 99999, t.localScale.x, 4));
		// a green row of 20 beyond the edges at each end: landing at z 0, takeoff at the last edge light
		float edge = runway.GetComponent<RunwayLights>().distanceFromCenter;
		float[] greenRows = runway.Cast<Transform>().Where(t => Mathf.Abs(t.localPosition.x) > edge).GroupBy(t => t.localPosition.z).Where(g => g.Count() == 20).Select(g => g.Key).ToArray();
		Assert.Equal(2, greenRows.Length);
		Assert.Equal(0f, greenRows.Min());
		// The airport's third child scales to 6 + 300 / 150 = 8.
		Assert.Equal(6f + 300 / 150f, airport.GetChild(2).localScale.x, 3);
		Assert.Empty(Errors());
	}

	/// <summary>
	/// Counts mesh renderers under an airport's first light group, so 0 means its runway meshes are
	/// hidden.
	/// </summary>
	static int Lit(string airport) { return Find("Lights " + airport).transform.GetChild(0).GetComponentsInChildren<MeshRenderer>().Length; }

	[Fact]
	public void RunwayManagerChasesTheBlinkLightAndShowsRunwayMeshesOnlyWithin10000()
	{
		GameObject aircraft = Fly(0, 0, 0);
		EngineLoop.Run(4f);
		Transform blink = Find("Lights XCEN").transform.GetChild(2);
		List<float> xs = new List<float>();
		for (int i = 0; i < 100; i++)
		{
			EngineLoop.Frame();
			if (xs.Count == 0 || xs.Last() != blink.position.x) xs.Add(blink.position.x);
		}
		// The blink child moves one step of 3000 / 99 / 5 ≈ 6.06 forward or 19 steps back,
		// matching a loop of 20 positions that wraps to its start. In 100 frames it visits 9 to 11
		// distinct positions.
		float step = 3000f / 99 / 5;
		Assert.InRange(xs.Count, 9, 11);
		for (int i = 1; i < xs.Count; i++) Assert.Contains(System.Math.Round((xs[i] - xs[i - 1]) / step, 2), new[] { 1.0, -19.0 });
		Assert.True(Lit("XCEN") > 0);
		Assert.Equal(0, Lit("XNOR"));
		// From (-18000, 300, 16000), XCEN's meshes are hidden and XNOR's are shown within 0.3 s.
		aircraft.transform.position = new Vector3(-18000, 300, 16000);
		EngineLoop.Run(0.3f);
		Assert.Equal(0, Lit("XCEN"));
		Assert.True(Lit("XNOR") > 0);
	}

	[Fact]
	public void PapiShowsWhiteAndRedByApproachAngleScalesNearTheThresholdAndHidesOnTheGround()
	{
		GameObject aircraft = Fly(0, 0, 0);
		PAPI_Script papi = Find("PAPI XCEN").GetComponent<PAPI_Script>();
		GameObject[] lamps = { papi.L0, papi.L1, papi.L2, papi.L3 };
		EngineLoop.Run(0.5f);
		// At the start, with the aircraft on the ground, every lamp is inactive.
		Assert.All(lamps, l => Assert.False(l.activeSelf));
		// angle above the lights, distance, side offset -> white lamps (from L0), scale
		foreach (float[] c in new[] { new[] { 1f, 1000, 0, 0, 6 }, new[] { 4f, 1000, 0, 1, 6 }, new[] { 6f, 400, 0, 2, 4.02f }, new[] { 12f, 1000, 0, 3, 6 }, new[] { 14f, 1000, 0, 4, 6 }, new[] { 1f, 1000, 500, 4, 6 } })
		{
			Transform p = papi.transform;
			// The height is distance × tan(angle), so the aircraft sees the lights at that angle.
			// At 1° no lamp is white, at 4° one, at 6° two, at 12° three and at 14° all four. At
			// 1° but 500 sideways all four are white. The scale is 6 except for 4.02 at 400.
			aircraft.transform.position = p.position - p.forward * c[1] + p.right * c[2] + Vector3.up * c[1] * Mathf.Sin(c[0] * Mathf.Deg2Rad) / Mathf.Cos(c[0] * Mathf.Deg2Rad);
			EngineLoop.Run(0.4f);
			Assert.Equal(Enumerable.Range(0, 4).Select(i => i < c[3] ? papi.materialWhite : papi.materialRed), lamps.Select(l => l.renderer.sharedMaterial));
			Assert.All(lamps, l => { Assert.True(l.activeSelf); Assert.Equal(c[4], l.transform.localScale.x, 1); });
		}
	}

	[Fact]
	public void BeaconsFlashForATenthOfASecondEveryTwoSeconds()
	{
		Fly(0, 0, 0);
		float start = Time.time;
		Light beacon = Find("Beacon").light;
		Renderer quad = Find("BeaconQuad").renderer;
		// Each entry is a time after the start with the expected state: on at 2.05, off at 2.15
		// and at 4.05, on at 4.15 and off at 4.25. Each flash therefore lasts under 0.2 s.
		foreach (float[] at in new[] { new[] { 2.05f, 1 }, new[] { 2.15f, 0 }, new[] { 4.05f, 0 }, new[] { 4.15f, 1 }, new[] { 4.25f, 0 } })
		{
			RunTo(start + at[0]);
			Assert.Equal(at[1] == 1, beacon.enabled);
			Assert.Equal(at[1] == 1, quad.enabled);
		}
	}

	// ---- sound ----

	[Fact]
	public void RadioChatterPlaysRandomClipsAtRandomIntervalsAndStopsForGoodWithoutClips()
	{
		Random.seed = 4;
		Fly(0, 0, 0);
		float start = Time.time;
		GameObject atc = Find("ATC");
		List<float> plays = new List<float>();
		HashSet<string> clips = new HashSet<string>();
		bool was = false;
		for (int i = 0; i < 5500; i++)
		{
			// At frame 3000, 60 s in at a 0.02 s frame, the clip list is emptied. Restoring it at
			// frame 3800 brings no more plays, so the last play falls before 60 s plus one longest
			// gap.
			if (i == 3000) atc.GetComponent<ATCManager>().lstClip = new AudioClip[0];
			if (i == 3800) atc.GetComponent<ATCManager>().lstClip = Prefabs.RadioClips;
			EngineLoop.Frame();
			// A play is counted on the frame isPlaying turns true. The first comes at 2 s and
			// later ones every 5 to 15 s.
			if (atc.audio.isPlaying && !was) { plays.Add(Time.time - start); clips.Add(atc.audio.clip.name); }
			was = atc.audio.isPlaying;
		}
		Assert.Equal(2f, plays[0], 1);
		for (int i = 1; i < plays.Count; i++) Assert.InRange(plays[i] - plays[i - 1], 4.98f, 15.02f);
		Assert.True(plays.Count >= 4);
		Assert.True(plays.Last() < 60 + 15.02f);
		Assert.True(clips.Count > 1);
	}

	[Fact]
	public void TheCockpitListenerTurnsOnAfterASecond()
	{
		GameObject aircraft = Fly(0, 0, 0);
		AudioListener listener = aircraft.GetComponentInChildren<AudioListener>();
		// The listener is still off at 0.9 s and on by 1.1 s.
		EngineLoop.Run(0.9f);
		Assert.False(listener.enabled);
		EngineLoop.Run(0.2f);
		Assert.True(listener.enabled);
	}

	// ---- cameras ----

	[Fact]
	public void CamerasFitTheAspectKeepTheHeatVisionShaderAndThePerformanceTestLiftsTheAircraftOnlyWhenOn()
	{
		int width = Screen.width, height = Screen.height;
		GameObject aircraft;
		// A 4:3 screen is set only while the flight starts and is restored in finally. The overlay
		// camera's size is 5 × 16/9 × 1536/2048 ≈ 6.667.
		Screen.width = 2048;
		Screen.height = 1536;
		try { aircraft = Fly(0, 0, 0); EngineLoop.Run(1f); }
		finally { Screen.width = width; Screen.height = height; }
		Assert.Equal(5f * 16 / 9 * 1536 / 2048, Find("OverlayCamera").camera.orthographicSize, 4);
		Assert.Equal("HeatVision", Find("HeatVisionCamera").camera.replacementShader.name);
		// The aircraft starts at height 1.5.
		Assert.Equal(1.5f, aircraft.transform.position.y);
		aircraft.transform.eulerAngles = new Vector3(10, 90, 5);
		// Activating PerformanceTest lifts the aircraft by 0.5 per frame and zeroes its rotation.
		Find("PerformanceTest").SetActive(true);
		EngineLoop.Frame();
		float y = aircraft.transform.position.y;
		EngineLoop.Frame();
		Assert.Equal(y + 0.5f, aircraft.transform.position.y, 4);
		Assert.Equal(Vector3.zero, aircraft.transform.eulerAngles);
	}
}
