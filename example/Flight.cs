// CenaBoeing, the flight: MissionCreator, MissionGenerator and LoadingManager on the root "World",
// which holds the airports of the mission file (Airport with its runways, a runway strip in layer
// 11 and a Waypoint at each runway end, named after that end's direction, turned as the imported
// marker models are (X 270, then the heading), which the route's fixed angles expect); the stand-ins
// that LoadingManager swaps for the streamed pieces; the approach guides ("Approach" with
// NewApproachingVector, "ApproachGuide" with the older ApproachingVector); the HUD's mission texts;
// then the cockpit, controls and effects.
using System.Linq;
using UnityEngine;

namespace Example
{
	public static partial class Flight
	{
		/// <summary>
		/// Places the terrain tile grid: x steps 40000 from -40000 and z steps 30000 from -8000. So
		/// (0, 0) is (-40000, 0, -8000) and (1, 1) is (0, 0, 22000).
		/// </summary>
		public static Vector3 TerrainPivot(int x, int z) { return new Vector3(-40000 + x * 40000, 0, -8000 + z * 30000); }

		/// <summary>The inspector's generateMissionFile on the flight's MissionGenerator (the start's --generate-missions).</summary>
		public static bool generateMissions;

		/// <summary>
		/// BuildCockpit, BuildControls and BuildEffects find objects by name: HUD, Minimap,
		/// MinimapCamera and the airport objects under World. All of these are made here first, so
		/// those three calls must stay at the end.
		/// </summary>
		public static void Build()
		{
			GameObject world = Scenes.Make("World", null, Vector3.zero, typeof(MissionCreator), typeof(MissionGenerator), typeof(LoadingManager));
			MissionGenerator generator = world.GetComponent<MissionGenerator>();
			generator.missionJSON = (TextAsset)Resources.Load("missions");
			generator.generateMissionFile = generateMissions;
			MissionCreator creator = world.GetComponent<MissionCreator>();
			creator.MethereologyStatus = MissionCreator.Methereology.notset;
			GameObject hud = Scenes.Make("HUD", null, Vector3.zero);
			// The completion text is made, given its text and then hidden.
			creator.missionCompletedText = Scenes.Make("MissionCompleted", hud.transform, Vector3.zero, typeof(UILabel));
			creator.missionCompletedText.GetComponent<UILabel>().text = "Mission complete!";
			creator.missionCompletedText.SetActive(false);
			Scenes.Make("MissionDescription", hud.transform, Vector3.zero, typeof(UILabel), typeof(MissionDescription));
			MissionTip tip = Scenes.Make("MissionTip", hud.transform, Vector3.zero, typeof(MissionTip)).GetComponent<MissionTip>();
			// The HUD camera sits 10 back from the HUD, is orthographic, and serves as
			// MissionTip's camera.
			tip.cam = Scenes.Make("HUDCamera", hud.transform, new Vector3(0, 0, -10), typeof(Camera)).GetComponent<Camera>();
			tip.cam.orthographic = true;
			tip.text = Scenes.Make("TipText", tip.transform, Vector3.zero, typeof(MeshRenderer), typeof(TextMesh)).GetComponent<TextMesh>();
			tip.text.text = "Aqui vem o texto falando sobre a missao atual";
			tip.tipBar = Scenes.Make("TipBar", tip.transform, Vector3.zero, typeof(MeshRenderer));
			foreach (AirportSpec a in World.Airports) BuildAirport(world.transform, a);

			LoadingManager loading = world.GetComponent<LoadingManager>();
			loading.pivotTerrenoParent = Scenes.Make("Terrain", null, Vector3.zero);
			// Only the diagonal x == z makes tiles here: (0, 0), (1, 1) and (2, 2). The two lines
			// below add (0, 1) and (1, 0), giving five pivots in all.
			for (int x = 0; x < 3; x++)
				for (int z = 0; z < 3; z++)
					if (x == z) Scenes.Make("Pivot_Terreno_" + x + "_" + z, loading.pivotTerrenoParent.transform, TerrainPivot(x, z));
			Scenes.Make("Pivot_Terreno_0_1", loading.pivotTerrenoParent.transform, TerrainPivot(0, 1));
			Scenes.Make("Pivot_Terreno_1_0", loading.pivotTerrenoParent.transform, TerrainPivot(1, 0));
			Transform standIns = Scenes.Make("RunwayStandIns", null, Vector3.zero).transform;
			loading.runways = World.Airports.Select(a => Scenes.Make("Runway_" + a.code, standIns, a.position)).ToArray();
			Transform scenery = Scenes.Make("Scenery", null, Vector3.zero).transform;
			loading.buildinsCenario = new[]
			{
				Scenes.Make("Scenery_tower", scenery, new Vector3(600, 0, 600)),
				Scenes.Make("Scenery_hangar", scenery, new Vector3(16300, 0, 12300)),
				Scenes.Make("Scenery_lighthouse", scenery, new Vector3(12500, 0, -14500)),
			};
			loading.lateLoad = Prefabs.LateLoad.ToArray();
			// Both approach guides get the same WaypointMarker prefab.
			Scenes.Make("Approach", null, Vector3.zero, typeof(NewApproachingVector)).GetComponent<NewApproachingVector>().wayPointPrefab = Prefabs.WaypointMarker;
			Scenes.Make("ApproachGuide", null, Vector3.zero, typeof(ApproachingVector)).GetComponent<ApproachingVector>().wayPointPrefab = Prefabs.WaypointMarker;

			GameObject minimap = Scenes.Make("Minimap", hud.transform, Vector3.zero);
			// BuildCockpit fetches this camera by its name for MinimapEdge.
			Camera minimapCamera = Scenes.Make("MinimapCamera", minimap.transform, new Vector3(0, 0, -10), typeof(Camera), typeof(CameraSquareSize)).GetComponent<Camera>();
			minimapCamera.orthographic = true;

			BuildCockpit(world);
			BuildControls(world);
			BuildEffects(world);
		}

