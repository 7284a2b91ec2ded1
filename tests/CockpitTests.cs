/*
 * Each test loads the CenaBoeing scene, lets some game time pass, pins the player aircraft at a
 * chosen position, attitude and velocity, and then reads needle angles, label texts and transforms
 * of named scene objects. Between steps the tests change scene state directly, such as a route
 * slot, a camera size or the final position. They then run a frame or more so the scripts react
 * before the next check.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// The flight scene's instruments, GPS and minimap, through the start's CenaBoeing builder. With no
/// mission chosen the scene flies the Cessna 172 (one engine of 4000 at max RPM, mass 1000) from
/// XNOR to XVAL (-56000, 0, 22000).
/// </summary>
public class CockpitTests : GameTest
{
	/// <summary>
	/// The aircraft is placed at offsets from this point so it sits a known distance from the
	/// destination, such as 4000 m along z in the GPS test.
	/// </summary>
	static readonly Vector3 Valley = new Vector3(-56000, 0, 22000);

	static GameObject Fly()
	{
		EngineLoop.LoadLevel("CenaBoeing");
		// The 0.3 s of game time lets the scene's scripts start and run a few frames before the
		// aircraft is looked up by its Player tag.
		EngineLoop.Run(0.3f);
		return GameObject.FindGameObjectWithTag("Player");
	}

	/// <summary>Holds the aircraft where the test puts it; velocity still gives its airspeed and climb.</summary>
	static void Set(GameObject plane, Vector3 at, Vector3 euler, Vector3 velocity)
	{
		plane.transform.position = at;
		plane.transform.eulerAngles = euler;
		plane.rigidbody.velocity = velocity;
		plane.rigidbody.isKinematic = true;
		// The 0.4 s run after pinning gives the instruments' scripts frames to take up the new
		// position, attitude and velocity.
		EngineLoop.Run(0.4f);
	}

	/// <summary>
	/// The difference is wrapped into -180..180 and compared with 0 to one decimal place, so 390
	/// against 30, or 350 against -10, both give 0 and pass.
	/// </summary>
	static void Angle(float expected, float actual) { Assert.Equal(0, ((actual - expected) % 360 + 540) % 360 - 180, 1); }
	static Vector3 Local(string name) { return Find(name).transform.localEulerAngles; }
	static string Text(string name) { return Find(name).GetComponent<UILabel>().text; }
	static void Near(Vector3 expected, Vector3 actual) { Assert.True(Vector3.Distance(expected, actual) < 0.01f, expected + " != " + actual); }

	[Fact]
	public void AirspeedNeedleSweepsToTopSpeedFromEnginesAndMassWithKmhAndMphLabels()
	{
		Set(Fly(), new Vector3(0, 500, 0), Vector3.zero, new Vector3(0, 0, 50));
		// top speed (4000 * 2) / (1000 / 10) * 2 = 160 kn; 50 m/s is 97 kn = 179.6 km/h = 111.6 mph
		Angle(-312.5f / 160 * 97, Local("AirSpeedNeedle").z);
		// The labels drop the fraction: 179.6 km/h shows 179 and 111.6 mph shows 111.
		Assert.Equal("179", Text("AirSpeedKmh"));
		Assert.Equal("111", Text("AirSpeedMph"));
		Assert.Empty(Errors());
	}

	[Fact]
	public void AltimeterNeedlesAndLabelShowAltitudeAndNegativeAsZero()
	{
		GameObject plane = Fly();
		Set(plane, new Vector3(0, 1234, 0), Vector3.zero, Vector3.zero);
		// Needle 1 turns 3.6 degrees a unit, a full turn per 100, so its -4442.4 degrees is
		// checked as the wrapped value; needle 2 turns once per 10000.
		Angle(-1234 * 3.6f, Local("AltimeterNeedle1").z);
		Angle(-1234 * 0.036f, Local("AltimeterNeedle2").z);
		Assert.Equal("1234", Text("AltimeterLabel"));
		Set(plane, new Vector3(0, -20, 0), Vector3.zero, Vector3.zero);
		Angle(0, Local("AltimeterNeedle1").z);
		Angle(0, Local("AltimeterNeedle2").z);
		Assert.Equal("0", Text("AltimeterLabel"));
	}

	[Fact]
	public void HeadingHorizonAndAttitudeFollowYawPitchAndRoll()
	{
		GameObject plane = Fly();
		Set(plane, new Vector3(0, 500, 0), new Vector3(-10, 30, 0), Vector3.zero);
		Angle(30, Local("HeadingNeedle").z);
		// Directions are compared through the forward vector so that different but equal Euler
		// triples match; a -10 pitch gives 280 on x, and level flight at the second check gives
		// 270.
		Near(Quaternion.Euler(280, 180, 0) * Vector3.forward, Find("Inclinometer").transform.localRotation * Vector3.forward);
		Angle(-10, Local("AttitudeIndicator").x);
		Angle(0, Local("AttitudeIndicator").y);
		Set(plane, new Vector3(0, 500, 0), new Vector3(0, 30, 20), Vector3.zero);
		Angle(-20, Local("HorizonRoll").z);
		Near(Quaternion.Euler(270, 180, 0) * Vector3.forward, Find("Inclinometer").transform.localRotation * Vector3.forward);
		Angle(-20, Local("AttitudeIndicator").z);
		Angle(0, Local("AttitudeIndicator").x);
	}

	[Fact]
	public void VerticalSpeedNeedleFollowsClimbClampedAt2000Fpm()
	{
		GameObject plane = Fly();
		// 5 m/s is 5 * 3.28 * 60 = 984 fpm
		Set(plane, new Vector3(0, 500, 0), Vector3.zero, new Vector3(0, 5, 40));
		// 984 fpm against a 2000 fpm full scale of 180 degrees is about -88.6 degrees; climbing
		// turns the needle negative and sinking turns it positive, and 30 m/s (about 5900 fpm) is
		// clamped.
		Angle(-180 * 984 / 2000f, Local("VerticalSpeedNeedle").z);
		Set(plane, new Vector3(0, 500, 0), Vector3.zero, new Vector3(0, -5, 40));
		Angle(180 * 984 / 2000f, Local("VerticalSpeedNeedle").z);
		Set(plane, new Vector3(0, 500, 0), Vector3.zero, new Vector3(0, 30, 40));
		Angle(-180, Local("VerticalSpeedNeedle").z);
		Set(plane, new Vector3(0, 500, 0), Vector3.zero, new Vector3(0, -30, 40));
		Angle(180, Local("VerticalSpeedNeedle").z);
	}

	[Fact]
	public void GpsFollowsAircraftShowsClockEtaDistanceIconAndKeepsMarkerAtViewEdge()
	{
		GameObject plane = Fly();
		// The aircraft is 4000 m along +z from the destination and flying toward it at 50 m/s, so
		// the ETA is 4000 / 50 = 80 s, shown as 1:20.
		Set(plane, Valley + new Vector3(0, 0, 4000), new Vector3(0, 200, 0), new Vector3(0, 0, -50));
		Vector3 gps = Find("GPS").transform.position;
		Assert.Equal(new Vector2(-56000, 26000), new Vector2(gps.x, gps.z));
		Angle(200, Local("GPSHero").y);
		Assert.Matches(new Regex(@"^\d{1,2}:\d\d\nETA: 1:20\n4000 m$"), Text("GPSLabel"));
		// standing still counts as 1 m/s: 4000 s is past an hour
		Set(plane, Valley + new Vector3(0, 0, 4000), new Vector3(0, 200, 0), Vector3.zero);
		Assert.EndsWith("\nETA: --:--\n4000 m", Text("GPSLabel"));

		Texture icon = Find("GPS").GetComponent<IconGPSController>().airportGPSIconTexture;
		// Only the destination airport's icon gets the GPS icon texture; the other airport's
		// texture stays null.
		Assert.Same(icon, Find("Icon Valley Aeroclub").renderer.sharedMaterial.mainTexture);
		Assert.Null(Find("Icon North Regional").renderer.sharedMaterial.mainTexture);

		Find("GPSCamera").camera.orthographicSize = 1500;
		EngineLoop.Frame();
		// With the view cut to 1500, the marker for the destination 4000 m away is expected at the
		// view's corner, at height 20.
		Assert.Equal(new Vector3(-1500, 20, 1500), Find("GPSDistance").transform.localPosition);
		Assert.Empty(Errors());
	}

	[Fact]
	public void GpsRouteLineIsDrawnFromTheRouteOnceItIsReadyThenStays()
	{
		GameObject plane = Fly();
		LineRenderer line = Find("GPS-Line").GetComponent<LineRenderer>();
		Assert.Equal(NewApproachingVector.lstPositions.Length, line.positionCount);
		// before the first rebuild every vertex sits on the aircraft
		Assert.Equal(plane.transform.position, line.GetPosition(5));
		Assert.True(NewApproachingVector.GPSPointsReady);
		// Another 0.2 s lets the line be rebuilt from the route, with each point lifted to height
		// 10.
		EngineLoop.Run(0.2f);
		Positioning[] route = NewApproachingVector.lstPositions;
		int last = Array.FindLastIndex(route, p => p != null);
		Assert.Equal(new Vector3(route[0].pos.x, 10, route[0].pos.z), line.GetPosition(0));
		Assert.Equal(new Vector3(route[last].pos.x, 10, route[last].pos.z), line.GetPosition(last));
		// an empty slot repeats the last point
		Assert.Equal(route[last].pos, line.GetPosition(last + 1));
		// the route is ready, so the line stays
		Vector3 first = line.GetPosition(0);
		route[0] = new Positioning { pos = Vector3.zero };
		EngineLoop.Run(0.4f);
		Assert.Equal(first, line.GetPosition(0));
	}

	[Fact]
	public void MinimapPansTerrainTurnsPinAndPointsWaypointAtFinalPositionHiddenWhenNone()
	{
		GameObject plane = Fly();
		Set(plane, new Vector3(-18000, 500, 16000), new Vector3(0, 30, 0), Vector3.zero);
		Assert.True(Find("MinimapMask").activeSelf);
		// The expected terrain offset is x = 18000 / 30564 * 2.4 ≈ 1.413 and y = 16000 / 12762.2 ≈
		// 1.254, where 2.4 is the map's x scale.
		Near(new Vector3(18000 / 30564f * 2.4f, 16000 / 12762.2f, 1), Find("MinimapTerrain").transform.localPosition);
		Near(Quaternion.Euler(0, 180, 30) * Vector3.up, Find("MinimapPlayerPin").transform.localRotation * Vector3.up);
		// over the destination the waypoint pin lies on the player pin
		Set(plane, Valley + new Vector3(0, 500, 0), new Vector3(0, 30, 0), Vector3.zero);
		Vector3 pin = Find("MinimapPlayerPin").transform.position, waypoint = Find("MinimapWaypoint").transform.position;
		Assert.Equal(0, Vector2.Distance(new Vector2(pin.x, pin.y), new Vector2(waypoint.x, waypoint.y)), 3);
		LineRenderer line = Find("Map").GetComponent<LineRenderer>();
		Assert.Equal(new Vector3(pin.x, pin.y, waypoint.z), line.GetPosition(0));
		Assert.Equal(waypoint, line.GetPosition(2));
		Camera camera = Find("MinimapCamera").camera;
		Assert.Equal(new Rect(0, 0, camera.pixelWidth, camera.pixelHeight), Find("MinimapEdge").GetComponent<GUITexture>().pixelInset);
		Assert.True(Find("MinimapWaypoint").activeSelf);
		// A final position of zero counts as no destination, which hides the waypoint after one
		// frame.
		MissionGenerator.posicaoFinal = Vector3.zero;
		EngineLoop.Frame();
		Assert.False(Find("MinimapWaypoint").activeSelf);
	}

	[Fact]
	public void MinimapZoomStopsAtItsBoundsKeepingMapRatioAndPinSize()
	{
		Fly();
		Transform terrain = Find("MinimapTerrain").transform, waypoint = Find("MinimapWaypoint").transform;
		// steps of 0.5 from 2.4: in stops once x plus a step reaches 6, out once x less a step is 1 or less
		foreach (string button in new[] { "MinimapZoomIn", "MinimapZoomOut" })
		{
			// Twelve clicks pass both bounds. Zooming in stops at 2.4 + 7 * 0.5 = 5.9, because 6.4
			// would reach 6. Zooming out from there stops at 1.4, because 0.9 is 1 or less.
			for (int i = 0; i < 12; i++)
			{
				Find(button).SendMessage("OnClick");
				Assert.Equal(2.4f, terrain.localScale.x / terrain.localScale.y, 3);
				// At every zoom step the terrain keeps its 2.4 width-to-height ratio and the
				// waypoint pin keeps its 0.1 world size.
				Assert.Equal(new Vector2(0.1f, 0.1f), new Vector2((float)Math.Round(waypoint.lossyScale.x, 3), (float)Math.Round(waypoint.lossyScale.y, 3)));
			}
			Assert.Equal(button == "MinimapZoomIn" ? 5.9f : 1.4f, terrain.localScale.x, 3);
		}
	}

	[Fact]
	public void InstrumentsMoveIntoHolderAtItsScaleHidingGpsFrameAndComeBack()
	{
		Fly();
		Transform panel = Find("Instruments").transform;
		Find("InstrumentsIn").SendMessage("OnClick");
		EngineLoop.Run(0.1f);
		Assert.Same(Find("InstrumentHolder").transform, panel.parent);
		Assert.Equal(Vector3.zero, panel.localPosition);
		// Inside the holder the panel ends at 0.5 world scale, and the GPS label and frame are
		// hidden while the player pin stays shown.
		Assert.Equal(new Vector3(0.5f, 0.5f, 0.5f), panel.lossyScale);
		Assert.False(Find("GPSLabel").activeSelf);
		Assert.True(Find("PIN_Player").activeSelf);
		Assert.False(Find("GPSFrame").renderer.enabled);
		Find("InstrumentsOut").SendMessage("OnClick");
		// One frame is enough for the way back: the panel returns under HUD at (0, -3, 0) with
		// full scale, and the GPS pieces show again.
		EngineLoop.Frame();
		Assert.Same(Find("HUD").transform, panel.parent);
		Assert.Equal(new Vector3(0, -3, 0), panel.localPosition);
		Assert.Equal(Vector3.one, panel.lossyScale);
		Assert.True(Find("GPSLabel").activeSelf);
		Assert.True(Find("GPSFrame").renderer.enabled);
	}
}
