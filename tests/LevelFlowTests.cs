/*
 * Drives whole-level flows and checks what gets saved and shown: the loader's first-visit notice,
 * the level clock and best-time saving, objective banners, each level's starting items and
 * objective, and the credits' timing. Each test starts a level with Play.Start or Play.Behind and
 * advances time with "wait" commands. It then asserts on PlayerPrefs, GameManager statics and the
 * text of named GUI rows.
 */
using UnityEngine;
using Xunit;

public class LevelFlowTests
{
	[Fact]
	public void TheFirstVisitThroughTheLoaderShowsTheProgressNoticeAndALaterOneDoesNot()
	{
		Play.Start(3);
		Play.Do("wait 0.1", "click Main Menu/Button - Stage", "wait 0.5");
		// Guards the premise: level 5 must not already be unlocked with the Forest button enabled,
		// or the notice checked below would not come from a first visit.
		Assert.False(Play.Get<stagemenu_forest>("Stage Menu/Button - Forest").enabled && PlayerPrefs.GetInt("5") == 1);
		Play.Get<LoadingScreen>("Loader").Load(5, LoadingScreen.loadScreens.FOREST);
		Play.Do("wait 2.5");
		Assert.Equal(5, Application.loadedLevel);
		Assert.Equal("Progress saved in the scene selection menu.", Play.Text("upper_center"));
		Assert.Equal(1, PlayerPrefs.GetInt("5"));
		// Cancels the GUIManager's pending KillPlayer invoke before the two-second wait, so the
		// volume and pauseable checks run without that call firing.
		Play.Get<GUIManager>("GUITextCam").CancelInvoke("KillPlayer");
		Play.Do("wait 2");
		Assert.Equal(1f, AudioListener.volume, 1);
		Assert.True(Play.Get<controls_player_manager>("Intro").pauseable);
		// Reloading with Application.LoadLevel bypasses the loader, and the notice must then stay
		// absent.
		Application.LoadLevel(5);
		Play.Do("wait 0.5");
		Assert.NotEqual("Progress saved in the scene selection menu.", Play.Text("upper_center"));
	}

	[Fact]
	public void TheClockCountsTheLevelsSecondsAndFinishingSavesTheBestTime()
	{
		Play.Behind(6);
		Play.Do("wait 2.9");
		Assert.Equal("00:00:03", Play.Get<TextMesh>("HUD/GUICam/Clock").text);
		Assert.Equal(3, GameManager.seconds[6]);
		// The run's 3 seconds beats the stored 100, so UpdateTimes must replace it with 3.
		PlayerPrefs.SetInt("FactoryTime", 100);
		GameManager.UpdateTimes();
		Assert.Equal(3, PlayerPrefs.GetInt("FactoryTime"));
		// A worse time of 200 seconds must leave the saved best of 3 in place, so a lower time
		// counts as better.
		GameManager.seconds[6] = 200;
		GameManager.UpdateTimes();
		Assert.Equal(3, PlayerPrefs.GetInt("FactoryTime"));
	}

	[Fact]
	public void ObjectivesShowTheirBannerAndCountedOnesWhatIsLeft()
	{
		Play.Behind(5);
		Play.Do("wait 0.5");
		Play.Get<PlayerScript>("FPS/Main Camera").progress = 2;
		ObjectiveManager.SetObjective(ObjectiveManager.objectives.ACTIVATEGENERATORS, true);
		Assert.Contains("6", Play.Text("upper_center"));
		Play.Do("key escape");
		Assert.StartsWith("CURRENT GOAL", Play.Text("upper_left"));
		Assert.Contains("6", Play.Text("upper_left"));
	}

	[Fact]
	public void EachLevelsStartGivesItsItemsAndObjective()
	{
		Play.Behind(4);
		Assert.False(inventory_player_manager.HasItem("Flashlight"));
		Play.Do("wait 0.2");
		Assert.False(Play.Get<controls_player_manager>("Intro").hasControl());
		Play.Behind(7);
		Assert.True(inventory_player_manager.HasItem("Flashlight"));
		Assert.Equal(ObjectiveManager.objectives.EXPLORE, ObjectiveManager.objective);
		Play.Behind(8);
		Assert.Equal(ObjectiveManager.objectives.FINDKATE, ObjectiveManager.objective);
		Assert.Equal(1, inventory_player_manager.HasHowMany("Flashlight"));
	}

	[Fact]
	public void TheCreditCardsShowInTurnWithinRangeAndTheCreditsMovieReturnsToTheMenu()
	{
		Play.Behind(8);
		Play.Do("wait 1");
		Assert.NotEqual("Northwind Games \n Proudly Present", Play.Text("upper_right"));
		Play.Do("move 0 1 190", "wait 6");
		Assert.Equal("Northwind Games \n Proudly Present", Play.Text("upper_right"));
		Play.Do("wait 6");
		Assert.StartsWith("In Association", Play.Text("lower_left"));
		Play.Start(9);
		Play.Do("wait 7");
		Assert.Equal(3, Application.loadedLevel);
	}
}
