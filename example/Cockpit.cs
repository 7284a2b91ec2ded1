// The flight scene's cockpit instruments, GPS and minimap. HUD/Instruments holds the dials (needles
// and labels); GPS follows the aircraft on layer 8 with its top-down camera, its hero icon and the
// distance marker, over one "Icon <airport name>" per airport; HUD/GPSFrame holds PIN_Player and the
// GPS label; HUD/InstrumentHolder takes the instruments in (buttons InstrumentsIn/InstrumentsOut);
// HUD/Minimap/Map pans the terrain under the pins, zoomed by MinimapZoomIn/MinimapZoomOut.
using UnityEngine;

namespace Example
{
	public static partial class Flight
	{
		/// <summary>The dial that reads the aircraft's own attitude: made inside each aircraft's Cockpit.</summary>
		public static void BuildAttitude(Transform cockpit)
		{
			Scenes.Make("AttitudeIndicator", cockpit, new Vector3(0, 0.3f, 0.6f), typeof(AttitudeIndicator));
		}

		static Transform Needle(string name, Transform parent) { return Scenes.Make(name, parent, Vector3.zero).transform; }
		static UILabel Label(string name, Transform parent) { return Scenes.Make(name, parent, Vector3.zero, typeof(UILabel)).GetComponent<UILabel>(); }

