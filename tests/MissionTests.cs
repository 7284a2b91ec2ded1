/*
 * Runs the flight scene CenaBoeing with missions taken from the parsed mission file, then checks
 * what the scene builds from them: the start pose, streamed scenery clones, the approach route,
 * landing, crash and the mission texts. Fly sets the chosen mission before the scene's first
 * frame. Because the parsed list is kept, a change made through MissionOf alters the very mission
 * the scene later reads. Touch and EngineLoop.Collide stage contacts, and outcomes are read from
 * preferences, balances, counts of named clones and the Debug log.
 */
using System;
using System.Collections;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The missions: the mission file, its generation, a mission's start in the flight scene, scenery
/// streaming, the approach route, landing and crash, the mission texts and the mission check.
/// </summary>
public class MissionTests : GameTest
{
	static ArrayList Planes() { return MissionGenerator.loadMissionFile(); }
	/// <summary>
	/// Counts transforms with exactly that name. Streamed scenery clones carry the prefix "000: ",
	/// so a count of 1 means a piece was loaded once.
	/// </summary>
	static int Count(string name) { return UnityEngine.Object.FindObjectsOfType(typeof(Transform)).Count(t => t.name == name); }
	static bool Near(Vector3 a, Vector3 b, float d = 0.01f) { return Vector3.Distance(a, b) < d; }

	/// <summary>The flight scene with mission n of the plane chosen as the hangar leaves it (plane -1: none chosen); returns the aircraft.</summary>
	static GameObject Fly(int plane, int n, Action<Mission> change = null)
	{
		// The mission and its index are set after the load call but before the first Frame, so the
		// scene's start code reads them; the change callback edits the kept mission object itself.
		EngineLoop.LoadLevel("CenaBoeing");
		if (plane >= 0)
		{
			PlayerPrefs.SetInt(MainMenuController.CURRENT_MISSION, n);
			MissionGenerator.setCurrentMission(MissionOf(plane, n));
			if (change != null) change(MissionOf(plane, n));
		}
		EngineLoop.Frame();
		Aircraft aircraft = UnityEngine.Object.FindObjectOfType<Aircraft>();
		// Null when the scene made no Aircraft, which is how a mission without its waypoint shows.
		return aircraft != null ? aircraft.gameObject : null;
	}

	/// <summary>Up above y 3 long enough for the crash check to arm, then a contact at ground level at the point.</summary>
	static void Touch(GameObject plane, Vector3 at, Vector3 velocity, float roll = 0, float height = 1.5f)
	{
		// 100 above the point for 0.6 s arms the crash check. The plane is then set at the given
		// height, roll and velocity, and the contact gets 0.2 s to be handled.
		plane.transform.position = at + Vector3.up * 100;
		EngineLoop.Run(0.6f);
		plane.transform.position = at + Vector3.up * height;
		plane.transform.eulerAngles = new Vector3(0, 0, roll);
		plane.rigidbody.velocity = velocity;
		EngineLoop.Collide(plane, at);
		EngineLoop.Run(0.2f);
	}

	static Vector3 Runway(string code) { return Find(code).transform.position; }
	/// <summary>
	/// A crash is read as every engine in the aircraft being off.
	/// </summary>
	static bool EnginesOff(GameObject plane) { return plane.GetComponentsInChildren<Engine>().All(e => e.CurrentEngineState == Engine.EngineState.Off); }

	[Fact]
	public void MissionFileIsParsedOnceAndGetsBundleIdsOnlyWithTheUnibillObject()
	{
		StartToMenu();
		ArrayList planes = Planes();
		// The second call returns the same list object, the kept parse, rather than parsing again.
		Assert.Same(planes, Planes());
		Assert.Equal(16, planes.Count);
		Assert.All(planes.Cast<MissionPlane>(), p => Assert.Equal(6, p.missions.Count));
		// Bundle ids come from the store's item list, and the first plane's id is the Cessna
		// item's. A fresh run that loads the flight scene without passing the menu leaves every
		// bundle id null.
		Assert.Equal(Unibiller.AllPurchasableItems[UnibillController.IAP_CEZNA].Id, ((MissionPlane)planes[0]).bundleId);
		Assert.All(planes.Cast<MissionPlane>(), p => Assert.NotNull(p.bundleId));

		Restart();
		EngineLoop.LoadLevel("CenaBoeing");
		Assert.All(Planes().Cast<MissionPlane>(), p => Assert.Null(p.bundleId));
	}

