/*
 * Drives the title level's menus: button hover textures and alpha, new game and stage loads
 * through the loading screen, the options tabs, stats and scrapbook, credits, and exiting. Most
 * tests run in-process through Play. The exit test instead launches the game as a separate dotnet
 * process with its own prefs folder and its commands on standard input, because a working exit
 * ends the whole process. Look() returns a renderer's material so texture names and colours can be
 * read.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using UnityEngine;
using Xunit;

public class TitleMenuTests
{
	static Material Look(string path) { return Play.Find(path).renderer.material; }

	[Fact]
	public void HoveringAButtonLightsItAndLeavingDimsIt()
	{
		Play.Start(3);
		Play.Do("wait 0.1", "hover Main Menu/Button - Start");
		Assert.Equal("titlemenuover", Look("Main Menu/Button - Start").mainTexture.name);
		Assert.Equal(1f, Look("Main Menu/Button - Start").color.a);
		Play.Do("hover Main Menu/Button - Exit");
		// Leaving the button must restore its idle texture, named by its resource path, and an
		// alpha of 0.3.
		Assert.Equal("Textures/Menu/titlemenu", Look("Main Menu/Button - Start").mainTexture.name);
		Assert.Equal(0.3f, Look("Main Menu/Button - Start").color.a, 3);
	}

	[Fact]
	public void NewGameLoadsTheHouseThroughTheLoadingScreenOnce()
	{
		Play.Start(3);
		List<string> log = Play.Log();
		Play.Do("wait 0.1", "click Main Menu/Button - Start");
		LoadingScreen loader = Play.Get<LoadingScreen>("Loader");
		// Starting a new game must unlock stage 1 at once and set the loading flag.
		Assert.Equal(1, PlayerPrefs.GetInt("1"));
		Assert.True(GameManager.loading);
		// A second Start click half a second in must not begin another load. The fade sits between
		// 0.4 and 0.9, and the log shows level 4 loaded once.
		Play.Do("wait 0.5", "click Main Menu/Button - Start");
		Assert.InRange(loader.alphaFadeValue, 0.4f, 0.9f);
		Play.Do("wait 4");
		Assert.Equal(4, Application.loadedLevel);
		Assert.Single(log.FindAll(l => l == "Loaded level 4"));
		Assert.Equal(1, PlayerPrefs.GetInt("4"));
	}

	[Fact]
	public void AnUnlockedStageLoadsWithItsScreenAndALockedOneRefuses()
	{
		Play.Start(3);
		// Unlocking stage 5 and reloading level 3 lets the stage menu build with Forest open and
		// Intro locked.
		PlayerPrefs.SetInt("5", 1);
		Application.LoadLevel(3);
		Play.Do("wait 0.1", "click Main Menu/Button - Stage", "wait 0.6", "hover Stage Menu/Button - Intro");
		Assert.Equal("stagemenulocked", Look("Stage Menu/Button - Intro").mainTexture.name);
		Assert.Equal(1f, Look("Stage Menu/Button - Intro").color.a);
		Play.Do("click Stage Menu/Button - Intro", "wait 0.2");
		// Clicking the locked Intro button must not start a load.
		Assert.False(GameManager.loading);
		Play.Do("click Stage Menu/Button - Forest");
		LoadingScreen loader = Play.Get<LoadingScreen>("Loader");
		// The loader must pick the forest texture for this stage.
		Assert.Same(loader.forestTexture, loader.loadingTexture);
		Play.Do("wait 4");
		Assert.Equal(5, Application.loadedLevel);
	}

	[Fact]
	public void OptionsAndTabsOpenTheirMenusAndBackAppliesTheMenuLeft()
	{
		Play.Start(3);
		Play.Do("wait 0.1", "click Main Menu/Button - Options");
		menu_manager menus = Play.Get<menu_manager>("Intro");
		Assert.Same(Play.Find("Gameplay Menu"), menus.activeMenu);
		Play.Do("key escape");
		Assert.Same(Play.Find("Main Menu"), menus.activeMenu);
		Play.Do("click Main Menu/Button - Options");
		Assert.True(Play.Find("Twirl1").activeSelf);
		foreach (string[] tab in new[] { new[] { "Tab - Audio", "Audio Menu" }, new[] { "Tab - Bindings", "KeyBindings Menu" }, new[] { "Tab - Graphics", "Graphics Menu" } })
		{
			Play.Do("click " + menus.activeMenu.name + "/" + tab[0], "wait 0.6");
			Assert.Same(Play.Find(tab[1]), menus.activeMenu);
		}
		Play.Do("click Graphics Menu/Button - Back");
		Assert.Same(Play.Find("Main Menu"), menus.activeMenu);
		Assert.False(Play.Find("Graphics Menu").activeSelf);
		Assert.False(Play.Find("Twirl1").activeSelf);
	}

	[Fact]
	public void StatsShowTheSavedTimesAndTheScrapbookBrowsesTheFoundItems()
	{
		Play.Start(3);
		Play.Do("wait 0.1", "click Main Menu/Button - Extras", "wait 0.6", "click Stats Menu/Tab - Scrapbook", "wait 0.6");
		Assert.True(Play.Find("Scrapbook Menu/Empty").renderer.enabled);
		Assert.False(Play.Find("Scrapbook Menu/Info").renderer.enabled);
		// 3725 s = 3600 + 2 × 60 + 5, shown as 1H 2M 5S; a stage with no saved time reads NOT
		// COMPLETED.
		PlayerPrefs.SetInt("IntroTime", 3725);
		PlayerPrefs.SetInt("Note", 1);
		PlayerPrefs.SetInt("Photo", 1);
		Application.LoadLevel(3);
		Play.Do("wait 0.1", "click Main Menu/Button - Extras", "wait 0.6");
		Assert.Equal("1H 2M 5S", Play.Find("Stats Menu/Stat - Prologue/Value").GetComponent<TextMesh>().text);
		Assert.Equal("NOT COMPLETED", Play.Find("Stats Menu/Stat - Forest").GetComponent<TextMesh>().text);
		Play.Do("click Stats Menu/Tab - Scrapbook", "wait 0.6");
		TextMesh info = Play.Get<TextMesh>("Scrapbook Menu/Info");
		// Note and Photo set to 1 give two found items. The right arrow focuses the photo clone,
		// and View on the note makes it readable.
		Assert.Equal("FOUND ITEM 1 OF 2", info.text);
		Play.Do("click Scrapbook Menu/Button - ArrowRight", "wait 0.5");
		Assert.Equal("FOUND ITEM 2 OF 2", info.text);
		Assert.Equal("Photo(Clone)", Play.Get<scrapbook_manager>("Scrapbook Menu").focused.name);
		Play.Do("click Scrapbook Menu/Button - ArrowLeft", "wait 0.5", "click Scrapbook Menu/Button - View", "wait 0.5");
		Assert.True(Play.Get<interaction_player_readable>("Scrapbook Menu/Note(Clone)").enabled);
		Assert.Contains("texture Textures/Collectables/Note", GUI.drawn);
	}

	[Fact]
	public void CreditsLoadLevelNineAndTheDecorationsAnimate()
	{
		Play.Start(3);
		Play.Do("wait 3");
		// After 3 s the tentacle's z scale must lie between -0.07 and 0.95.
		Assert.InRange(Play.Find("Tentacle1").transform.localScale.z, -0.07f, 0.95f);
		Assert.False(Play.Find("Twirl1").activeSelf);
		Play.Do("click Main Menu/Button - Credits", "wait 0.1");
		Assert.Equal(9, Application.loadedLevel);
	}

	static Process Start(string prefs, int level, params string[] commands)
	{
		// Runs example.dll from the test output folder with the level number as its argument.
		// UseShellExecute must be false both to redirect stdin and stdout and to set Environment.
		ProcessStartInfo start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "example.dll") + " " + level)
			{ RedirectStandardInput = true, RedirectStandardOutput = true, UseShellExecute = false };
		// Each run gets its own prefs folder through GAME_PREFS_DIR, so the two runs share no
		// saved settings.
		start.Environment["GAME_PREFS_DIR"] = prefs;
		Process p = Process.Start(start);
		// All commands are written up front and flushed, for the game to read from stdin in order.
		foreach (string c in commands) p.StandardInput.WriteLine(c);
		p.StandardInput.Flush();
		return p;
	}

	[Fact]
	public void ExitEndsTheProgramFromTheTitleMenuAndFromThePauseMenu()
	{
		// A new GUID names the folders, so repeated or parallel runs do not collide.
		string title = Path.Combine(Path.GetTempPath(), "game-exit-" + Guid.NewGuid().ToString("N")), pause = title + "-pause";
		foreach (Process p in new[] { Start(title, 3, "wait 0.1", "click Main Menu/Button - Exit"), Start(pause, 5, "wait 0.5", "key escape", "click GUIPauseCam/Main Menu/Button - Exit") })
		{
			// Reading stdout to the end before WaitForExit keeps a full output pipe from stalling
			// the child; the wait then allows up to 20 s.
			string output = p.StandardOutput.ReadToEnd();
			Assert.True(p.WaitForExit(20000));
			Assert.Contains("Loaded level", output);
			// Exit must end the process with a nonzero code, both from the title menu and from the
			// pause menu.
			Assert.NotEqual(0, p.ExitCode);
		}
		// The settings seeded at the start are saved before the process ends.
		foreach (string prefs in new[] { title, pause }) Assert.Contains("ShadowQuality", File.ReadAllText(Path.Combine(prefs, "player.prefs")));
	}
}
