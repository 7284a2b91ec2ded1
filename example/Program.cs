// The start: plays the engine's part. Registers the scenes and prefabs, loads Splash, runs frames
// and reads one command a line from standard input until it ends (see README.md for the commands).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

namespace Example
{
	public static class Program
	{
		/// <summary>
		/// The invariant culture is set first so that numbers parse and print with a dot. Scenes
		/// and prefabs are registered before Splash loads, and the scene-loaded printer is attached
		/// before the first load so that load is reported too.
		/// </summary>
		public static void Main(string[] args)
		{
			CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
			bool grid = args.Contains("--grid-menu");
			Flight.generateMissions = args.Contains("--generate-missions");
			int prefs = Array.IndexOf(args, "--prefs");
			// The prefs path is taken only when another argument follows --prefs. A trailing
			// --prefs is ignored.
			if (prefs >= 0 && prefs + 1 < args.Length) PlayerPrefs.file = args[prefs + 1];
			Scenes.Register(grid);
			EngineLoop.sceneLoaded += name => Console.WriteLine("== scene " + name + " ==");
			Application.LoadLevel("Splash");
			EngineLoop.Frame();
			string line;
			// The loop stops at end of input or on a quit request. Blank lines and lines starting
			// with # are skipped without echo. A failing command prints "!" and its message
			// without stopping the loop. Prefs are saved once, after the loop.
			while (!Application.quitRequested && (line = Console.ReadLine()) != null)
			{
				line = line.Trim();
				if (line.Length == 0 || line.StartsWith("#")) continue;
				Console.WriteLine("> " + line);
				try { Command(line); }
				catch (Exception e) { Console.WriteLine("! " + e.Message); }
			}
			PlayerPrefs.Save();
		}

		/// <summary>
		/// Parsing uses the invariant culture, so "0.5" always reads as one half. Malformed text
		/// throws, and the command loop catches it.
		/// </summary>
		static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

		static GameObject Find(string name)
		{
			// Every command that names an object uses this lookup, except "click", which uses
			// GameObject.Find and reports "no active object" instead.
			GameObject go = EngineLoop.FindAny(name);
			if (go == null) throw new Exception("no object named " + name);
			return go;
		}

		static bool Touching { get { return Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer; } }

		/// <summary>
		/// On Android and iPhone a touch is simulated, elsewhere the mouse. Release leaves the
		/// mouse position unchanged because only a press sets it. Each call runs one frame.
		/// </summary>
		static void Pointer(bool down, Vector2 at)
		{
			if (Touching) Input.SetTouch(down, at);
			else { if (down) Input.mousePosition = at; Input.SetMouseButton(down); }
			EngineLoop.Frame();
		}

		static void Command(string line)
		{
			string[] p = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			string rest = line.Substring(p[0].Length).Trim();
			// place, speed, turn and collide end in three numbers after a name that may hold spaces
			bool numbers = p.Length > 3 && new[] { "place", "speed", "turn", "collide" }.Contains(p[0]);
			string name = numbers ? string.Join(" ", p.Skip(1).Take(p.Length - 4)) : rest;
			Vector3 v = numbers ? new Vector3(F(p[p.Length - 3]), F(p[p.Length - 2]), F(p[p.Length - 1])) : Vector3.zero;
			switch (p[0])
			{
				// The argument is read as seconds and passed to EngineLoop.Run.
				case "wait": EngineLoop.Run(F(p[1])); break;
				case "click":
					GameObject button = GameObject.Find(rest);
					if (button == null) throw new Exception("no active object named " + rest);
					button.SendMessage("OnClick");
					EngineLoop.Frame();
					break;
				case "key":
					// The key is held for the given seconds, or for one frame if no time is given,
					// and is then released.
					Input.SetKey(p[1], true);
					if (p.Length > 2) EngineLoop.Run(F(p[2])); else EngineLoop.Frame();
					Input.SetKey(p[1], false);
					break;
				// The axis value is set without running a frame and stays until another "axis"
				// command changes it.
				case "axis": Input.SetAxis(p[1], F(p[2])); break;
				case "touch": case "drag": Pointer(true, new Vector2(F(p[1]), F(p[2]))); break;
				case "release": Pointer(false, Vector2.zero); break;
				case "tilt": Input.acceleration = new Vector3(F(p[1]), F(p[2]), F(p[3])); break;
				// Any word other than "android" selects the Linux player, so this command can turn
				// touch input on only through "android".
				case "platform": Application.platform = p[1] == "android" ? RuntimePlatform.Android : RuntimePlatform.LinuxPlayer; break;
				case "show": Show(Find(rest)); break;
				case "place": Find(name).transform.position = v; break;
				case "speed": Find(name).GetComponent<Rigidbody>().velocity = v; break;
				case "turn": Find(name).transform.eulerAngles = v; break;
				case "collide": EngineLoop.Collide(Find(name), v); EngineLoop.Frame(); break;
				case "prefs":
					if (File.Exists(PlayerPrefs.file))
						foreach (string pref in File.ReadAllLines(PlayerPrefs.file)) Console.WriteLine("  " + string.Join(" = ", pref.Split('\t').Skip(1)));
					break;
				default: throw new Exception("unknown command " + p[0]);
			}
		}

