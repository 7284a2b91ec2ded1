// The flight scene's weather, storm, engine effects, airport lights, sound and cameras, and the
// prefabs they instantiate.
using System.Linq;
using UnityEngine;

namespace Example
{
	public static partial class Prefabs
	{
		/// <summary>
		/// RegisterEffects sets Lightning and RainSplash, and AircraftEffects sets Smoke.
		/// Flight.BuildEffects reads Lightning and RainSplash, so RegisterEffects must have run
		/// before it or those fields are still null there.
		/// </summary>
		public static GameObject Lightning, RainSplash, Smoke;
		/// <summary>
		/// ThunderClips go to the thunder sound prefab below; RadioClips go to ATCManager's lstClip
		/// in BuildEffects.
		/// </summary>
		public static AudioClip[] ThunderClips, RadioClips;

		static void RegisterEffects()
		{
			ThunderClips = new[] { new AudioClip("Thunder1", 1f), new AudioClip("Thunder2", 2f) };
			RadioClips = new[] { new AudioClip("Radio1", 3f), new AudioClip("Radio2", 4f), new AudioClip("Radio3", 2f) };
			RainSplash = EngineLoop.Prefab(null, () => Scenes.Make("RainSplash", null, Vector3.zero, typeof(ParticleEmitter)));
			GameObject thunder = EngineLoop.Prefab(null, () => Scenes.Make("Thunder", null, Vector3.zero, typeof(ThunderManager)));
			GameObject sound = EngineLoop.Prefab(null, () => Scenes.Make("ThunderSound", null, Vector3.zero, typeof(ThunderSoundManager)));
			sound.GetComponent<ThunderSoundManager>().thunder = ThunderClips;
			// Lightning is given the thunder and thunder-sound objects made just above, so those
			// two must exist first.
			Lightning = EngineLoop.Prefab(null, () => Scenes.Make("Lightning", null, Vector3.zero, typeof(Light), typeof(LightningManager)));
			Lightning.GetComponent<LightningManager>().thunder = thunder;
			Lightning.GetComponent<LightningManager>().thunderSound = sound;

			// Four lamp pieces are shared by every RunwayLights. Their order must match light,
			// lightGreen, lightBlink and lightRed as assigned below.
			GameObject[] lamps = new[] { "RunwayLight", "RunwayLightGreen", "RunwayLightBlink", "RunwayLightRed" }.Select(n => Piece(null, n, Vector3.zero)).ToArray();
			// RunwayLights at each runway's top threshold, under its airport (whose distance to the aircraft
			// RunwayManager measures); "Cameras" lies 300 from its parent, the distance the lights scale by.
			EngineLoop.Prefab("AIRPORTS_LIGHTS", () =>
			{
				GameObject root = Scenes.Make("AIRPORTS_LIGHTS", null, Vector3.zero);
				GameObject cameras = Scenes.Make("Cameras", Scenes.Make("CamerasPivot", root.transform, Vector3.zero).transform, new Vector3(0, 0, -300));
				foreach (AirportSpec a in World.Airports)
				{
					Transform airport = Scenes.Make("Lights " + a.code, root.transform, a.position).transform;
					foreach (RunwaySpec r in a.runways)
					{
						Quaternion heading = Quaternion.Euler(0, r.heading, 0);
						// heading * back * half the length is the same point as the top end's
						// Waypoint in BuildAirport. With heading 90 and length 3000, back (0, 0,
						// -1) turns to (-1, 0, 0), and the lights sit at (-1500, 0, 0) from the
						// airport.
						RunwayLights lights = Scenes.Make("RunwayLights " + r.top + "-" + r.down, airport, heading * Vector3.back * (r.length / 2f), typeof(RunwayLights)).GetComponent<RunwayLights>();
						lights.transform.localRotation = heading;
						lights.inEditMode = false;
						lights.cameras = cameras;
						lights.light = lamps[0]; lights.lightGreen = lamps[1]; lights.lightBlink = lamps[2]; lights.lightRed = lamps[3];
						// This spacing puts the first and last of maxLightsLeftRight at the two
						// runway ends: length 3000 over (31 - 1) puts them 100 apart. The centre
						// row uses its own count the same way.
						lights.distanceLeftRight = r.length / (lights.maxLightsLeftRight - 1);
						lights.distanceCenter = r.length / (lights.maxLightsCenter - 1);
						// The edge rows sit half the runway's width to each side of the
						// centreline.
						lights.distanceFromCenter = r.width / 2f;
					}
				}
				return root;
			});
		}

		/// <summary>
		/// On each aircraft: the smoke, whose puffs take the engines' local positions, and the shadow,
		/// which ShadowManager moves off the aircraft onto the ground at Start.
		/// </summary>
		static void AircraftEffects(GameObject aircraft)
		{
			// The smoke prefab is made on the first aircraft and reused by every later one.
			Smoke = Smoke ?? EngineLoop.Prefab(null, () => Scenes.Make("EngineSmoke", null, Vector3.zero, typeof(ParticleEmitter)));
			Scenes.Make("Smoke", aircraft.transform, Vector3.zero, typeof(SmokeManager)).GetComponent<SmokeManager>().smoke = Smoke;
			GameObject shadow = Scenes.Make("Shadow", aircraft.transform, Vector3.zero, typeof(MeshRenderer), typeof(ShadowManager));
			shadow.transform.localScale = new Vector3(10, 10, 1);
			shadow.GetComponent<MeshRenderer>().sharedMaterial = Scenes.Blank("Shadow");
		}
	}

