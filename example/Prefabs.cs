// The prefabs the scripts load through Resources or hold in their fields: the sixteen aircraft,
// the airport and terrain pieces LoadingManager streams in, and blank effect pieces.
using System.Collections.Generic;
using UnityEngine;

namespace Example
{
	public static partial class Prefabs
	{
		/// <summary>
		/// Register assigns these four before it registers the aircraft, and BuildAircraft copies
		/// them onto each new aircraft: Explosion and Flame go to ExplosionManager, EngineClip to
		/// every Engine, and GearClip to the gear's AudioSource.
		/// </summary>
		public static GameObject Explosion, Flame, WaypointMarker;
		public static AudioClip EngineClip, GearClip;
		/// <summary>
		/// Register adds exactly one entry here, the "Late Scenery" piece, which has a null path
		/// and sits at (0, 0, 800).
		/// </summary>
		public static readonly List<GameObject> LateLoad = new List<GameObject>();

		/// <summary>
		/// The eight corners come from the loop index bits: bit 0 picks the x sign, bit 1 the y
		/// sign and bit 2 the z sign. For example, i = 5 (binary 101) gives (+half.x, -half.y,
		/// +half.z). The mesh gets vertices only and no triangles.
		/// </summary>
		public static Mesh BoxMesh(Vector3 half)
		{
			List<Vector3> v = new List<Vector3>();
			for (int i = 0; i < 8; i++) v.Add(new Vector3((i & 1) == 0 ? -half.x : half.x, (i & 2) == 0 ? -half.y : half.y, (i & 4) == 0 ? -half.z : half.z));
			return new Mesh { vertices = v.ToArray(), name = "Box" };
		}

		/// <summary>A blank piece: an object with a renderer, made as a prefab under the path (none when null).</summary>
		public static GameObject Piece(string path, string name, Vector3 at)
		{
			// The object is made at world position 'at' with no parent. Its blank material carries
			// the same name as the object.
			return EngineLoop.Prefab(path, () =>
			{
				GameObject go = Scenes.Make(name, null, at, typeof(MeshRenderer));
				go.GetComponent<MeshRenderer>().sharedMaterial = Scenes.Blank(name);
				return go;
			});
		}

		/// <summary>
		/// Explosion and Flame are assigned before the aircraft loop, because each aircraft builder
		/// reads them. Airports, terrain and the two single items follow, and effects come last.
		/// </summary>
		public static void Register()
		{
			EngineClip = new AudioClip("EngineRun", 2f);
			GearClip = new AudioClip("Gear", 1f);
			Explosion = EngineLoop.Prefab(null, () => Scenes.Make("Explosion", null, Vector3.zero, typeof(ParticleEmitter)));
			Flame = EngineLoop.Prefab(null, () => Scenes.Make("Flame", null, Vector3.zero, typeof(ParticleEmitter)));
			WaypointMarker = Piece(null, "WaypointMarker", Vector3.zero);
			for (int i = 0; i < World.Aircraft.Length; i++)
			{
				AircraftSpec spec = World.Aircraft[i];
				// The index is copied into a loop-local variable so each lambda captures its own
				// value. Capturing i directly would give every builder the value i holds after the
				// loop ends.
				int index = i;
				// The path is "Aircraft/" plus the prefab name, for example "Aircraft/Cessna172".
				// The returned object is not kept.
				EngineLoop.Prefab("Aircraft/" + spec.prefab, () => BuildAircraft(spec, index));
			}
			foreach (AirportSpec a in World.Airports)
			{
				// Each airport gets three pieces named by its code at the airport's position. For
				// example, XCEN yields "Runway/Runway_XCEN" at (0, 0, -1000).
				Piece("Texture/Texture_" + a.code, "Texture_" + a.code, a.position);
				Piece("Runway/Runway_" + a.code, "Runway_" + a.code, a.position);
				Piece("Buildings/Buildings_" + a.code, "Buildings_" + a.code, a.position);
			}
			// This 2 by 2 grid makes four terrain pieces, Terrain_0_0 through Terrain_1_1, each
			// placed at Flight.TerrainPivot(x, z).
			for (int x = 0; x < 2; x++)
				for (int z = 0; z < 2; z++)
					Piece("NewTerrain/Terrain_" + x + "_" + z, "Terrain_" + x + "_" + z, Flight.TerrainPivot(x, z));
			Piece("item_tower", "item_tower", new Vector3(600, 0, 600));
			Piece("item_hangar", "item_hangar", new Vector3(16300, 0, 12300));
			LateLoad.Add(Piece(null, "Late Scenery", new Vector3(0, 0, 800)));
			RegisterEffects();
		}