	[Fact]
	public void GenerationWritesTwentyMissionsPerAircraftByTheAirportRewardFuelAndOrderRules()
	{
		EngineLoop.LoadLevel("CenaBoeing");
		MissionGenerator generator = Find("World").GetComponent<MissionGenerator>();
		// With generateMissionFile on, one frame writes a new mission file to the log as a line
		// starting with [[. Feeding it back as missionJSON and forgetting the kept parse makes the
		// checks below read the generated file.
		generator.generateMissionFile = true;
		EngineLoop.Frame();
		generator.missionJSON = new TextAsset(Debug.lines.Last(l => l.StartsWith("[[")));
		ForgetMissionFile();
		ArrayList planes = Planes();
		Assert.Equal(Example.World.Aircraft.Select(a => a.prefab), planes.Cast<MissionPlane>().Select(p => p.prefabName));
		foreach (MissionPlane plane in planes)
		{
			Example.AircraftSpec spec = Example.World.Aircraft.Single(a => a.prefab == plane.prefabName);
			// The aircraft type's index picks a reward weight of 1, 1, 3 or 2, and that index plus
			// one is the fuel weight.
			int weight = (int)spec.type, rewardWeight = new[] { 1, 1, 3, 2 }[weight];
			Mission[] missions = plane.missions.Cast<Mission>().ToArray();
			Assert.Equal(20, missions.Length);
			// The first mission must be the shortest and shorter than the second.
			Assert.Equal(missions.Min(m => int.Parse(m.missionDistance)), int.Parse(missions[0].missionDistance));
			Assert.True(int.Parse(missions[0].missionDistance) < int.Parse(missions[1].missionDistance));
			foreach (Mission m in missions)
			{
				Example.AirportSpec from = Example.World.Airports.Single(a => a.code == m.aeroportoInicial), to = Example.World.Airports.Single(a => a.code == m.aeroportoFinal);
				Assert.NotEqual(from, to);
				// Commercial aircraft start only from international airports, cargo aircraft never
				// from an aero club.
				if (spec.group == AircraftInfo.AircraftGroup.Comercial) Assert.Equal(Airport.airportSize.aeroportoInternacional, from.size);
				if (spec.group == AircraftInfo.AircraftGroup.Cargo) Assert.NotEqual(Airport.airportSize.aeroclube, from.size);
				int distance = (int)Vector3.Distance(from.position, to.position);
				Assert.Equal(distance, int.Parse(m.missionDistance));
				// For example, a distance of 25000 at reward weight 1 gives 1000 × 0.25 = 250,
				// rounded down to 200, above the floor of 150. Fuel for type 0 is 1 × 25000 /
				// 25000 = 1, kept within 1 to 5.
				Assert.Equal(Math.Max(150, (int)(1000 * rewardWeight * (distance / 100000f)) / 100 * 100), int.Parse(m.reward));
				Assert.Equal(Math.Min(5, Math.Max(1, (int)((weight + 1) * (distance / 25000f)))), int.Parse(m.fuel));
			}
		}
		// The mission check must pass on the generated file.
		generator.testAllMissionLoads();
		Assert.Contains("TESTE DA CRIACAO DE MISSOES FOI UM SUCESSO", Debug.lines);
	}

