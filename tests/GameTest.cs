using System;
using System.IO;
using System.Linq;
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
		EngineLoop.Reset();
		Unibiller.Reset();
		AdMob.banner = null;
		PlayerPrefs.file = prefs;
		Example.Scenes.Register(false);
	}

	public void Dispose() { File.Delete(prefs); }

	/// <summary>Starts as the program does, at Splash, and runs until the menu is up.</summary>
	protected static void StartToMenu()
	{
		EngineLoop.LoadLevel("Splash");
		EngineLoop.Run(1.5f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	protected static GameObject Find(string name) { return EngineLoop.FindAny(name); }

	protected static string[] Errors() { return Debug.lines.Where(l => l.StartsWith("Error")).ToArray(); }
}
