/*
 * Tests for the debug console in level 5. Each test gets a fresh console from Console5. The tests
 * then check that console's effects on PlayerPrefs, the log, the loaded level, the player and
 * other scene components. The checks cover switching debug on and off, the cheats, locking and
 * unlocking scenes, progress, saved position, the scrapbook and the llama replies.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class DebugTests
{
	/// <summary>
	/// Calls Play.Behind for level 5 with the "debug" pref set to 1 or 0, then reads the static
	/// DebugScript.DebugConsole, so each call returns the console of that new load, whose enabled
	/// state follows the pref.
	/// </summary>
	static DebugScript Console5(bool debug)
	{
		Play.Behind(5, "debug", debug ? 1 : 0);
		return DebugScript.DebugConsole;
	}

	[Fact]
	public void TheDebugPrefDecidesAtAwakeAndToggleDebugFlipsSavesAndSwitchesPathLogging()
	{
		DebugScript console = Console5(false);
		List<string> log = Play.Log();
		Assert.False(console.enabled);
		// With debug off, Print drops its message and UnlockScenes only logs a refusal, so scene
		// key "4" still reads 0, which is GetInt's default for a missing key.
		console.Print("hidden");
		console.UnlockScenes();
		Assert.DoesNotContain("hidden", log);
		Assert.Contains(log, l => l.StartsWith("Debug is not enabled"));
		Assert.Equal(0, PlayerPrefs.GetInt("4"));
		// A true second argument prints even while the console is disabled.
		console.Print("forced", true);
		Assert.Contains("forced", log);
		AstarPath astar = Play.Get<AstarPath>("Pathing Network");
		Assert.Equal(PathLog.None, astar.logPathResults);
		// One call enables the console, saves "debug" as 1 and raises the AstarPath's
		// logPathResults from None to Normal.
		console.ToggleDebug();
		Assert.True(console.enabled);
		Assert.Equal(1, PlayerPrefs.GetInt("debug"));
		Assert.Equal(PathLog.Normal, astar.logPathResults);
		// A new load with the pref at 1 starts enabled.
		Assert.True(Console5(true).enabled);
	}

	[Fact]
	public void MasterCheatKeepsSanityFearAndStaminaToppedUp()
	{
		DebugScript console = Console5(true);
		PlayerScript view = Play.Get<PlayerScript>("FPS/Main Camera");
		console.MasterCheat();
		// The values are lowered after MasterCheat and a single Engine.Step restores them to 100,
		// so the cheat keeps acting each frame rather than once.
		view.Sanity = 10; view.Stamina = 5;
		Engine.Step();
		Assert.Equal(100f, view.Sanity);
		Assert.Equal(100f, view.Stamina);
		Assert.Equal(20, view.Scared);
		Assert.True(DebugScript.unlockscrapbook);
	}

	[Fact]
	public void ScenesAreUnlockedAndLockedAndLoadedByIndex()
	{
		DebugScript console = Console5(true);
		console.UnlockScenes();
		// UnlockScenes sets keys "4" through "8" to 1.
		for (int i = 4; i <= 8; i++) Assert.Equal(1, PlayerPrefs.GetInt(i.ToString()));
		// Both unlocking and locking end with level 3 loaded within four seconds, so the console
		// must be fetched again from a new Console5.
		Play.Do("wait 4");
		Assert.Equal(3, Application.loadedLevel);
		console = Console5(true);
		console.LockScenes();
		Assert.Equal(0, PlayerPrefs.GetInt("6"));
		Play.Do("wait 4");
		Assert.Equal(3, Application.loadedLevel);
		console = Console5(true);
		console.LoadScene(8);
		Play.Do("wait 4");
		Assert.Equal(8, Application.loadedLevel);
	}

	[Fact]
	public void ProgressAdvancesAsAPageWould()
	{
		DebugScript console = Console5(false);
		PlayerScript view = Play.Get<PlayerScript>("FPS/Main Camera");
		console.AddProgress();
		Assert.Equal(1, view.progress);
		// One page of progress sets the Intro fog target to 0.03, compared to three decimal
		// places.
		Assert.Equal(0.03f, Play.Get<DenserFog>("Intro").targetfog, 3);
		console.FullProgress();
		Assert.Equal(view.necessaryprogress, view.progress);
		// At full progress a further AddProgress stays capped at necessaryprogress.
		console.AddProgress();
		Assert.Equal(view.necessaryprogress, view.progress);
	}

	[Fact]
	public void PrefsPositionTimeAndFpsCommands()
	{
		DebugScript console = Console5(true);
		List<string> log = Play.Log();
		// The position is saved at x 12 and the player is moved to the origin, so restoring must
		// bring x back to 12, compared to one decimal place.
		Play.Do("move 12 1 7");
		console.SavePlayerPosition();
		Play.Do("move 0 1 0");
		console.RestorePlayerPosition();
		Assert.Equal(12f, Play.Find("FPS").transform.position.x, 1);
		console.Now();
		// Now must log a line that parses as a date within one minute of the current time.
		Assert.Contains(log, l => DateTime.TryParse(l, out DateTime t) && Math.Abs((t - DateTime.Now).TotalMinutes) < 1);
		console.ShowFPS();
		Assert.True(Play.Get<FramesPerSecond>("Loader").enabled);
		console.ResetPrefs();
		// ResetPrefs removes the saved position key and also keys that are not the console's own,
		// such as Volume.
		Assert.False(PlayerPrefs.HasKey("DEBUG_X"));
		Assert.False(PlayerPrefs.HasKey("Volume"));
	}

	[Fact]
	public void TheScrapbookIsUnlockedAndLockedAgain()
	{
		DebugScript console = Console5(true);
		console.UnlockScrapbook();
		Play.Do("wait 0.5", "key escape", "click GUIPauseCam/Main Menu/Button - Scrapbook");
		Assert.Equal("FOUND ITEM 1 OF 2", Play.Get<TextMesh>("GUIPauseCam/Scrapbook Menu/Info").text);
		PlayerPrefs.SetInt("Note", 1);
		console.ResetScrapbook();
		Assert.False(PlayerPrefs.HasKey("Note"));
		Assert.False(DebugScript.unlockscrapbook);
		// After the reset, level 5 is loaded again and its scheduled KillPlayer invoke is
		// cancelled before the waits. The scrapbook should then show its Empty entry.
		Application.LoadLevel(5);
		Play.Do("wait 0.1");
		Play.Get<GUIManager>("GUITextCam").CancelInvoke("KillPlayer");
		Play.Do("wait 0.5", "key escape", "click GUIPauseCam/Main Menu/Button - Scrapbook");
		Assert.True(Play.Find("GUIPauseCam/Scrapbook Menu/Empty").renderer.enabled);
	}

	[Fact]
	public void TheLlamaRepliesInTurnAndTheSeventhLocksDebugOff()
	{
		DebugScript console = Console5(true);
		List<string> log = Play.Log();
		// Seven calls run through the replies in turn. The seventh disables the console so that
		// ToggleDebug no longer enables it.
		for (int i = 0; i < 7; i++) console.IamaLlama();
		Assert.Contains("No you aren't.", log);
		Assert.Contains("I'm going to make Slender's AI harder, just to spite you.", log);
		Assert.False(console.enabled);
		console.ToggleDebug();
		Assert.False(console.enabled);
		Assert.Contains("Hahaha...who's a llama now?", log);
	}
}