	[Fact]
	public void MissionStartsOnItsTakeOffWaypointLevelWithTheInitialAirportLoaded()
	{
		// The weather preference without a mission suffix is set to 2, and the flight's wheater
		// field must read 2.
		PlayerPrefs.SetInt(MissionCreator.WEATHER, 2);
		GameObject plane = Fly(0, 0);
		// Mission 0 starts level at (-1500, 1.5, -1000), facing yaw 90, and publishes XLES's
		// runway as its end. XCEN's three pieces are cloned once, and the scene's own Runway_XCEN
		// is switched off.
		Assert.True(Near(new Vector3(-1500, 1.5f, -1000), plane.transform.position));
		Assert.True(Quaternion.Angle(Quaternion.Euler(0, 90, 0), plane.transform.rotation) < 0.1f);
		Assert.Equal(2, TimeOfTheDay.wheater);
		Assert.Equal(Runway("XLES"), MissionGenerator.posicaoFinal);
		foreach (string piece in new[] { "Texture_XCEN", "Runway_XCEN", "Buildings_XCEN" }) Assert.Equal(1, Count("000: " + piece + "(Clone)"));
		Assert.False(Find("Runway_XCEN").activeSelf);
		Assert.Empty(Errors());
	}

	[Fact]
	public void WithoutAChosenMissionTheDevelopmentOneFliesAndAMissingWaypointSpawnsNothing()
	{
		// With no mission chosen, the aircraft stands within 1.6 of waypoint 05 and the mission in
		// use flies to XVAL.
		GameObject plane = Fly(-1, 0);
		Assert.True(Near(Find("05").transform.position, plane.transform.position, 1.6f));
		Assert.Equal("XVAL", MissionCreator.mission.aeroportoFinal);

		Restart();
		// Direction 99 names no waypoint: the scene creates no aircraft and logs no error.
		Assert.Null(Fly(0, 0, m => m.direction = "99"));
		Assert.Empty(Errors());
	}

	[Fact]
	public void SceneryInRangeStreamsOnceLateObjectsFollowAndMissingPiecesAreOnlyLogged()
	{
		GameObject plane = Fly(0, 0);
		// Late scenery is not in by 2.9 s but is by 4.3 s, bringing the airport lights. Terrain
		// 1_0 is cloned with its pivot hidden, while 0_0 is not loaded.
		EngineLoop.Run(2.9f);
		Assert.Equal(0, Count("000: AIRPORTS_LIGHTS(Clone)"));
		EngineLoop.Run(1.4f);
		Assert.Equal(1, Count("000:  Late Scenery(Clone)"));
		Assert.Equal(1, Count("000: AIRPORTS_LIGHTS(Clone)"));
		Assert.Equal(1, Count("000: Terrain_1_0(Clone)"));
		Assert.Equal(1, Count("000: item_tower(Clone)"));
		Assert.False(Find("Pivot_Terreno_1_0").activeSelf);
		Assert.Equal(0, Count("000: Terrain_0_0(Clone)"));

		// Flying over XLES loads its runway and hangar, and pieces already loaded stay at one
		// clone each.
		plane.transform.position = Runway("XLES") + Vector3.up * 500;
		EngineLoop.Run(4);
		foreach (string piece in new[] { "Runway_XLES", "item_hangar", "Runway_XCEN", "Terrain_1_0" }) Assert.Equal(1, Count("000: " + piece + "(Clone)"));

		// At terrain 2_2's pivot the XSUL runway loads and the lighthouse stays hidden. The
		// missing pieces log two NullReferenceException lines and "Erro: _2_2", but no line
		// starting with Error.
		plane.transform.position = new Vector3(12500, 500, -14500);
		EngineLoop.Run(2);
		plane.transform.position = Example.Flight.TerrainPivot(2, 2);
		EngineLoop.Run(2);
		Assert.Equal(1, Count("000: Runway_XSUL(Clone)"));
		Assert.False(Find("Scenery_lighthouse").activeSelf);
		Assert.Equal(2, Debug.lines.Count(l => l.StartsWith("System.NullReferenceException")));
		Assert.Contains("Erro: _2_2", Debug.lines);
		Assert.Empty(Errors());
	}

