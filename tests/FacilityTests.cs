/*
 * Tests for level 6: waking at a spawn, the generators with their doors and lights, hardcore gas
 * canisters, the elevator, the chaser's AI states, the flashlight stun, the stinger and ambience
 * triggers, and the move to level 7. The helpers load the level and place the player. UseSwitch
 * stands the player three units on the -z side of an object, then looks at it and clicks it by
 * name. Awake sets up the chaser at a given distance in front of the player.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class FacilityTests
{
	/// <summary>
	/// The player script on the camera, which holds progress, sanity, stamina and the hurt count
	/// read by the asserts.
	/// </summary>
	static PlayerScript View() { return Play.Get<PlayerScript>("FPS/Main Camera"); }

	/// <summary>
	/// Nine seconds outlasts the 0.5 plus 8.5 seconds after which the first test sees control
	/// return, so later tests start with the player able to act.
	/// </summary>
	static void Facility() { Play.Behind(6); Play.Do("wait 9"); }

	static void UseSwitch(GameObject g)
	{
		Vector3 at = g.transform.position;
		Play.Find("FPS").transform.position = at + new Vector3(0, 0, -3);
		Play.Do("look " + g.name, "click " + g.name);
	}

	[Fact]
	public void ThePlayerWakesAtASpawnWithTheCameraOnTheGroundAndPicksItUp()
	{
		Play.Behind(6);
		Play.Do("wait 0.5");
		// The camera is looked up under FPS or at the scene root, because at the start it has no
		// parent.
		Transform cam = Play.Find("FPS/Main Camera") != null ? Play.Find("FPS/Main Camera").transform : Play.Find("Main Camera").transform;
		Assert.Null(cam.parent);
		Assert.Equal(270f, cam.eulerAngles.z, 0);
		// The level start places FPS at x 190 or x 210.
		Assert.Contains(Play.Find("FPS").transform.position.x, new[] { 190f, 210f });
		Assert.False(Play.Get<controls_player_manager>("Intro").hasControl());
		Play.Do("wait 8.5");
		Assert.Same(Play.Find("FPS").transform, cam.parent);
		Assert.True(Play.Get<controls_player_manager>("Intro").hasControl());
		Assert.True(Play.Get<controls_player_manager>("Intro").pauseable);
	}

	[Fact]
	public void TheFirstGeneratorSpawnsTheOthersOpensTheDoorsAndEachTurnsOnItsShareOfLights()
	{
		// A light at the root of the scene is darkened with the rest.
		Play.Start(6);
		// The lamp is made after the level starts, at the scene root. It is stepped once and the
		// pending KillPlayer invoke is cancelled, then it must still read 0 after the wait.
		Light lamp = new GameObject("Lamp").AddComponent<Light>();
		Engine.Step();
		Play.Get<GUIManager>("GUITextCam").CancelInvoke("KillPlayer");
		Play.Do("wait 9");
		Assert.Equal(0f, lamp.intensity);
		// A spot within 50 units of one that gets a generator stays empty.
		foreach (GameObject spot in GameObject.FindGameObjectsWithTag("Spawn"))
		{
			GameObject near = new GameObject("Near Spot");
			near.tag = "Spawn";
			near.transform.position = spot.transform.position + new Vector3(0, 0, 10);
		}
		UseSwitch(Play.Find("Generator"));
		Assert.Equal(1, View().progress);
		Assert.Equal(ObjectiveManager.objectives.ACTIVATEGENERATORS, ObjectiveManager.objective);
		Assert.Equal("1 of 4 Generators Activated", Play.Text("lower_center"));
		Play.Do("wait 4");
		// Three clones plus the original make the four generators counted in the objective text.
		GameObject[] copies = Engine.Scene.Where(g => g.name == "Generator(Clone)").ToArray();
		Assert.Equal(3, copies.Length);
		Assert.All(copies, a => Assert.All(copies, b => Assert.True(a == b || Vector3.Distance(a.transform.position, b.transform.position) >= 50)));
		Assert.Equal(-6.5f, Play.Find("Facility/Sliding Door 1").transform.localPosition.x, 1);
		Assert.Equal(3.5f, Play.Find("Facility/Sliding Door 2").transform.localPosition.x, 1);
		Light[] halls = Play.Find("Lights").GetComponentsInChildren<Light>();
		Assert.Equal(Color.green, Play.Find("Elevator/ElevatorLights/Elevator Light 0").light.color);
		Assert.Equal(Color.red, Play.Find("Elevator/ElevatorLights/Elevator Light 1").light.color);
		// Using the first generator again adds no progress.
		UseSwitch(Play.Find("Generator"));
		Assert.Equal(1, View().progress);
		int n = 0;
		// The clones share one name, so each is renamed before use to let look and click address
		// that copy. The chaser is switched off after each use.
		foreach (GameObject g in Engine.Scene.Where(g => g.name == "Generator(Clone)").ToList()) { g.name = "Generator " + ++n; UseSwitch(g); Play.Get<Chaser>("Chaser").isEnabled(false); }
		Assert.Equal(4, View().progress);
		// After 26 seconds the chaser must be disabled. Exactly four hall lights must be lit, none
		// with shadows, and the objective must be the elevator escape.
		Play.Do("wait 26");
		Assert.False(Play.Get<Chaser>("Chaser").enabled);
		Assert.Equal(4, halls.Count(l => l.intensity > 0));
		Assert.All(halls, l => Assert.Equal(LightShadows.None, l.shadows));
		Assert.Equal(ObjectiveManager.objectives.ELEVATORESCAPE, ObjectiveManager.objective);
	}

	[Fact]
	public void InHardcoreAGeneratorNeedsAGasCanisterWhichIsUsedUp()
	{
		Play.Behind(6, "Hardcore");
		Play.Do("wait 9");
		UseSwitch(Play.Find("Generator"));
		// Without a canister the generator only shows a message and progress stays 0.
		Assert.Equal("You must first pickup a gas canister", Play.Text("lower_center"));
		Assert.Equal(0, View().progress);
		UseSwitch(Play.Find("Gas Can"));
		UseSwitch(Play.Find("Generator"));
		Assert.Equal(1, View().progress);
		Assert.False(inventory_player_manager.HasItem("Gas Canister"));
		Play.Do("wait 1");
		GameObject[] cans = Engine.Scene.Where(g => g.name == "Gas Can(Clone)").ToArray();
		Assert.Equal(3, cans.Length);
		// Every spawned canister sits at z -30 + 430 = 400.
		Assert.All(cans, c => Assert.Equal(-30f + 430f, c.transform.position.z));
		Play.Get<Chaser>("Chaser").isEnabled(false);
		UseSwitch(cans[0]);
		UseSwitch(Engine.Scene.First(g => g.name == "Generator(Clone)"));
		Assert.Equal(2, View().progress);
	}

	[Fact]
	public void TheElevatorWarnsUntilAllGeneratorsRunThenRidesThePlayerUp()
	{
		Facility();
		Play.Do("move 180 1 428", "look Elevator/Elevator Button", "click Elevator/Elevator Button");
		Assert.Equal("The elevator is unpowered.", Play.Text("lower_center"));
		// Progress is forced to the full 4. During the ride the FPS controller is off; afterwards
		// it is back on with FPS at y 29 to 33 and no parent.
		View().progress = 4;
		Play.Do("wait 0.2", "click Elevator/Elevator Button", "wait 1.5");
		Assert.False(Play.Get<vp_FPSController>("FPS").enabled);
		Play.Do("wait 4");
		Assert.InRange(Play.Find("FPS").transform.position.y, 29f, 33f);
		Assert.True(Play.Get<vp_FPSController>("FPS").enabled);
		Assert.Null(Play.Find("FPS").transform.parent);
	}

	/// <summary>
	/// Places the chaser distance units ahead of the player on z, makes the player look at it and
	/// waits 0.1 seconds, so its state reflects first sight.
	/// </summary>
	static Chaser Awake(float distance)
	{
		Facility();
		// Late in the level, as after four expiries of the too-long timer, with the player out in the open.
		for (int level = 1; level <= 4; level++) View().ProgressChange(0, level);
		Play.Do("move 150 1 470");
		Chaser chaser = Play.Get<Chaser>("Chaser");
		chaser.isEnabled(true);
		chaser.transform.position = Play.Find("FPS").transform.position + new Vector3(0, 0, distance);
		Play.Do("look Chaser", "wait 0.1");
		return chaser;
	}

	[Fact]
	public void TheChaserChasesASeenPlayerAndIsAlertedByARunningOne()
	{
		// At 20 units a seen player is chased. The chaser is then forced to OPEN and the player
		// turns toward Teleport and runs for 0.3 seconds with w and left shift, which must alert
		// it.
		Chaser chaser = Awake(20);
		Assert.Equal(Chaser.aistates.CHASING, chaser.aistate);
		chaser.SetState(Chaser.aistates.OPEN);
		Play.Do("look Teleport");
		Play.Get<controls_player_manager>("Intro").TogglePlayerControls(true);
		Play.Do("hold w+left shift 0.3");
		Assert.Equal(Chaser.aistates.ALERTED, chaser.aistate);
	}

	[Fact]
	public void TheChaserPeeksWhenOnlyItsDetectorSeesThePlayerThenCatchesThemClose()
	{
		Facility();
		Chaser chaser = Play.Get<Chaser>("Chaser");
		chaser.isEnabled(true);
		GameObject generator = Play.Find("Generator");
		Play.Find("FPS").transform.position = generator.transform.position + new Vector3(0, 0, -3);
		Play.Do("look Generator");
		// The chaser stands two units past the generator the player faces from three units away.
		// Each 0.02 second wait moves it one state: PATROLLING, then PEEKING, then CAUGHT.
		chaser.transform.position = generator.transform.position + new Vector3(0, 0, 2);
		chaser.SetState(Chaser.aistates.PATROLLING);
		Play.Do("wait 0.02");
		Assert.Equal(Chaser.aistates.PEEKING, chaser.aistate);
		Play.Do("wait 0.02");
		Assert.Equal(Chaser.aistates.CAUGHT, chaser.aistate);
		// After seven seconds the player has been hurt once and has control again.
		Play.Do("wait 7");
		Assert.Equal(1, View().timeshurt);
		Assert.True(Play.Get<controls_player_manager>("Intro").hasControl());
	}

	[Fact]
	public void TheChasersMarkerFollowsThePlayersViewAndLeavesTheClickToTheSwitch()
	{
		Facility();
		Play.Get<Chaser>("Chaser").isEnabled(true);
		GameObject generator = Play.Find("Generator");
		Play.Find("FPS").transform.position = generator.transform.position + new Vector3(-1, 0, 0);
		Play.Do("look Generator");
		// With the player one unit to the generator's -x side, the marker sits half a unit on that
		// side at the generator's z, and the click still reaches the generator and adds progress.
		Vector3 marker = Play.Find("Testing Object").transform.position;
		Assert.Equal(generator.transform.position.x - 0.5f, marker.x, 2);
		Assert.Equal(generator.transform.position.z, marker.z, 2);
		Play.Do("click Generator");
		Assert.Equal(1, View().progress);
	}

	[Fact]
	public void TheLinedBeamStunsTheChaser()
	{
		Facility();
		inventory_player_flashlight torch = Play.Get<inventory_player_flashlight>("FPS/Main Camera/Player Flashlight");
		// Pressing f, waiting half a second and pressing e leaves the flashlight lined, and 0.04
		// seconds of facing the chaser 12 units away stuns it.
		Play.Do("key f", "wait 0.5", "key e");
		Assert.True(torch.isLined());
		Chaser chaser = Play.Get<Chaser>("Chaser");
		chaser.isEnabled(true);
		chaser.transform.position = Play.Find("FPS").transform.position + new Vector3(0, 0, 12);
		Play.Do("look Chaser", "wait 0.04");
		Assert.Equal(Chaser.aistates.STUNNED, chaser.aistate);
	}

	[Fact]
	public void WithinReachTheChaserMaulsThePlayerWhoIsHurtAndLimpsAsItRunsOff()
	{
		// At 5 units the chaser catches the player at once. Control is gone after one second and
		// back after six more, with the chaser over 8 units away and the game not lost.
		Chaser chaser = Awake(5);
		Assert.Equal(Chaser.aistates.CAUGHT, chaser.aistate);
		Assert.Equal(1, View().timeshurt);
		Play.Do("wait 1");
		Assert.False(Play.Get<controls_player_manager>("Intro").hasControl());
		Play.Do("wait 6");
		Assert.True(Play.Get<controls_player_manager>("Intro").hasControl());
		Assert.True(Vector3.Distance(chaser.transform.position, Play.Find("FPS").transform.position) > 8);
		Assert.False(View().lost);
	}

	[Fact]
	public void TheStingerPlaysOnceSeenAndTheTriggersSwitchAmbienceAndScenery()
	{
		Facility();
		// The Stinger is gone 0.6 seconds after being looked at. At x 200, z 410 counts as inside
		// and z 430 as outside. At z 430 the terrain turns off at x 160 and back on at x 150.
		Play.Do("look Stinger", "wait 0.6");
		Assert.Null(Play.Find("Stinger"));
		Play.Do("move 200 1 410", "wait 0.2");
		Assert.False(Play.Get<AmbientScript>("FPS/AmbientSounds").outside);
		Play.Do("move 200 1 430", "wait 0.2");
		Assert.True(Play.Get<AmbientScript>("FPS/AmbientSounds").outside);
		Play.Do("move 160 1 430", "wait 1.2");
		Assert.False(Play.Find("Terrain").activeSelf);
		Play.Do("move 150 1 430", "wait 1.2");
		Assert.True(Play.Find("Terrain").activeSelf);
	}

	[Fact]
	public void TheTransitionLoadsTheFlashback()
	{
		Facility();
		// Standing at height 31 at z 450 loads level 7 within four seconds.
		Play.Do("move 180 31 450", "wait 4");
		Assert.Equal(7, Application.loadedLevel);
	}
}
