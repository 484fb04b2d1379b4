using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the example does, with fresh engine and game state and a prefs folder of its own.</summary>
public static class Play
{
	public static string prefs;

	public static void Start(int level, string prefsFolder = null)
	{
		prefs = prefsFolder ?? Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		Engine.output = Console.WriteLine;
		Engine.Reset(prefs);
		GameManager.loading = GameManager.retry = GameManager.checkpoint = false;
		Setups.Register();
		Engine.LoadLevelNow(level);
	}

	public static void Do(params string[] commands) { foreach (string c in commands) Program.Command(c); }

	public static GameObject Find(string path) { return Program.Find(path); }

	public static T Get<T>(string path) where T : Component { return Find(path).GetComponent<T>(); }
}