	[Fact]
	public void RouteRunsFromTheTakeOffRunwayToTheLandingRunwayAndShowsEveryOtherMarkerNearTheAircraft()
	{
		GameObject plane = Fly(0, 0);
		EngineLoop.Run(0.2f);
		// The GPS route has seven points. Point 0 sits on the take-off waypoint 27, point 6 on the
		// landing waypoint 02, and point 1 at a height of 304.8.
		Positioning[] route = NewApproachingVector.lstGPSPoints;
		Assert.True(Near(Find("27").transform.position, route[0].pos));
		Assert.True(Near(Find("02").transform.position, route[6].pos));
		Assert.Equal(2000 * 0.3048f / 2, route[1].pos.y, 2);
		// The path is the non-null prefix of lstPositions; it must hold more than 40 points and
		// end within 300 of the landing point.
		Positioning[] path = NewApproachingVector.lstPositions.TakeWhile(p => p != null).ToArray();
		Assert.True(path.Length > 40);
		Assert.True(Near(route[6].pos, path[path.Length - 1].pos, 300));

		// Near path point 20, markers exist for points 20 to 34 with only the even ones enabled,
		// and none yet for point 35.
		plane.transform.position = path[20].pos;
		EngineLoop.Run(0.3f);
		Renderer[] markers = UnityEngine.Object.FindObjectsOfType(typeof(MeshRenderer)).Cast<Renderer>().Where(r => r.name == "WaypointMarker(Clone)").ToArray();
		for (int i = 20; i < 35; i++) Assert.Equal(i % 2 == 0, markers.Single(r => r.transform.position == path[i].pos).enabled);
		Assert.DoesNotContain(markers, r => r.transform.position == path[35].pos);

		// from XNOR, left of XSUL's landing point, the lateral turn lies left of the final approach's line
		Restart();
		// The first plane's mission index 2 starts at XNOR.
		Fly(0, 2);
		EngineLoop.Run(0.2f);
		route = NewApproachingVector.lstGPSPoints;
		Assert.True(route[0].pos.x < route[6].pos.x);
		Assert.True(route[3].pos.x < route[4].pos.x);
	}

	[Fact]
	public void OlderGuideFliesTheLegsRecordingItsPathAndIsReadyAtTheLandingPoint()
	{
		Fly(0, 0);
		Transform guide = Find("ApproachGuide").transform;
		// The older ApproachingVector builds its route by moving a guide. Up to 3000 frames are
		// allowed until it reports ready, and the guide must then be within 64 of the landing
		// point across the ground.
		for (int i = 0; i < 3000 && !ApproachingVector.GPSPointsReady; i++) EngineLoop.Frame();
		Vector3 end = ApproachingVector.lstGPSPoints[6].pos;
		Assert.True(ApproachingVector.GPSPointsReady);
		Assert.True(Vector2.Distance(new Vector2(guide.position.x, guide.position.z), new Vector2(end.x, end.z)) < 24 + 40);
		int recorded = ApproachingVector.lstPositions.Count(p => p != null);
		Assert.True(recorded > 20);
		// Once ready, recording stops: another second adds no positions, and exactly 10 markers
		// sit on recorded positions.
		EngineLoop.Run(1);
		Assert.Equal(recorded, ApproachingVector.lstPositions.Count(p => p != null));
		Assert.Equal(10, UnityEngine.Object.FindObjectsOfType(typeof(Transform)).Cast<Transform>().Count(t => t.name == "WaypointMarker(Clone)" && ApproachingVector.lstPositions.Any(p => p != null && p.pos == t.position)));
	}

