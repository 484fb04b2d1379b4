/*
 * Checks behaviour shared by the gameplay levels: the authorization kill, pausing, the pause and
 * lose menus, retry, HUD message timing, and the flashlight and overlay keys with the GUI camera's
 * letterbox.
 */
using System;
using UnityEngine;
using Xunit;

public class InGameTests
{
	[Fact]
	public void WithoutAuthorizationTheBadAuthMessageShowsAndThePlayerIsKilled()
	{
		// Plain Start, not Behind, so the pending kill stays: the player has not lost at 4.6
		// seconds but has by 5.6.
		Play.Start(6);
		Play.Do("wait 0.1");
		Assert.StartsWith("This build has not been authorized", Play.Text("lower_center"));
		PlayerScript view = UnityEngine.Object.FindObjectOfType<PlayerScript>();
		Play.Do("wait 4.5");
		Assert.False(view.lost);
		Play.Do("wait 1");
		Assert.True(view.lost);
		Assert.True(Play.Get<Camera>("YouLose").enabled);
		Assert.False(PlayerPrefs.HasKey("UserAuthorization"));
	}

	[Fact]
	public void TheMenuKeyPausesAtFullSanityAndTheReturnButtonResumes()
	{
		Play.Behind(5);
		// Pausing sets timeScale to 0.0001, not 0.
		Play.Do("wait 0.5", "key escape", "wait 0.5");
		controls_player_manager controls = Play.Get<controls_player_manager>("Intro");
		Assert.True(controls.isPaused());
		Assert.Equal(0.0001f, Time.timeScale);
		Assert.True(Play.Get<Camera>("GUIPauseCam").enabled);
		Assert.False(Play.Get<vp_FPSPlayer>("FPS").enabled);
		Assert.StartsWith("CURRENT GOAL", Play.Text("upper_left"));
		Play.Do("click GUIPauseCam/Main Menu/Button - Return");
		Assert.False(controls.isPaused());
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Play.Get<vp_FPSPlayer>("FPS").enabled);
		// Two presses of escape 0.1 seconds apart end unpaused.
		Play.Do("wait 0.3", "key escape", "wait 0.1", "key escape", "wait 0.1");
		Assert.False(controls.isPaused());
	}

	[Fact]
	public void BelowFullSanityTheMenuKeyOnlyCountsAFailedPause()
	{
		Play.Behind(5);
		// Below full sanity escape does not pause; it only stores FailedPause as 1.
		Play.Get<PlayerScript>("FPS/Main Camera").Sanity = 60;
		Play.Do("wait 0.5", "key escape", "wait 0.2");
		Assert.False(Play.Get<controls_player_manager>("Intro").isPaused());
		Assert.Equal(1, PlayerPrefs.GetInt("FailedPause"));
	}

	[Fact]
	public void ThePauseMenuOpensOptionsAndScrapbookAndGoesToTheTitleMenu()
	{
		Play.Behind(5);
		menu_manager menus = Play.Get<menu_manager>("Intro");
		Play.Do("wait 0.5", "key escape", "click GUIPauseCam/Main Menu/Button - Options");
		Assert.Same(Play.Find("GUIPauseCam/Gameplay Menu"), menus.activeMenu);
		Play.Do("click GUIPauseCam/Gameplay Menu/Button - Back", "click GUIPauseCam/Main Menu/Button - Scrapbook");
		Assert.Same(Play.Find("GUIPauseCam/Scrapbook Menu"), menus.activeMenu);
		// Escape leaves the scrapbook; Main Menu then loads level 3 within 4 seconds.
		Play.Do("key escape", "click GUIPauseCam/Main Menu/Button - Main Menu", "wait 4");
		Assert.Equal(3, Application.loadedLevel);
	}

	[Fact]
	public void LosingShowsTheRetryMenuAndRetryReloadsTheLevelFromTheCheckpoint()
	{
		Play.Behind(6);
		Play.Get<LoseScript>("YouLose").PlayerLost(true);
		Play.Do("wait 5");
		Assert.True(Play.Find("YouLose/RetryMenu").activeSelf);
		Play.Do("click YouLose/RetryMenu/Button - Retry");
		Assert.True(GameManager.retry);
		Play.Do("wait 3");
		Assert.Equal(6, Application.loadedLevel);
		// The reload schedules a kill again, so it is cancelled; the retry then places FPS at
		// Teleport's x.
		Play.Get<GUIManager>("GUITextCam").CancelInvoke("KillPlayer");
		Play.Do("wait 3");
		Assert.False(GameManager.retry);
		Assert.Equal(Play.Find("Teleport").transform.position.x, Play.Find("FPS").transform.position.x, 1);
		Assert.False(Play.Get<PlayerScript>("FPS/Main Camera").lost);
	}

	[Fact]
	public void TheMenuKeyOnTheLoseScreenReturnsToTheTitleMenu()
	{
		Play.Behind(6);
		Play.Get<LoseScript>("YouLose").PlayerLost(false);
		Play.Do("wait 0.2", "key escape", "wait 4");
		Assert.Equal(3, Application.loadedLevel);
	}

	[Fact]
	public void HudMessagesFadeInHoldAndFadeOutAndCountedOnesShowWhatIsLeft()
	{
		Play.Behind(5);
		Play.Do("wait 0.5");
		GUIManager gui = Play.Get<GUIManager>("GUITextCam");
		Play.Get<PlayerScript>("FPS/Main Camera").progress = 3;
		// Traced: alpha is 0 at once, 1 at 1.1 seconds, still 1 at 2.6 and 0 again at 4.1.
		gui.InitializeGUI("page", 2f, GUIManager.displayanimations.FADEINOUT);
		Assert.Equal("3 of 8 Pages Collected", Play.Text("lower_center"));
		Assert.Equal(0f, Play.Alpha("lower_center"));
		Play.Do("wait 1.1");
		Assert.Equal(1f, Play.Alpha("lower_center"));
		Play.Do("wait 1.5");
		Assert.Equal(1f, Play.Alpha("lower_center"));
		Play.Do("wait 1.5");
		Assert.Equal(0f, Play.Alpha("lower_center"));
	}

	[Fact]
	public void TheFlashlightAndOverlayKeysToggleAndTheGuiCamerasAreLetterboxed()
	{
		Play.Behind(5);
		Play.Do("wait 1");
		inventory_player_flashlight torch = Play.Get<inventory_player_flashlight>("FPS/Main Camera/Player Flashlight");
		Assert.True(torch.isOn());
		// With the battery at 40 the bar scale is 0.4 and the light's intensity 0.
		torch.fBatteryLife = 40f;
		Play.Do("key f", "wait 0.5");
		Assert.False(torch.isOn());
		Assert.Equal(0.4f, Play.Find("BatteryLife").transform.localScale.x, 3);
		Assert.Equal(0f, torch.light.intensity);
		Play.Do("key tab");
		Assert.False(Play.Get<Camera>("GUICam").enabled);
		// Binding CAMHUD to h and reinitializing input lets tab then h leave the GUI camera
		// enabled.
		PlayerPrefs.SetString("CAMHUD", "h");
		input_manager.Initialize();
		Play.Do("key tab", "key h");
		Assert.True(Play.Get<Camera>("GUICam").enabled);
		// 1920 by 1200 is 16:10; a rect of height 0.9 gives 1080 rows, 16:9, with 0.05 bars above
		// and below.
		Screen.SetResolution(1920, 1200, false);
		Play.Get<CameraAspect>("GUICam").RefreshCameraAspect();
		Play.Do("wait 0.1");
		Rect r = Play.Get<Camera>("GUICam").rect;
		Assert.Equal(0.05f, r.y, 3);
		Assert.Equal(0.9f, r.height, 3);
	}
}