		/// <summary>
		/// Builds one aircraft from its spec. The root carries physics, info and damage scripts,
		/// and children are added for the model, engines, wheels, control surfaces, cameras,
		/// cockpit controls, and, depending on the spec, gear and jet exhaust.
		/// </summary>
		static GameObject BuildAircraft(AircraftSpec s, int index)
		{
			GameObject root = Scenes.Make(s.prefab, null, new Vector3(0, 1.5f, 0), typeof(Rigidbody), typeof(BoxCollider), typeof(Aircraft), typeof(AircraftInfo), typeof(ExplosionManager), typeof(CarDamage));
			root.tag = "Player";
			root.GetComponent<Rigidbody>().mass = s.mass;
			root.GetComponent<BoxCollider>().size = new Vector3(10, 2, 8);
			AircraftInfo info = root.GetComponent<AircraftInfo>();
			info.aircraftType = s.type;
			info.aircraftGroup = s.group;
			info.price = s.price;
			// The index is the aircraft's position in World.Aircraft.
			info.indice = index;
			info.aircraftName = s.name;
			ExplosionManager explosions = root.GetComponent<ExplosionManager>();
			explosions.explosion = Explosion;
			explosions.flame = Flame;

			GameObject model = Scenes.Make("Model", root.transform, Vector3.zero, typeof(MeshFilter), typeof(MeshRenderer));
			// The half extents (5, 1, 4) make a 10 by 2 by 8 box, the same size as the root's
			// BoxCollider.
			model.GetComponent<MeshFilter>().sharedMesh = BoxMesh(new Vector3(5, 1, 4));
			model.GetComponent<MeshRenderer>().sharedMaterial = Scenes.Blank(s.prefab);
			// Only the four aircraft whose AircraftSpec.propeller is true get a propeller:
			// Cessna172, Beech Musketeer, Antonov-24 and Antonov-12.
			if (s.propeller)
			{
				GameObject prop = Scenes.Make("Propeller", model.transform, new Vector3(0, 0, 4), typeof(MeshRenderer), typeof(RotateSimple), typeof(PropelerController));
				prop.GetComponent<RotateSimple>().enabled = false;
				PropelerController pc = prop.GetComponent<PropelerController>();
				// The propeller's own renderer and pc.propeler share one material, while the
				// PropellerFast child gets a separate material stored in pc.propelerFast.
				prop.GetComponent<MeshRenderer>().sharedMaterial = pc.propeler = Scenes.Blank("Propeller");
				Scenes.Make("PropellerFast", prop.transform, Vector3.zero, typeof(MeshRenderer)).GetComponent<MeshRenderer>().sharedMaterial = pc.propelerFast = Scenes.Blank("PropellerFast");
			}
			for (int e = 0; e < s.engines; e++)
			{
				// Engines sit at z 3 and are spread in x by pairs. A single engine sits at x 0.
				// With two engines, e = 0 and 1 give x -2 and 2. With four, e = 2 and 3 add -4 and
				// 4, because e / 2 * 2 is integer arithmetic.
				Engine engine = Scenes.Make("Engine" + (e + 1), root.transform, new Vector3(s.engines == 1 ? 0 : (e % 2 == 0 ? -1 : 1) * (2 + e / 2 * 2), 0, 3), typeof(Engine)).GetComponent<Engine>();
				// The total force, speedKnots × mass / 20, is split evenly across the engines. For
				// the Cessna172 that is 80 × 1000 / 20 / 1 = 4000. For the A320 it is 250 × 60000
				// / 20 / 2 = 375000 per engine.
				engine.ForceAtMaxRPM = s.speedKnots * s.mass / 20f / s.engines;
				engine.EngineRunClip = EngineClip;
				// Jet engines get an idle of 3000 and a maximum of 10000 RPM. Propeller engines
				// keep whatever Engine sets by default.
				if (!s.propeller) { engine.IdleRPM = 3000; engine.MaxRPM = 10000; }
			}
			GameObject wheels = Scenes.Make("Wheels", root.transform, Vector3.zero);
			// The nose wheel sits ahead at z 3 and the two main wheels behind at z -0.5, all one
			// unit below the root. Each wheel gets a Tyre child with a RotatingWheels script.
			foreach (KeyValuePair<string, Vector3> w in new Dictionary<string, Vector3> { { "WheelNose", new Vector3(0, -1, 3) }, { "WheelLeft", new Vector3(-1.5f, -1, -0.5f) }, { "WheelRight", new Vector3(1.5f, -1, -0.5f) } })
			{
				GameObject wheel = Scenes.Make(w.Key, wheels.transform, w.Value, typeof(WheelCollider));
				Scenes.Make("Tyre", wheel.transform, Vector3.zero, typeof(MeshRenderer), typeof(RotatingWheels));
			}
			// Each surface is tagged and given its SurfaceType. The ailerons sit at x ±4, near the
			// ends of the 10-wide box, and the tail surfaces sit at z -4.
			Surface(root, "AileronLeft", "LEFT_WING", ControlSurface.SurfaceType.Aileron, new Vector3(-4, 0, 0));
			Surface(root, "AileronRight", "RIGHT_WING", ControlSurface.SurfaceType.Aileron, new Vector3(4, 0, 0));
			Surface(root, "Elevator", "TAIL", ControlSurface.SurfaceType.Elevator, new Vector3(0, 0, -4));
			Surface(root, "Rudder", "RUDDER", ControlSurface.SurfaceType.Rudder, new Vector3(0, 1, -4));
			Scenes.Make("CenterOfGravity", root.transform, Vector3.zero, typeof(CenterOfGravity));

			// Both cameras are children of this rig, so the rig's Turbulence affects them
			// together.
			GameObject rig = Scenes.Make("CameraRig", root.transform, new Vector3(0, 0.8f, 1), typeof(Turbulence));
			GameObject cockpitCamera = Scenes.Make("CockpitCamera", rig.transform, Vector3.zero, typeof(Camera), typeof(AircraftCamera), typeof(AudioListener), typeof(AudioListenerDelay));
			cockpitCamera.tag = "MainCamera";
			cockpitCamera.GetComponent<Camera>().farClipPlane = 20000;
			// The cockpit camera starts active with its AudioListener off. The chase camera is
			// also tagged MainCamera but starts with its Camera disabled and uses cameraIndex 1.
			cockpitCamera.GetComponent<AudioListener>().enabled = false;
			GameObject chase = Scenes.Make("ChaseCamera", rig.transform, new Vector3(0, 3, -15), typeof(Camera), typeof(AircraftCamera));
			chase.tag = "MainCamera";
			chase.GetComponent<Camera>().enabled = false;
			chase.GetComponent<Camera>().farClipPlane = 20000;
			chase.GetComponent<AircraftCamera>().cameraIndex = 1;

			GameObject cockpit = Scenes.Make("Cockpit", root.transform, new Vector3(0, 0.5f, 1.5f));
			Flight.BuildAttitude(cockpit.transform);
			Scenes.Make("ThrottleLever", cockpit.transform, new Vector3(0.2f, 0, 0.3f), typeof(ThrottleStick));
			Scenes.Make("PedalLeft", cockpit.transform, new Vector3(-0.2f, -0.5f, 0.5f), typeof(RudderPedal));
			// Only the right pedal is given a DeflectionMeters value, -0.1. The left pedal keeps
			// its default.
			Scenes.Make("PedalRight", cockpit.transform, new Vector3(0.2f, -0.5f, 0.5f), typeof(RudderPedal)).GetComponent<RudderPedal>().DeflectionMeters = -0.1f;

			// Every aircraft except the Cessna172 gets retractable gear: a blank 2-second clip
			// named "Gear", a sound that does not play on awake, and an inverted GearControl for
			// the Boeing 747.
			if (s.prefab != InAppManager.PREFAB_NAME_CESSNA172)
			{
				GameObject gear = Scenes.Make("Gear", root.transform, Vector3.zero, typeof(Animation), typeof(AudioSource), typeof(GearControl));
				gear.GetComponent<Animation>().AddClip(new AnimationClip { length = 2f }, "Gear");
				gear.GetComponent<AudioSource>().clip = GearClip;
				gear.GetComponent<AudioSource>().playOnAwake = false;
				gear.GetComponent<GearControl>().invert = s.prefab == InAppManager.PREFAB_NAME_BOEING_747;
			}
			// Aircraft without a propeller get an Exhaust with four emitters whose fixed energies
			// are 3, 1.5, 0.6 and 0.3.
			if (!s.propeller)
			{
				JetEngineManager jet = Scenes.Make("Exhaust", root.transform, new Vector3(0, 0, -4), typeof(JetEngineManager)).GetComponent<JetEngineManager>();
				jet.emitterFire = Emitter(jet.transform, "Fire", 3f);
				jet.emitterCircle = Emitter(jet.transform, "Circle", 1.5f);
				jet.emitterFlash = Emitter(jet.transform, "Flash", 0.6f);
				jet.emitterSparcle = Emitter(jet.transform, "Sparcle", 0.3f);
			}
			AircraftEffects(root);
			return root;
		}

		static ParticleEmitter Emitter(Transform parent, string name, float energy)
		{
			ParticleEmitter emitter = Scenes.Make(name, parent, Vector3.zero, typeof(ParticleEmitter)).GetComponent<ParticleEmitter>();
			// Setting the minimum and maximum to the same value gives every particle the same
			// energy.
			emitter.minEnergy = emitter.maxEnergy = energy;
			return emitter;
		}

		static void Surface(GameObject root, string name, string tag, ControlSurface.SurfaceType type, Vector3 at)
		{
			GameObject go = Scenes.Make(name, root.transform, at, typeof(ControlSurface));
			go.tag = tag;
			go.GetComponent<ControlSurface>().Type = type;
		}
	}
}