	[Fact]
	public void GentleLevelLandingOnTheDestinationCompletesTheMissionOnce()
	{
		GameObject plane = Fly(0, 0);
		// A level contact at 60 and height 1.5 over XLES marks mission 0 completed, unlocks
		// mission 1 and stores MISSION_TO_PLAY, with the engines left running.
		Touch(plane, Runway("XLES"), new Vector3(0, 0, 60));
		Assert.Equal(1, PlayerPrefs.GetInt("MISSION_COMPLETEDCessna1720"));
		Assert.Equal(1, PlayerPrefs.GetInt("MISSION_UNLOCKEDCessna1721"));
		Assert.Equal(1, PlayerPrefs.GetInt("MISSION_TO_PLAYCessna172"));
		Assert.False(EnginesOff(plane));
		// A bounce: a second gentle touch on the same runway
		Touch(plane, Runway("XLES"), new Vector3(0, 0, 60));
		// The reward waits: no points at 14 s after the second touch, 200 by 14.2 s with the
		// completed panel shown. 8.2 s later the menu loads, and the bounce has paid nothing more.
		EngineLoop.Run(14);
		Assert.Equal(0, Unibiller.GetCurrencyBalance("F.S. Points"));
		EngineLoop.Run(0.2f);
		Assert.Equal(200, Unibiller.GetCurrencyBalance("F.S. Points"));
		Assert.True(Find("MissionCompleted").activeSelf);
		EngineLoop.Run(8.2f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Equal(200, Unibiller.GetCurrencyBalance("F.S. Points"));
	}

	[Fact]
	public void ContactBeforeTheClimbOrOnAnotherRunwayCompletesNothing()
	{
		GameObject plane = Fly(0, 0);
		// Half a second at ground level never passes above 3, so a contact at speed 100 is no
		// crash.
		EngineLoop.Run(0.5f);
		plane.rigidbody.velocity = new Vector3(100, 0, 0);
		EngineLoop.Collide(plane, plane.transform.position - Vector3.up * 1.5f);
		EngineLoop.Run(0.2f);
		Assert.False(EnginesOff(plane));
		// A slow contact 500 off XCEN, not the destination, neither crashes nor completes; 25 s
		// later the flight is still running and nothing is paid.
		Touch(plane, Runway("XCEN") + new Vector3(500, 0, 0), new Vector3(30, 0, 0));
		Assert.False(EnginesOff(plane));
		Assert.Equal(0, PlayerPrefs.GetInt("MISSION_COMPLETEDCessna1720"));
		EngineLoop.Run(25);
		Assert.Equal("CenaBoeing", Application.loadedLevelName);
		Assert.Equal(0, Unibiller.GetCurrencyBalance("F.S. Points"));
	}

	[Fact]
	public void FastBankedOrWheelsUpContactIsACrash()
	{
		// Each case touches the destination itself: speed 70 where 60 landed, a 15-degree roll, or
		// contact at height 3 rather than 1.5. Every case starts on a fresh run.
		Action<GameObject>[] contacts =
		{
			p => Touch(p, Runway("XLES"), new Vector3(0, 0, 70)),
			p => Touch(p, Runway("XLES"), Vector3.zero, 15),
			p => Touch(p, Runway("XLES"), Vector3.zero, 0, 3),
		};
		foreach (Action<GameObject> contact in contacts)
		{
			Restart();
			GameObject plane = Fly(0, 0);
			contact(plane);
			Assert.True(EnginesOff(plane));
			Assert.Equal(0, PlayerPrefs.GetInt("MISSION_COMPLETEDCessna1720"));
		}
	}

	[Fact]
	public void CrashFiresAreSpacedAndCappedTheMeshIsDentedAndTheMenuFollowsTenSecondsLater()
	{
		GameObject plane = Fly(0, 0);
		// The crash is staged far from any runway at (5000, 0, 5000); corner is a later contact
		// offset by (5, 0.5, 4).
		Vector3 at = new Vector3(5000, 0, 5000), corner = at + new Vector3(5, 0.5f, 4);
		Touch(plane, at, Vector3.zero);
		float menuAt = Time.time + 9.9f;
		// engine and centre of gravity, then the contact's two, but the one at the contact lies within 2 of the centre's
		Assert.Equal(3, Count("Flame(Clone)"));
		Assert.Equal(1, Count("Explosion(Clone)"));
		// 0.1 s after the explosion: no second one within 0.25 s
		EngineLoop.Collide(plane, corner);
		EngineLoop.Run(0.3f);
		Assert.Equal(5, Count("Flame(Clone)"));
		Assert.Equal(1, Count("Explosion(Clone)"));
		// The corner contact dents the mesh: vertex 5 ends at (5, 0, 4) and vertex 0 at (-5, -1,
		// -4).
		Vector3[] dented = plane.GetComponentInChildren<MeshFilter>().mesh.vertices;
		Assert.Equal(new Vector3(5, 0, 4), dented[5]);
		Assert.Equal(new Vector3(-5, -1, -4), dented[0]);

		// Repeating the first contact point adds nothing. 20 more contacts, 10 apart and 0.3 s
		// apart, each add an explosion, 21 in all, while flames stop at 20.
		EngineLoop.Collide(plane, at);
		EngineLoop.Run(0.3f);
		Assert.Equal(5, Count("Flame(Clone)"));
		Assert.Equal(1, Count("Explosion(Clone)"));
		for (int i = 1; i <= 20; i++) { EngineLoop.Collide(plane, at + new Vector3(0, 0, 10 * i)); EngineLoop.Run(0.3f); }
		Assert.Equal(20, Count("Flame(Clone)"));
		Assert.Equal(21, Count("Explosion(Clone)"));

		// The crash time plus 9.9 is menuAt: still in flight at 9.8 s after the crash, the menu by
		// 10.0 s.
		EngineLoop.Run(menuAt - Time.time - 0.1f);
		Assert.Equal("CenaBoeing", Application.loadedLevelName);
		EngineLoop.Run(0.2f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void DescriptionTellsTheMissionAndItsWeatherAndTheTipScrollsThreeTimesThenPauses()
	{
		Fly(0, 3);
		// For the Cessna's mission 3, the description holds the route, the $600 reward and the
		// thunderstorm weather.
		string text = Find("MissionDescription").GetComponent<UILabel>().text;
		Assert.Contains("fly a Cessna 172 safe to East Aeroclub. Take off from West Regional (XOES) at runway 10", text);
		Assert.Contains("$600", text);
		Assert.Contains("Thunder storm", text);

		GameObject tip = Find("TipText");
		Assert.False(tip.activeSelf);
		// The tip first appears between 89 s and 91 s, passes the bar's left edge by about 100 s
		// and is hidden again by about 125 s. It stays hidden at 205 s and is back by 215 s.
		EngineLoop.Run(89);
		Assert.False(tip.activeSelf);
		EngineLoop.Run(2);
		Assert.True(tip.activeSelf);
		EngineLoop.Run(8.9f);
		Assert.True(tip.transform.localPosition.x < -Find("TipBar").transform.localScale.x / 2);
		EngineLoop.Run(25);
		Assert.False(tip.activeSelf);
		EngineLoop.Run(80);
		Assert.False(tip.activeSelf);
		EngineLoop.Run(10);
		Assert.True(tip.activeSelf);
	}

	[Fact]
	public void MissionCheckLoadsEveryMissionOrNamesTheFirstThatFails()
	{
		Fly(-1, 0);
		MissionGenerator generator = Find("World").GetComponent<MissionGenerator>();
		generator.testAllMissionLoads();
		Assert.Contains("TESTE DA CRIACAO DE MISSOES FOI UM SUCESSO", Debug.lines);

		Debug.lines.Clear();
		// MissionOf edits the kept missions, so the check sees both broken directions. It stops at
		// the first failure, the Beech Musketeer's XNOR mission, so it never reaches direction 98
		// and logs no success.
		MissionOf(1, 2).direction = "99";
		MissionOf(3, 0).direction = "98";
		generator.testAllMissionLoads();
		Assert.Equal("EXISTE UM ERRO CRIANDO A MISSAO Beech Musketeer Mission: XNOR runway 99 to XVAL", Debug.lines.Last());
		Assert.DoesNotContain(Debug.lines, l => l.Contains("SUCESSO") || l.Contains("Direction: 98"));
	}
}