		static string V(Vector3 v) { return N(v.x, v.y, v.z); }
		/// <summary>
		/// A negative value that rounds to zero can format as "-0". The two replacements turn it
		/// into "0" only where it is a whole element followed by "," or ")", so "-0.5" is left as
		/// it is.
		/// </summary>
		static string N(params float[] f) { return ("(" + string.Join(", ", f.Select(x => x.ToString("0.###", CultureInfo.InvariantCulture))) + ")").Replace("-0,", "0,").Replace("-0)", "0)"); }
		static string C(Color c) { return N(c.r, c.g, c.b, c.a); }

		/// <summary>
		/// Fog, time scale and audio pause are printed first, then the object's transform. After
		/// that comes one line for each component of a listed type in the object and all its
		/// children, inactive ones included.
		/// </summary>
		static void Show(GameObject go)
		{
			Transform t = go.transform;
			Console.WriteLine("  fog density " + RenderSettings.fogDensity.ToString("0.######") + " colour " + C(RenderSettings.fogColor) + ", timeScale " + Time.timeScale.ToString("0.###") + ", audio paused " + AudioListener.pause);
			Console.WriteLine("  " + go.name + (go.activeInHierarchy ? " active" : " inactive") + " position " + V(t.position) + " rotation " + V(t.eulerAngles) + " scale " + V(t.localScale));
			foreach (Component c in go.GetComponentsInChildren<Component>(true))
			{
				string text = c is UILabel ? "label \"" + ((UILabel)c).text + "\""
					: c is UISprite ? "sprite " + ((UISprite)c).spriteName + (((UISprite)c).enabled ? "" : " (hidden)")
					: c is TextMesh ? "text \"" + ((TextMesh)c).text + "\""
					: c is UISlider ? "slider " + ((UISlider)c).value.ToString("0.00")
					: c is Light ? "light enabled " + ((Light)c).enabled + ", intensity " + ((Light)c).intensity.ToString("0.###")
					: c is LineRenderer ? "line " + ((LineRenderer)c).positionCount + " points"
					: c is Renderer ? "renderer enabled " + ((Renderer)c).enabled + (((Renderer)c).sharedMaterial == null ? "" : ", colour " + C(((Renderer)c).sharedMaterial.color))
					: c is ParticleEmitter ? "emitter enabled " + ((ParticleEmitter)c).enabled + ", energy " + ((ParticleEmitter)c).minEnergy.ToString("0.###") + " to " + ((ParticleEmitter)c).maxEnergy.ToString("0.###") + ", velocity " + V(((ParticleEmitter)c).localVelocity)
					: c is AudioSource ? "audio " + (((AudioSource)c).clip == null ? "no clip" : ((AudioSource)c).clip.name) + ", playing " + ((AudioSource)c).isPlaying + ", pitch " + ((AudioSource)c).pitch.ToString("0.###")
					: c is AudioListener ? "listener enabled " + ((AudioListener)c).enabled
					: c is Camera ? "camera enabled " + ((Camera)c).enabled + ", size " + ((Camera)c).orthographicSize.ToString("0.###") + ", rect " + N(((Camera)c).rect.x, ((Camera)c).rect.y, ((Camera)c).rect.width, ((Camera)c).rect.height)
					: c is UIPanel ? "panel alpha " + ((UIPanel)c).alpha.ToString("0.###")
					: c is Engine ? "engine " + ((Engine)c).CurrentEngineState + ", throttle " + ((Engine)c).ThrottleController.GetAxisInput().ToString("0.###") + ", RPM " + ((Engine)c).GetRPM().ToString("0")
					: c is ControlSurface ? "surface " + ((ControlSurface)c).Type + " input " + ((ControlSurface)c).Controller.GetAxisInput().ToString("0.###")
					: null;
				// Component types not listed above yield null and print nothing. Line breaks in
				// text are shown as " / " so each component stays on one output line.
				if (text != null) Console.WriteLine("    " + c.name + (c.gameObject.activeInHierarchy ? "" : " (inactive)") + ": " + text.Replace("\n", " / "));
			}
		}
	}
}
