// Stand-in for the Unity engine's services: Time, Application (platform settable by the start),
// Screen, PlayerPrefs (kept in one file), Resources (files in src/Resources and prefabs the start
// registers), Input (fed by the start and by tests), Debug, SystemInfo, RenderSettings.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get { return (float)EngineLoop.now; } }
		public static float deltaTime { get; internal set; }
		public static float fixedDeltaTime = 0.02f;
		public static float timeScale = 1f;
		public static int frameCount { get; internal set; }
	}

	public enum RuntimePlatform
	{
		IPhonePlayer, Android, LinuxPlayer, WP8Player, BB10Player,
		BlackBerryPlayer = BB10Player
	}

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static bool isPlaying { get { return true; } }
		public static int targetFrameRate;
		public static string loadedLevelName { get; internal set; }
		/// <summary>Set once a script asks to quit; the start ends its run on it.</summary>
		public static bool quitRequested;
		public static void LoadLevel(string name) { EngineLoop.RequestLoad(name); }
		public static AsyncOperation LoadLevelAsync(string name) { return EngineLoop.RequestLoadAsync(name); }
		/// <summary>
		/// Unity's Quit ends the player; this stub only sets quitRequested and logs the call, so
		/// the run goes on until the start reads the flag.
		/// </summary>
		public static void Quit() { quitRequested = true; Debug.Log("Application.Quit"); }
	}

	public static class Screen
	{
		/// <summary>
		/// Width and height here are plain fields, fixed at 1920 by 1080, that any code can write,
		/// unlike Unity, where they are read-only and report the real window.
		/// </summary>
		public static int width = 1920;
		public static int height = 1080;
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class SystemInfo
	{
		public static int processorCount { get { return Environment.ProcessorCount; } }
	}

	public static class RenderSettings
	{
		public static float fogDensity = 0.01f;
		public static Color fogColor = Color.white;
	}

	public static class Debug
	{
		internal static readonly List<string> lines = new List<string>();
		public static void Log(object message) { Write(message == null ? "Null" : message.ToString()); }
		/// <summary>
		/// Errors are written as ordinary lines with an "Error: " prefix and kept in lines, not
		/// sent to a log at error level as in Unity.
		/// </summary>
		public static void LogError(object message) { Write("Error: " + message); }
		public static void LogException(Exception e) { Write("Error: " + e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace); }
		static void Write(string line) { lines.Add(line); Console.WriteLine(line); }
	}

	/// <summary>Preferences kept in one file (tab-separated type i or s, key, value), read on first use.</summary>
	public static class PlayerPrefs
	{
		static string path = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt";
		static Dictionary<string, object> values;

		/// <summary>The file the preferences live in; setting it reads that file afresh.</summary>
		public static string file { get { return path; } set { path = value; values = null; } }

		static Dictionary<string, object> All()
		{
			if (values != null) return values;
			values = new Dictionary<string, object>();
			if (File.Exists(path))
				foreach (string line in File.ReadAllLines(path))
				{
					string[] p = line.Split('\t');
					if (p.Length < 3) continue;
					string v = p[2].Replace("\\n", "\n").Replace("\\t", "\t").Replace("\\\\", "\\");
					values[p[1]] = p[0] == "i" ? (object)int.Parse(v) : v;
				}
			return values;
		}

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { object v; return All().TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static string GetString(string key) { object v; return All().TryGetValue(key, out v) && v is string ? (string)v : string.Empty; }
		/// <summary>
		/// Set values stay in memory until Save is called; this stub never writes them on quit,
		/// unlike Unity, which saves PlayerPrefs when the application quits.
		/// </summary>
		public static void SetInt(string key, int value) { All()[key] = value; }
		public static void SetString(string key, string value) { All()[key] = value; }

		public static void Save()
		{
			string dir = Path.GetDirectoryName(Path.GetFullPath(path));
			Directory.CreateDirectory(dir);
			File.WriteAllLines(path, All().OrderBy(p => p.Key, StringComparer.Ordinal).Select(p =>
				(p.Value is int ? "i" : "s") + "\t" + p.Key + "\t" +
				Convert.ToString(p.Value, System.Globalization.CultureInfo.InvariantCulture).Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n")));
		}
	}

	public class TextAsset : Object
	{
		readonly string content;
		internal TextAsset(string text) { content = text; }
		public string text { get { return content; } }
	}

	public static class Resources
	{
		static readonly string folder = Path.Combine(AppContext.BaseDirectory, "Resources");

		/// <summary>A prefab the start registered under the path, else a text file of that name (extension optional).</summary>
		public static Object Load(string path)
		{
			Object asset;
			if (EngineLoop.assets.TryGetValue(path, out asset)) return asset;
			string file = Path.Combine(folder, path);
			if (!File.Exists(file) && Directory.Exists(Path.GetDirectoryName(file)))
				file = Directory.GetFiles(Path.GetDirectoryName(file), Path.GetFileName(file) + ".*").FirstOrDefault() ?? file;
			return File.Exists(file) ? new TextAsset(File.ReadAllText(file)) { objectName = Path.GetFileNameWithoutExtension(file) } : null;
		}

		public static Object[] LoadAll(string path)
		{
			string prefix = path.TrimEnd('/') + "/";
			return EngineLoop.assets.Where(p => p.Key.StartsWith(prefix, StringComparison.Ordinal)).OrderBy(p => p.Key, StringComparer.Ordinal).Select(p => p.Value).ToArray();
		}

		/// <summary>
		/// Nothing is unloaded here and the returned operation is already done, unlike Unity, which
		/// frees unreferenced assets.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true, progress = 1 }; }
	}

	public enum KeyCode { Escape, G, Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9 }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	/// <summary>Input read by the scripts; the start and the tests hold keys, set axes, move the mouse or one finger, and tilt.</summary>
	public static class Input
	{
		static readonly HashSet<string> held = new HashSet<string>(), before = new HashSet<string>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>(), targets = new Dictionary<string, float>();
		static bool mouse, mouseBefore, finger, fingerBefore;
		static Vector2 fingerAt, fingerWas;
		static Touch[] current = new Touch[0];

		public static Vector3 mousePosition;
		public static Vector3 acceleration;

		public static void SetKey(string key, bool down) { if (down) held.Add(key.ToLowerInvariant()); else held.Remove(key.ToLowerInvariant()); }
		public static void SetAxis(string axis, float value) { targets[axis] = value; }
		public static void SetMouseButton(bool down) { mouse = down; }
		public static void SetTouch(bool down, Vector2 position) { finger = down; if (down) fingerAt = position; }

		static string Name(KeyCode key)
		{
			return key >= KeyCode.Alpha0 && key <= KeyCode.Alpha9 ? ((int)(key - KeyCode.Alpha0)).ToString() : key.ToString().ToLowerInvariant();
		}
		public static bool GetKey(string key) { return held.Contains(key); }
		public static bool GetKey(KeyCode key) { return GetKey(Name(key)); }
		public static bool GetKeyDown(string key) { return held.Contains(key) && !before.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return GetKeyDown(Name(key)); }
		public static float GetAxis(string axis) { float v; return axes.TryGetValue(axis, out v) ? v : 0f; }
		/// <summary>
		/// Only button 0 is tracked, so any other button reads as never pressed, while Unity
		/// reports the right and middle buttons too.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && mouse; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouse && !mouseBefore; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !mouse && mouseBefore; }
		public static Touch[] touches { get { return current; } }

		internal static void BeginFrame(float seconds)
		{
			// key axes move toward what was set at 3 units a second, as Unity's sensitivity and gravity move them
			foreach (KeyValuePair<string, float> target in targets) axes[target.Key] = Mathf.MoveTowards(GetAxis(target.Key), target.Value, 3f * seconds);
			if (finger || fingerBefore)
			{
				TouchPhase phase = !fingerBefore ? TouchPhase.Began : !finger ? TouchPhase.Ended : fingerAt != fingerWas ? TouchPhase.Moved : TouchPhase.Stationary;
				current = new[] { new Touch { fingerId = 0, position = fingerAt, phase = phase } };
			}
			else current = new Touch[0];
		}

		internal static void EndFrame()
		{
			before.Clear(); before.UnionWith(held);
			mouseBefore = mouse; fingerBefore = finger; fingerWas = fingerAt;
		}

		internal static void Clear()
		{
			held.Clear(); before.Clear(); axes.Clear(); targets.Clear();
			mouse = mouseBefore = finger = fingerBefore = false;
			current = new Touch[0];
			mousePosition = acceleration = Vector3.zero;
		}
	}
}
