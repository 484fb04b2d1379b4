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
		GameManager.ResetTimes();
		UnityEngine.Random.seed = 1;
		GameManager.totalseconds = 0;
		ObjectiveManager.objective = ObjectiveManager.objectives.NOTHING;
		DebugScript.unlockscrapbook = false;
		ClearInventory();
		Setups.Register();
		// A gameplay level is reached after the opening level has seeded the settings.
		if (level >= 4) GameManager.InitializePlayerPrefs();
		Engine.LoadLevelNow(level);
	}

	public static void ClearInventory()
	{
		foreach (string item in new[] { "Flashlight", "Key", "Page", "Gas Canister" })
			while (inventory_player_manager.HasItem(item)) inventory_player_manager.RemoveItem(item);
	}

	/// <summary>Starts a gameplay level, then, behind the licence check, cancels the pending kill as a test may.</summary>
	public static void Behind(int level, string pref = null, int value = 1)
	{
		if (pref != null)
		{
			Start(0);
			PlayerPrefs.SetInt(pref, value);
		}
		Start(level, pref != null ? prefs : null);
		Engine.Step();
		Get<GUIManager>("GUITextCam").CancelInvoke("KillPlayer");
	}

	/// <summary>Collects what the engine prints from now on.</summary>
	public static System.Collections.Generic.List<string> Log()
	{
		var lines = new System.Collections.Generic.List<string>();
		Engine.output = s => { lines.Add(s); Console.WriteLine(s); };
		return lines;
	}

	public static void Do(params string[] commands) { foreach (string c in commands) Program.Command(c); }

	public static GameObject Find(string path) { return Program.Find(path); }

	public static string Text(string slot) { return Get<TextMesh>("GUITextCam/" + slot).text; }

	public static float Alpha(string slot) { return Find("GUITextCam/" + slot).renderer.material.color.a; }

	public static T Get<T>(string path) where T : Component { return Find(path).GetComponent<T>(); }
}
