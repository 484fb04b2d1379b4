/*
 * Plays the mountain level 8 one scenario at a time by moving the player to fixed coordinates. It
 * checks signal fires, the first progress marker, the collapse with its fires and maze, the
 * flashlight trigger, the building ending, Charlie's encounters, the tentacles and the retry
 * checkpoint. Mountains() starts level 8 with the Hardcore pref set to 1 or 0 and waits a second,
 * so every test begins from the same loaded scene. View() finds the PlayerScript whose progress,
 * Sanity, lost, caught and entangled fields most assertions read. The coordinates are the spots
 * each scenario steps to, so moving things in the scene means updating these numbers.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MountainTests
{
	/// <summary>
	/// Returns the first PlayerScript found, so these tests rely on the scene holding just one.
	/// </summary>
	static PlayerScript View() { return Object.FindObjectOfType<PlayerScript>(); }

	static void Mountains(bool hardcore = false)
	{
		Play.Behind(8, "Hardcore", hardcore ? 1 : 0);
		Play.Do("wait 1");
	}

	[Fact]
	public void ASignalFireLightsOnceCountsAndWakesTheStalker()
	{
		Mountains();
		// At 290 1 287 the player can reach Signal Fire 0; the flame clone is then expected at 290
		// 1 290, three units further along z.
		Play.Do("move 290 1 287", "look Signal Fire 0", "click Signal Fire 0");
		Assert.Equal("1 of 8 Signal Fires Lit", Play.Text("lower_center"));
		Assert.Equal(1, View().progress);
		Assert.True(Play.Get<SlenderMan>("SlenderMan").enabled);
		Assert.Equal(new Vector3(290, 1, 290), Play.Find("Flame(Clone)").transform.position);
		// Clicking the same fire again after 0.2 s must leave progress at 1: a fire counts only
		// once.
		Play.Do("wait 0.2", "click Signal Fire 0");
		Assert.Equal(1, View().progress);
	}

	[Fact]
	public void TheFirstProgressMarkerSetsTheEscapeTheFollowerAndPutsTheFlashlightOut()
	{
		Mountains();
		// The flashlight is switched on first so that the marker turning it off can be observed.
		Play.Do("key f", "wait 0.5");
		Assert.True(Play.Get<inventory_player_flashlight>("FPS/Main Camera/Player Flashlight").isOn());
		Play.Do("move 300 1 310", "wait 0.2");
		Assert.Equal(1, View().progress);
		Assert.Equal(ObjectiveManager.objectives.ESCAPE, ObjectiveManager.objective);
		Assert.True(Play.Get<follow>("Follower").enabled);
		Assert.False(Play.Get<inventory_player_flashlight>("FPS/Main Camera/Player Flashlight").isOn());
		Assert.False(Play.Find("Marker 1").activeSelf);
	}

	[Fact]
	public void TheCollapseBringsFireAndTheBarricadeAndTheTreesFallAndBurn()
	{
		Mountains();
		Assert.False(Play.Find("Barricade").activeSelf);
		Play.Do("move 300 1 340", "wait 0.5");
		Assert.True(Play.Find("Barricade").activeSelf);
		Assert.True(Play.Find("towerfirelight").activeSelf);
		// Exactly three fire volumes spawn from the collapse; the retry test expects the same
		// count after reloading.
		Assert.Equal(3, Engine.Scene.Count(g => g.name == "Fire Volume(Clone)"));
		Assert.Single(Play.Get<EffectTrackerBehaviour>("Fire Emitter Large").points);
		Assert.True(Play.Get<AmbientScript>("FPS/AmbientSounds").fire);
		// Recorded before the trees fall, so the medium emitter can be shown to gain exactly one
		// tracked point from the burning tree.
		int before = Play.Get<EffectTrackerBehaviour>("Fire Emitter Medium").points.Count;
		Play.Do("move 320 1 350", "wait 5");
		Assert.True(Play.Get<TreeHitGround>("Falling Trees/Tree 1").collided);
		Assert.Equal(before + 1, Play.Get<EffectTrackerBehaviour>("Fire Emitter Medium").points.Count);
		Assert.NotNull(Play.Get<FireVolume>("Falling Trees"));
	}

	[Fact]
	public void FireHurtsTheWallAdvancesTheMazeKeepsOnePathAndTheSmokeKills()
	{
		Mountains();
		Play.Do("move 300 1 340", "wait 0.5");
		GameObject fire = Engine.Scene.First(g => g.name == "Fire Volume(Clone)");
		float sanity = View().Sanity;
		// Steps onto the first spawned fire volume's x and z, so the fire overlay draws and sanity
		// falls by more than 10 within half a second.
		Play.Do("move " + fire.transform.position.x + " 1 " + fire.transform.position.z, "wait 0.1");
		Assert.Contains("texture Textures/Effects/fire", GUI.drawn);
		Play.Do("wait 0.4");
		Assert.True(View().Sanity < sanity - 10);
		Assert.True(Play.Get<EffectTrackerBehaviour>("Fire Wall").points.Count > 10);
		// The fire wall's left point must already be beyond z 360, which shows that the wall has
		// moved forward.
		Assert.True(Play.Find("Firewall LeftPoint").transform.position.z > 280 + 80);
		Assert.Single(Play.Find("Maze").GetComponentsInChildren<MazeChoke>());
		// Every child of the single remaining choke must be inactive.
		Assert.All(Play.Find("Maze").GetComponentsInChildren<MazeChoke>()[0].transform.Cast<Transform>(), f => Assert.False(f.gameObject.activeSelf));
		Play.Do("move 340 1 370", "wait 0.2");
		Assert.Equal("Not even a bug in this game will save you from me", Play.Text("lower_center"));
		Play.Do("wait 3.2");
		Assert.True(View().lost);
	}

	[Fact]
	public void TheFlashlightDiesInItsTrigger()
	{
		Mountains();
		inventory_player_flashlight torch = Play.Get<inventory_player_flashlight>("FPS/Main Camera/Player Flashlight");
		Play.Do("move 260 1 370");
		// The flicker draws a new intensity every 0.1 to 1 s.
		int changes = 0;
		// Counts steps whose intensity differs from the step before. Accepting 2 to 20 changes
		// over 95 steps allows for random flicker intervals without fixing an exact count.
		for (int i = 0; i < 95; i++) { float was = torch.light.intensity; Engine.Step(); if (torch.light.intensity != was) changes++; }
		Assert.InRange(changes, 2, 20);
		Play.Do("wait 0.6");
		Assert.Equal(0f, torch.fBatteryLife);
		Assert.False(torch.isOn());
	}

	[Fact]
	public void EnteringTheBuildingChangesEverythingAndTheEndTriggerBarricadesIt()
	{
		Mountains();
		Play.Do("move 300 1 422", "wait 1");
		Assert.Equal(ObjectiveManager.objectives.FINDKATESHORT, ObjectiveManager.objective);
		Assert.False(Play.Find("Dust").activeSelf);
		Assert.False(Play.Get<Light>("Sun").enabled);
		Assert.True(Play.Get<inventory_player_flashlight>("FPS/Main Camera/Player Flashlight").isOn());
		// Within a second of entering, the door hinge must have swung to 102 degrees, checked to
		// whole degrees.
		Assert.Equal(102f, Play.Find("Building/Hinge").transform.localEulerAngles.y, 0);
		Play.Do("wait 7");
		Assert.False(Play.Find("HUD/GUICam/GUI_BatLife").activeSelf);
		Play.Do("move 300 1 426", "wait 0.2");
		Assert.True(Play.Get<interaction_player_door>("Building Door").bIsBarricaded);
		Assert.False(Play.Get<controls_player_manager>("Intro").pauseable);
	}

	[Fact]
	public void TheCameraEndingRecordsTheCompletedGameAndEndsInTheCredits()
	{
		Mountains();
		Play.Do("move 300 1 434", "look Building/Old Camera", "click Building/Old Camera");
		Assert.Equal(1, PlayerPrefs.GetInt("CompletedGame"));
		// Endgame must be flagged 56 s after the camera click, and level 9 must be loaded 12 s
		// after that.
		Play.Do("wait 56");
		Assert.True(Play.Get<Charlie>("Charlie").endgame);
		Play.Do("wait 12");
		Assert.Equal(9, Application.loadedLevel);
	}

	[Fact]
	public void TrackingTheStoppedCharlieBringsItToThePlayer()
	{
		Mountains();
		CharliePathing path = Play.Get<CharliePathing>("Charlie");
		// With the pathing component disabled, only the TrackPlayer call can bring Charlie within
		// 2 units of the player in 1.5 s.
		path.enabled = false;
		Play.Do("move 300 1 420");
		path.TrackPlayer();
		Play.Do("wait 1.5");
		Assert.InRange(Vector3.Distance(Play.Find("Charlie").transform.position, Play.Find("FPS").transform.position), 0f, 2f);
	}

	[Fact]
	public void InHardcoreTheEndingDropsTheCameraBeforeTheCredits()
	{
		Mountains(true);
		Charlie charlie = Play.Get<Charlie>("Charlie");
		charlie.endgame = true;
		// Three rounds of going to Charlie and backing off to 300 1 280 count as three separate
		// encounters; with endgame set in hardcore, they must end in the dropped camera.
		for (int i = 0; i < 3; i++) Play.Do("goto Charlie", "wait 0.2", "move 300 1 280", "wait 0.2");
		Play.Do("wait 5");
		Assert.NotNull(Play.Find("Main Camera").GetComponent<EndHitGround>());
		Play.Do("wait 8");
		Assert.Equal(9, Application.loadedLevel);
	}

	[Fact]
	public void CharlieFlashesOnEncounterAndTheThirdIsDeath()
	{
		Mountains();
		Play.Do("goto Charlie", "wait 0.05");
		Assert.Contains(GUI.drawn, d => d.StartsWith("texture Textures/Charlie/scary"));
		// Each later encounter follows a retreat to 300 1 280. After two encounters the player
		// must still be alive, and the third one loses.
		Play.Do("wait 0.5", "move 300 1 280", "wait 0.2", "goto Charlie", "wait 0.5", "move 300 1 280", "wait 0.2");
		Assert.False(View().lost);
		Play.Do("goto Charlie", "wait 1.5");
		Assert.True(View().lost);
	}

	[Fact]
	public void FourTentaclesTouchingThePlayerCatchThem()
	{
		Mountains();
		// Two fires are lit first, so SlenderMan is active before the player approaches to 8 units
		// and looks at it.
		Play.Do("move 290 1 287", "look Signal Fire 0", "click Signal Fire 0", "move 310 1 287", "look Signal Fire 1", "click Signal Fire 1", "wait 1");
		Vector3 at = Play.Find("SlenderMan").transform.position;
		Play.Do("move " + at.x + " 1 " + (at.z + 8), "look SlenderMan", "wait 0.1");
		Assert.Equal(5f, Play.Get<comehither>("SlenderMan/TentacleController/Tentacle 0").speed);
		Play.Do("wait 3");
		Assert.Equal(4, View().entangled);
		Assert.True(View().caught);
		Play.Do("wait 4");
		Assert.True(View().lost);
	}

	[Fact]
	public void ARetryStartsFromTheCheckpointWithTheFiresLit()
	{
		Mountains();
		// The retry flag is set before reloading level 8 and must be cleared again once the
		// checkpoint is applied.
		GameManager.retry = true;
		Application.LoadLevel(8);
		Play.Do("wait 0.1");
		Play.Get<GUIManager>("GUITextCam").CancelInvoke("KillPlayer");
		Play.Do("wait 0.5");
		Assert.Equal(ObjectiveManager.objectives.ESCAPE, ObjectiveManager.objective);
		Assert.Equal(3, Engine.Scene.Count(g => g.name == "Fire Volume(Clone)"));
		Assert.True(Play.Get<AmbientScript>("FPS/AmbientSounds").fire);
		// On retry the player must start at z 330, with the ESCAPE objective, the three fires and
		// the fire ambience restored as after the collapse.
		Assert.Equal(330f, Play.Find("FPS").transform.position.z, 0);
		Assert.False(GameManager.retry);
	}
}