		/// <summary>
		/// These are implemented in the cockpit, controls and effects files. C# drops any partial
		/// method that has no implementing part, together with its calls.
		/// </summary>
		static partial void BuildCockpit(GameObject world);
		static partial void BuildControls(GameObject world);
		static partial void BuildEffects(GameObject world);

		static void BuildAirport(Transform world, AirportSpec a)
		{
			GameObject go = Scenes.Make(a.code, world, a.position, typeof(Airport));
			Airport airport = go.GetComponent<Airport>();
			airport.name = a.name;
			airport.porte = a.size;
			// The Runway entries keep only the two end names, in the spec's order.
			airport.runways = a.runways.Select(r => new Runway { top = r.top, down = r.down }).ToArray();
			foreach (RunwaySpec r in a.runways)
			{
				Quaternion heading = Quaternion.Euler(0, r.heading, 0);
				// Half the runway along its heading: heading 0 and length 2000 give (0, 0, 1000).
				// So the top end's Waypoint lands at (0, 0, -1000) and the down end's at (0, 0,
				// 1000).
				Vector3 along = heading * Vector3.forward * (r.length / 2f);
				GameObject strip = Scenes.Make("Runway " + a.code + " " + r.top + "-" + r.down, go.transform, Vector3.zero, typeof(BoxCollider));
				strip.layer = 11;
				strip.transform.localRotation = heading;
				strip.GetComponent<BoxCollider>().size = new Vector3(r.width, 1, r.length);
				// Size 1 centred at -0.5 spans y -1 to 0, so the collider's top face is level with
				// the airport's origin.
				strip.GetComponent<BoxCollider>().center = new Vector3(0, -0.5f, 0);
				Scenes.Make(r.top, go.transform, -along, typeof(MeshRenderer), typeof(Waypoint)).transform.localRotation = Quaternion.Euler(270, r.heading, 0);
				// The down end's marker turns 180 more than the top's, facing back along the
				// runway.
				Scenes.Make(r.down, go.transform, along, typeof(MeshRenderer), typeof(Waypoint)).transform.localRotation = Quaternion.Euler(270, r.heading + 180, 0);
			}
		}
	}
}