	public static partial class Flight
	{
		static partial void BuildEffects(GameObject world)
		{
			RenderSettings.fogDensity = 0.0005f;
			RenderSettings.fogColor = new Color(0.6f, 0.7f, 0.8f);
			CloudManager clouds = Scenes.Make("Sky", null, Vector3.zero, typeof(CloudManager)).GetComponent<CloudManager>();
			// Makes four sky objects, all hidden, in the same order as the wheather fields
			// assigned below.
			GameObject[] skies = new[] { "ClearSky", "SomeClouds", "Raining", "ThunderStorm" }.Select(n => Scenes.Make(n, clouds.transform, Vector3.zero, typeof(MeshRenderer))).ToArray();
			foreach (GameObject s in skies) s.SetActive(false);
			clouds.wheatherClearSky = skies[0]; clouds.wheatherSomeClouds = skies[1]; clouds.wheatherRaining = skies[2]; clouds.wheatherThunderStorm = skies[3];
			// The storm sits 5000 above the ThunderStorm sky as its child, so it is active only
			// while that sky is. It takes Prefabs.Lightning as its lighting.
			Scenes.Make("Storm", skies[3].transform, new Vector3(0, 5000, 0), typeof(ThunderStormManager)).GetComponent<ThunderStormManager>().lighting = Prefabs.Lightning;
			clouds.rain = Scenes.Make("Rain", null, Vector3.zero, typeof(RainToFollowCamera));
			clouds.rain.GetComponent<RainToFollowCamera>().splash = Prefabs.RainSplash;
			Scenes.Make("RainDrops", clouds.rain.transform, new Vector3(0, 10, 0), typeof(ParticleEmitter), typeof(RotateRain)).GetComponent<RotateRain>().y = true;
			// Each of Terrain_0_0 to Terrain_1_1 must load from Resources as a GameObject with a
			// renderer. Its shared material is what goes into the list.
			clouds.materialsToDarken = new[] { "0_0", "0_1", "1_0", "1_1" }.Select(n => ((GameObject)Resources.Load("NewTerrain/Terrain_" + n)).renderer.sharedMaterial).ToArray();

			foreach (AirportSpec a in World.Airports)
			{
				// Transform.Find looks among World's direct children, which BuildAirport named by
				// airport code earlier in Flight.Build.
				Transform airport = world.transform.Find(a.code);
				Scenes.Make("Glow", Scenes.Make("Floodlight", airport, new Vector3(80, 30, 80), typeof(Light), typeof(TimeOfTheDay)).transform, Vector3.zero, typeof(MeshRenderer));
				Scenes.Make("BeaconQuad", Scenes.Make("Beacon", airport, new Vector3(100, 40, 100), typeof(Light), typeof(BlinkLight)).transform, Vector3.zero, typeof(MeshRenderer), typeof(BlinkQuad));
				// Only the first runway gets a PAPI, so every airport needs at least one runway.
				RunwaySpec r = a.runways[0];
				Quaternion heading = Quaternion.Euler(0, r.heading, 0);
				// In the runway's frame this is 15 beyond its left edge, level with the top end.
				// Width 45 and length 3000 give (-37.5, 0, -1500) before the heading turns it.
				PAPI_Script papi = Scenes.Make("PAPI " + a.code, airport, heading * new Vector3(-r.width / 2f - 15, 0, -r.length / 2f), typeof(PAPI_Script)).GetComponent<PAPI_Script>();
				papi.transform.localRotation = heading;
				// Four lamps 10 apart run further left, at x 0, -10, -20 and -30, each 1 up and
				// scaled to 6 below.
				GameObject[] lamps = Enumerable.Range(0, 4).Select(i => Scenes.Make("L" + i, papi.transform, new Vector3(-10 * i, 1, 0), typeof(MeshRenderer))).ToArray();
				foreach (GameObject l in lamps) l.transform.localScale = new Vector3(6, 6, 6);
				papi.L0 = lamps[0]; papi.L1 = lamps[1]; papi.L2 = lamps[2]; papi.L3 = lamps[3];
				papi.materialWhite = Scenes.Blank("PAPI White");
				papi.materialRed = Scenes.Blank("PAPI Red");
			}

			GameObject atc = Scenes.Make("ATC", null, Vector3.zero, typeof(AudioSource), typeof(ATCManager));
			// With playOnAwake off, the source does not start by itself when the scene loads.
			atc.GetComponent<AudioSource>().playOnAwake = false;
			atc.GetComponent<ATCManager>().lstClip = Prefabs.RadioClips;

			Camera overlay = Scenes.Make("OverlayCamera", null, new Vector3(0, -1000, 0), typeof(Camera), typeof(CameraResize2)).GetComponent<Camera>();
			overlay.orthographic = true;
			overlay.GetComponent<CameraResize2>().cam = overlay;
			GameObject heat = Scenes.Make("HeatVisionCamera", null, Vector3.zero, typeof(Camera), typeof(ChangingCameraShader));
			// The heat-vision camera starts disabled. Shader.Find gives null if no shader named
			// HeatVision is in the build.
			heat.GetComponent<Camera>().enabled = false;
			heat.GetComponent<ChangingCameraShader>().heatVisionShader = Shader.Find("HeatVision");
			// A development tool: it lifts the aircraft every frame, so it stays switched off.
			Scenes.Make("PerformanceTest", null, Vector3.zero, typeof(TestePerformance)).SetActive(false);
		}
	}
}
