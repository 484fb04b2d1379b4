/*
 * Plays the level 7 flashback through scripted input and checks what each part of it leaves
 * behind. Each test starts the level past the licence check and plays the TV cutscene with
 * Flashback. It then drives moves, looks, mouse drags, clicks and waits through Play.Do, and
 * checks scene objects, player progress and the static objective and GameManager flags. Play.Start
 * resets those statics, and the assembly attribute in the helpers turns off parallel runs, so each
 * test sees fresh shared state.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class FlashbackTests
{
	/// <summary>
	/// Takes the first PlayerScript the engine finds by type, not by path as the forest tests do.
	/// </summary>
	static PlayerScript View() { return Object.FindObjectOfType<PlayerScript>(); }

	/// <summary>Clicks the TV and waits through the cutscene.</summary>
	static void Flashback(float after = 12)
	{
		// Loads level 7 and cancels the pending KillPlayer, so the licence check cannot end the
		// test.
		Play.Behind(7);
		// The final wait defaults to 12 seconds, which is past the cutscene; a test that passes
		// 5.5 stops while it still runs.
		Play.Do("wait 1", "move 300 1 237", "look TV", "click TV", "wait " + after);
		// The TV's button release came while the controls were off, so the first click after the
		// cutscene only releases it.
		if (after > 10) Play.Do("hold mouse 0 0.1");
	}

	[Fact]
	public void TheTvStartsTheFlashbackAndTheCutsceneHandsControlBack()
	{
		// 5.5 seconds after the click the cutscene still holds the controls; the 11 second wait
		// below carries past its end.
		Flashback(5.5f);
		AmbientScript ambience = Play.Get<AmbientScript>("FPS/AmbientSounds");
		Assert.True(ambience.storm);
		Assert.True(Play.Find("House").activeSelf);
		Assert.False(Play.Find("Terrain").activeSelf);
		Assert.True(GameManager.checkpoint);
		Assert.False(Play.Get<controls_player_manager>("Intro").hasControl());
		Play.Do("wait 11");
		Assert.True(Play.Get<controls_player_manager>("Intro").hasControl());
		// The main camera must be a child of FPS again once control is back.
		Assert.Same(Play.Find("FPS").transform, Play.Find("FPS/Main Camera").transform.parent);
		Assert.Equal(ObjectiveManager.objectives.SECUREHOUSE, ObjectiveManager.objective);
		Assert.False(Play.Find("Kate_Sequence").activeSelf);
	}

	/// <summary>
	/// Stands 3 units along x and 1.4 below the window, looks at it and holds the button for one
	/// second while the mouse moves down, dragging the sash shut. Resetting the mouse to 0 0 keeps
	/// later commands from inheriting the motion.
	/// </summary>
	static void Close(string window)
	{
		Transform w = Play.Find("House/" + window).transform;
		Play.Find("FPS").transform.position = w.position + new Vector3(3, -1.4f, 0);
		Play.Do("look House/" + window, "mouse 0 -0.5", "hold mouse 0 1", "mouse 0 0");
	}

	[Fact]
	public void ClosingTheObjectiveWindowsAndDoorsSecuresTheHouse()
	{
		Flashback();
		Close("Window 0");
		// A shut sash sits at local y 1, to two decimals.
		Assert.Equal(1f, Play.Find("House/Window 0").transform.localPosition.y, 2);
		Assert.Equal(1, View().progress);
		Assert.Equal("1 of 8 Doors/Windows Locked", Play.Text("lower_center"));
		// Skips ahead, so closing Window 1 gives 7 and the front door becomes the eighth.
		View().progress = 6;
		Close("Window 1");
		Assert.Equal(7, View().progress);
		interaction_player_door door = Play.Get<interaction_player_door>("House/Front Door");
		// The door is dragged at 0.6 for 4 seconds, looked at again, then dragged back at -0.6 for
		// 4 seconds; only after both drags is the count expected at 8.
		Play.Do("move 303 1 290", "look House/Front Door", "mouse 0.6 0", "hold mouse 0 4", "look House/Front Door", "mouse -0.6 0", "hold mouse 0 4", "mouse 0 0");
		Assert.Equal(8, View().progress);
		Assert.Equal("8 of 8 Doors/Windows Locked", Play.Text("lower_center"));
		Play.Do("wait 5");
		Assert.Equal(ObjectiveManager.objectives.HIDEINROOM, ObjectiveManager.objective);
	}

	[Fact]
	public void AWindowSashMovesWithinItsLimitsButNotFromOutside()
	{
		Flashback();
		Transform w = Play.Find("House/Window 2").transform;
		float open = w.localPosition.y;
		Play.Find("FPS").transform.position = w.position + new Vector3(3, -1.4f, 0);
		// Dragging up at 0.3 stops at the upper limit: the shut height 1 plus a travel of 1.93, so
		// 2.93.
		Play.Do("look House/Window 2", "mouse 0 0.3", "hold mouse 0 1", "mouse 0 0");
		Assert.Equal(1f + 1.93f, w.localPosition.y, 2);
		Assert.True(w.localPosition.y >= open);
		// Window 3 is made highlightable and House/Floor hidden; the player then stands on the far
		// side, -3 on x instead of +3.
		Play.Get<interaction_player_window>("House/Window 3").bHighlightable = true;
		Play.Find("House/Floor").SetActive(false);
		Transform w3 = Play.Find("House/Window 3").transform;
		float y3 = w3.localPosition.y;
		Play.Find("FPS").transform.position = w3.position + new Vector3(-3, -1.4f, 0);
		Play.Do("wait 1", "look House/Window 3", "mouse 0 -0.3", "hold mouse 0 1", "mouse 0 0");
		// Exact equality: a drag from that side must not move the sash at all.
		Assert.Equal(y3, w3.localPosition.y);
	}

	[Fact]
	public void ThePianoRadioAndPhoneRespondToClicks()
	{
		Flashback();
		FlashbackAudio sound = Play.Get<FlashbackAudio>("Intro");
		Play.Do("move 291 1 286", "look House/Piano", "click House/Piano");
		Assert.True(sound.piano.isPlaying());
		Play.Do("move 291 1 274", "look House/Radio", "click House/Radio");
		Assert.True(Play.Get<interaction_player_radio>("House/Radio").on);
		Assert.True(sound.jarringjukebox.isPlaying());
		// A second click 0.3 seconds later switches the radio off and stops the jukebox sound.
		Play.Do("wait 0.3", "click House/Radio");
		Assert.False(sound.jarringjukebox.isPlaying());
		// The message is checked after the second of two clicks 0.2 seconds apart.
		Play.Do("move 303 1 286", "look House/Phone", "click House/Phone", "wait 0.2", "click House/Phone");
		Assert.Equal("The phone line appears to be dead", Play.Text("lower_center"));
	}

	[Fact]
	public void TheRainAtAnOpenWindowIsMuffledBehindAWall()
	{
		Flashback();
		Transform window = Play.Find("House/Window 0").transform;
		AudioSource rain = window.GetComponent<AudioSource>();
		// Volume with nothing between the player and the window.
		float loud = rain.volume;
		Play.Do("move 293 1 276", "wait 1");
		// A 24000 Hz cutoff leaves the rain unfiltered.
		Assert.Equal(24000f, window.GetComponent<AudioLowPassFilter>().cutoffFrequency);
		// The wall is a box collider 0.2 thick and 4 by 4, at x 291.5 beside the player at 293;
		// after 2 seconds both the cutoff and the volume must have dropped.
		GameObject wall = new GameObject("Wall");
		wall.transform.position = new Vector3(291.5f, 1.5f, 275);
		wall.AddComponent<BoxCollider>().size = new Vector3(0.2f, 4, 4);
		Play.Do("wait 2");
		Assert.True(window.GetComponent<AudioLowPassFilter>().cutoffFrequency < 24000f);
		Assert.True(rain.volume < loud);
	}

	[Fact]
	public void LeavingTheHouseInTheStormDrainsSanityWithOneWarning()
	{
		Flashback();
		// z 310 is outside the house; one second there sets the warning flag and takes sanity
		// below 60.
		Play.Do("wait 5", "move 300 1 310", "wait 1");
		Assert.True(ObjectiveManager.playedOutsideWarn);
		Assert.True(View().Sanity < 60);
		// Back inside at z 280; sanity read after 0.1 seconds must not fall over the next second.
		Play.Do("move 300 1 280", "wait 0.1");
		float inside = View().Sanity;
		Play.Do("wait 1");
		Assert.True(View().Sanity >= inside);
	}

	[Fact]
	public void WithoutAPathingNetworkANodeLookupGivesTheDestination()
	{
		Play.Behind(7);
		// With the network inactive, GetNodeNear hands back its argument unchanged.
		Play.Find("Pathing Network").SetActive(false);
		MoveInstantly mover = new GameObject("Marker").AddComponent<MoveInstantly>();
		Assert.Equal(new Vector3(1, 2, 3), mover.GetNodeNear(new Vector3(1, 2, 3)));
	}

	[Fact]
	public void TheStalkerRelocatesInLightningAndSeenInsideEndsTheSecuring()
	{
		Flashback();
		SlenderFlashback slender = Play.Get<SlenderFlashback>("SlenderMan");
		Transform outside = Play.Find("Pathing Network Outside").transform;
		// Forces a flash of lightning while looking away at Chimes. Cast<Transform> walks the
		// direct children of the outside network, and one of them must lie within 1.5 units of the
		// stalker.
		Play.Get<AmbientScript>("FPS/AmbientSounds").Lightning();
		Play.Do("look Chimes", "wait 0.5");
		Assert.Contains(outside.Cast<Transform>(), n => Vector3.Distance(n.position, slender.transform.position) < 1.5f);
		// Progress and ComeInsideProgress are both 6, and the visible stalker is placed inside at
		// z 285. Five seconds of looking at it from z 275 must lift progress to necessaryprogress
		// and move the objective on.
		View().progress = 6;
		slender.ComeInsideProgress = 6;
		slender.transform.position = new Vector3(300, 1, 285);
		slender.ToggleRenderer(true);
		Play.Do("move 300 1 275", "look SlenderMan", "wait 5");
		Assert.Equal(View().necessaryprogress, View().progress);
		Assert.Equal(ObjectiveManager.objectives.HIDEINROOM, ObjectiveManager.objective);
	}

	[Fact]
	public void TheSecuredHouseSendsThePlayerThroughTheWindowToTheMountainsAndARetryReplaysTheFlashback()
	{
		Flashback();
		View().progress = View().necessaryprogress;
		// Collects engine output from here, so the counts below see only this run.
		List<string> log = Play.Log();
		Play.Do("move 305 1 273", "wait 0.95");
		// Seen before the timed run: the run starts at once, in place of the pending one.
		Assert.True(FlashbackTransitionScript.running);
		Assert.False(Play.Get<FlashbackTransitionScript>("House/Bedroom").IsInvoking("Run"));
		// Single checks that the window sound and the load of level 8 each happen once.
		Play.Do("wait 7");
		Assert.Equal(8, Application.loadedLevel);
		Assert.Single(log, "sound: Window1 (Main Camera)");
		Assert.Single(log, "Loaded level 8");
		// Reuses the same prefs folder so saved settings carry over. The flags are set after Start
		// because Start clears them.
		Play.Start(7, Play.prefs);
		GameManager.retry = true;
		GameManager.checkpoint = true;
		Application.LoadLevel(7);
		Play.Do("wait 0.1");
		// The fresh load schedules a kill again, so it is cancelled as Play.Behind does.
		Play.Get<GUIManager>("GUITextCam").CancelInvoke("KillPlayer");
		Play.Do("wait 1");
		Assert.True(Play.Get<AmbientScript>("FPS/AmbientSounds").storm);
		// The retry flag is used up by the reload.
		Assert.False(GameManager.retry);
	}
}
