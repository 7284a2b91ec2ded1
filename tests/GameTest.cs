using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a fresh run of the program: an empty world, fresh preferences, the start's
/// scenes and prefabs registered.
/// </summary>
public abstract class GameTest : IDisposable
{
	readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");

	protected GameTest()
	{
		PlayerPrefs.file = prefs;
		Restart();
		Example.Scenes.Register(false);
	}

	/// <summary>A fresh start of the program over the preferences saved so far.</summary>
	protected static void Restart()
	{
		EngineLoop.Reset();
		Unibiller.Reset();
		PlayerPrefs.file = PlayerPrefs.file;
		AdMob.banner = null;
		// the scripts' statics that outlive scenes
		ForgetMissionFile();
		typeof(AdMobUIManager).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		MissionGenerator.setCurrentMission(null);
		UnibillController.isBillerReady = false;
	}

	/// <summary>MissionGenerator parses the mission file once and keeps it; this makes it parse again.</summary>
	protected static void ForgetMissionFile()
	{
		typeof(MissionGenerator).GetField("lstMissionPlanes", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
	}

	public void Dispose() { File.Delete(prefs); }

	/// <summary>Starts as the program does, at Splash, and runs until the menu is up.</summary>
	protected static void StartToMenu()
	{
		EngineLoop.LoadLevel("Splash");
		EngineLoop.Run(1.5f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	/// <summary>Mission n of the plane (in the mission file's order).</summary>
	protected static Mission MissionOf(int plane, int n) { return (Mission)((MissionPlane)MissionGenerator.loadMissionFile()[plane]).missions[n]; }

	/// <summary>Taps the active button object, as NGUI sends it, and runs a frame.</summary>
	protected static void Click(string name)
	{
		GameObject button = GameObject.Find(name);
		Assert.True(button != null, "no active " + name);
		button.SendMessage("OnClick");
		EngineLoop.Frame();
	}

	/// <summary>The mouse at screen pixels x, y, its button down or up, for one frame.</summary>
	protected static void Mouse(bool down, float x, float y) { Input.mousePosition = new Vector3(x, y, 0); Input.SetMouseButton(down); EngineLoop.Frame(); }

	protected static GameObject Find(string name) { return EngineLoop.FindAny(name); }

	protected static string[] Errors() { return Debug.lines.Where(l => l.StartsWith("Error")).ToArray(); }
}