		static partial void BuildCockpit(GameObject world)
		{
			Transform hud = GameObject.Find("HUD").transform;
			GameObject panel = Scenes.Make("Instruments", hud, new Vector3(0, -3, 0));
			AirSpeed airspeed = Scenes.Make("AirSpeed", panel.transform, new Vector3(-4, 0, 0), typeof(AirSpeed)).GetComponent<AirSpeed>();
			airspeed.ponteiro1 = Needle("AirSpeedNeedle", airspeed.transform);
			airspeed.airspeedKmh = Label("AirSpeedKmh", airspeed.transform);
			airspeed.airspeedMph = Label("AirSpeedMph", airspeed.transform);
			AltimeterScript altimeter = Scenes.Make("Altimeter", panel.transform, new Vector3(-2, 0, 0), typeof(AltimeterScript)).GetComponent<AltimeterScript>();
			altimeter.ponteiro1 = Needle("AltimeterNeedle1", altimeter.transform);
			altimeter.ponteiro2 = Needle("AltimeterNeedle2", altimeter.transform);
			altimeter.label = Label("AltimeterLabel", altimeter.transform);
			HeadingScript heading = Scenes.Make("Heading", panel.transform, Vector3.zero, typeof(HeadingScript)).GetComponent<HeadingScript>();
			heading.ponteiro = Needle("HeadingNeedle", heading.transform);
			HorizonMeter horizon = Scenes.Make("Horizon", panel.transform, new Vector3(2, 0, 0), typeof(HorizonMeter)).GetComponent<HorizonMeter>();
			horizon.inclinometer = Needle("Inclinometer", Needle("HorizonRoll", horizon.transform)).gameObject;
			VerticalSpeed vertical = Scenes.Make("VerticalSpeed", panel.transform, new Vector3(4, 0, 0), typeof(VerticalSpeed)).GetComponent<VerticalSpeed>();
			vertical.ponteiro1 = Needle("VerticalSpeedNeedle", vertical.transform);

			GameObject frame = Scenes.Make("GPSFrame", hud, new Vector3(4, 3, 0), typeof(MeshRenderer));
			Scenes.Make("PIN_Player", frame.transform, Vector3.zero);
			GameObject gps = Scenes.Make("GPS", null, Vector3.zero, typeof(AviationGPS), typeof(IconGPSController));
			gps.layer = 8;
			AviationGPS aviation = gps.GetComponent<AviationGPS>();
			aviation.labelNGUIDistance = Label("GPSLabel", frame.transform);
			aviation.hero = Scenes.Make("GPSHero", gps.transform, new Vector3(0, 20, 0));
			Camera gpsCamera = Scenes.Make("GPSCamera", gps.transform, new Vector3(0, 3000, 0), typeof(Camera)).GetComponent<Camera>();
			gpsCamera.transform.localEulerAngles = new Vector3(90, 0, 0);
			gpsCamera.orthographic = true;
			gpsCamera.orthographicSize = 3000;
			GameObject marker = Scenes.Make("GPSDistance", gps.transform, new Vector3(0, 20, 0), typeof(TextMesh), typeof(GPSDistance));
			marker.GetComponent<GPSDistance>().camera = gpsCamera;
			aviation.distance = marker.GetComponent<TextMesh>();
			gps.GetComponent<IconGPSController>().airportGPSIconTexture = new Texture2D(64, 64) { name = "AirportGPSIcon" };
			Transform icons = Scenes.Make("GPSIcons", null, Vector3.zero).transform;
			foreach (AirportSpec a in World.Airports)
			{
				GameObject icon = Scenes.Make("Icon " + a.name, icons, a.position + new Vector3(0, 10, 0), typeof(MeshRenderer));
				icon.GetComponent<MeshRenderer>().sharedMaterial = Scenes.Blank("GPSIcon");
			}

			CockpitInstrumentPosition holder = Scenes.Make("InstrumentHolder", hud, new Vector3(0, -1, 0), typeof(CockpitInstrumentPosition)).GetComponent<CockpitInstrumentPosition>();
			holder.instrument = panel;
			holder.gpsFrame = frame;
			holder.myScale = new Vector3(0.5f, 0.5f, 0.5f);
			Scenes.Button("InstrumentsIn", hud, holder.gameObject, "PositionInstruments");
			Scenes.Button("InstrumentsOut", hud, holder.gameObject, "RestoreInstruments");

			Transform minimap = GameObject.Find("Minimap").transform;
			Minimap map = Scenes.Make("Map", minimap, Vector3.zero, typeof(Minimap)).GetComponent<Minimap>();
			map.mask = Scenes.Make("MinimapMask", map.transform, Vector3.zero);
			map.mask.SetActive(false);
			map.terrain = Scenes.Make("MinimapTerrain", map.transform, new Vector3(0, 0, 1));
			// turned about y (as the pin is) so that Minimap's terrain and waypoint formulas put the destination's map point under the pin when the aircraft is there
			map.terrain.transform.localRotation = Quaternion.Euler(0, 180, 0);
			map.terrain.transform.localScale = new Vector3(2.4f, 1, 1);
			map.worldMap = Scenes.Make("WorldMap", map.terrain.transform, Vector3.zero);
			map.playerPin = Scenes.Make("MinimapPlayerPin", map.transform, Vector3.zero);
			map.waypointPin = Scenes.Make("MinimapWaypoint", map.terrain.transform, new Vector3(0, 0, 0.5f), typeof(KeepScale));
			map.waypointPin.transform.localScale = new Vector3(1 / 2.4f / 10, 0.1f, 1);
			foreach (float increment in new[] { 0.5f, -0.5f })
			{
				// init takes the map's ratio before each step; the step keeps it, so every press may start there
				ZoomButtons zoom = Scenes.Button(increment > 0 ? "MinimapZoomIn" : "MinimapZoomOut", minimap, null, "init").AddComponent<ZoomButtons>();
				zoom.terrain = map.terrain;
				zoom.increment = increment;
				zoom.waypoint = map.waypointPin.GetComponent<KeepScale>();
			}
			MinimapEdge edge = Scenes.Make("MinimapEdge", minimap, Vector3.zero, typeof(GUITexture), typeof(MinimapEdge)).GetComponent<MinimapEdge>();
			edge.guiTexture = edge.GetComponent<GUITexture>();
			edge.currentCamera = GameObject.Find("MinimapCamera").GetComponent<Camera>();
		}
	}
}
