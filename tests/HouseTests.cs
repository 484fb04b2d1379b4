/*
 * Checks level 4, the house at the start of the game: items and doors, the flashlight and key,
 * door and prop handling, notes, the intro page and gate, the house stalker, ambience and the move
 * to the forest. Most tests wait 4.5 seconds first, the time by which the opening hands the
 * controls over. Reach moves the player to x and z at height 1 and looks at the named object.
 */
using UnityEngine;
using Xunit;

public class HouseTests
{
	static void Reach(string thing, float x, float z) { Play.Do("move " + x + " 1 " + z, "look " + thing); }

	[Fact]
	public void TheHouseStartsWithoutItemsWithItsDoorsSetAndHandsOverAfterTheOpening()
	{
		// Starts in level 5 and goes to level 4 by command, so the kill the new load schedules is
		// cancelled again.
		Play.Behind(5);
		Play.Do("level 5", "level 4", "wait 0.02");
		Play.Get<GUIManager>("GUITextCam").CancelInvoke("KillPlayer");
		Assert.False(inventory_player_manager.HasItem("Flashlight"));
		Assert.False(inventory_player_manager.HasItem("Key"));
		Assert.True(Play.Get<interaction_player_door>("Front Door").bIsLocked);
		Assert.False(Play.Get<interaction_player_door>("Front Door").bIsBarricaded);
		Assert.True(Play.Get<interaction_player_door>("Cellar Door").bIsBarricaded);
		controls_player_manager controls = Play.Get<controls_player_manager>("Intro");
		// Controls are off at one second and back by 4.5; pausing is allowed only 5 seconds after
		// that.
		Play.Do("wait 1");
		Assert.False(controls.hasControl());
		Play.Do("wait 3.5");
		Assert.True(controls.hasControl());
		Assert.False(controls.pauseable);
		Play.Do("wait 5");
		Assert.True(controls.pauseable);
		Assert.Equal(ObjectiveManager.objectives.FINDHOUSE, ObjectiveManager.objective);
	}

	[Fact]
	public void PickingUpTheFlashlightSwitchesItOnAndPlacesTheKey()
	{
		Play.Behind(4);
		Play.Do("wait 4.5");
		Vector3 at = Play.Find("Flashlight").transform.position;
		// Stands at the flashlight's x with z at 3.
		Reach("Flashlight", at.x, 3);
		Play.Do("click Flashlight", "wait 0.6");
		Assert.True(inventory_player_manager.HasItem("Flashlight"));
		Assert.True(Play.Get<inventory_player_flashlight>("FPS/Main Camera/Player Flashlight").isOn());
		// The key lands at x 8 or 10, and the Key Spot marker is gone.
		Assert.Contains(Play.Find("Key").transform.position.x, new[] { 8f, 10f });
		Assert.Null(GameObject.Find("Key Spot"));
	}

	[Fact]
	public void TheLockedDoorNeedsTheKeyWhichOpensItAndTheGateAndABarricadedDoorSaysSo()
	{
		Play.Behind(4);
		Play.Do("wait 4.5");
		Reach("Front Door", 17, 0);
		Play.Do("click Front Door");
		Assert.Equal("This door needs a key", Play.Text("lower_center"));
		Assert.True(Play.Get<interaction_player_door>("Front Door").bIsLocked);
		// Moves the key to a fixed spot, whichever of the two it landed at.
		Play.Find("Key").transform.position = new Vector3(8, 1, 6);
		Reach("Key", 8, 3);
		Play.Do("click Key");
		Assert.True(inventory_player_manager.HasItem("Key"));
		Assert.Equal("Picked up a key", Play.Text("lower_center"));
		Reach("Front Door", 17, 0);
		Play.Do("click Front Door");
		Assert.Equal("Unlocked the door", Play.Text("lower_center"));
		Assert.False(Play.Get<interaction_player_door>("Front Door").bIsLocked);
		// Unlocking the front door also turns the gate to 40 degrees.
		Assert.Equal(40f, Play.Find("Gate").transform.eulerAngles.y, 1);
		Assert.True(Play.Get<IntroAudio>("Intro").tainted != null);
		Reach("Cellar Door", 30, 6);
		Play.Do("click Cellar Door");
		Assert.Equal("This door appears to be locked", Play.Text("lower_center"));
	}

	[Fact]
	public void HoldingTheButtonAndMovingTheMouseSwingsADoorWithinItsLimits()
	{
		Play.Behind(4);
		Play.Do("wait 4.5");
		Transform door = Play.Find("Kitchen Door").transform;
		// Starts the door at 50 degrees, between its limits.
		door.localEulerAngles = new Vector3(0, 50, 0);
		Reach("Kitchen Door", 31, -1);
		// A slow drag, 0.1 for one second, turns the door 3 to 10 degrees.
		Play.Do("mouse 0.1 0", "hold mouse 0 1", "mouse 0 0");
		float slow = door.localEulerAngles.y;
		Assert.InRange(Mathf.Abs(slow - 50), 3f, 10f);
		// A fast drag, 3 for 3 seconds, ends below 5 or above 95 degrees.
		Play.Do("mouse 3 0", "hold mouse 0 3", "mouse 0 0");
		float y = door.localEulerAngles.y;
		Assert.True(y < 5 || y > 95, "swung to a limit: " + y);
		// Flicked again while still swinging from the first flick: it swings at the same pace.
		door.localEulerAngles = new Vector3(0, 50, 0);
		Reach("Kitchen Door", 31, -1);
		// Two flicks of 0.02 seconds with 0.1 seconds between them; over the next 0.1 seconds the
		// door must turn 3 to 6 degrees.
		Play.Do("mouse 1 0", "hold mouse 0 0.02", "mouse 0 0", "wait 0.1", "look Kitchen Door", "mouse 1 0", "hold mouse 0 0.02", "mouse 0 0");
		float regrabbed = door.localEulerAngles.y;
		Play.Do("wait 0.1");
		Assert.InRange(Mathf.Abs(door.localEulerAngles.y - regrabbed), 3f, 6f);
	}

	[Fact]
	public void AHeldPropIsCarriedInFrontAndTurnsWithTheView()
	{
		Play.Behind(4);
		Play.Do("wait 4.5");
		Transform box = Play.Find("Box").transform;
		Reach("Box", 25, -8);
		// Dragging right for 0.3 seconds from x 25 must carry the box past x 26.
		Play.Do("mouse 1 0", "hold mouse 0 0.3", "mouse 0 0");
		Assert.True(box.position.x > 26f);
		// The box lies on its side; turning the view to the right turns its side to the right, about
		// the world's up axis.
		Vector3 turned = box.rotation * Vector3.up;
		Assert.True(turned.x > 0.5f && Mathf.Abs(turned.y) < 0.2f, "turned " + turned);
	}

	[Fact]
	public void ANoteOpensFullScreenClosesOnAClickAndIsRecordedForTheScrapbook()
	{
		Play.Behind(4);
		Play.Do("wait 4.5");
		Reach("Note", 25, 2);
		Play.Do("click Note", "wait 1");
		// GUI.drawn lists what was drawn; the note's texture shows while the controls are off.
		Assert.Contains("texture Textures/Collectables/Note", GUI.drawn);
		Assert.False(Play.Get<controls_player_manager>("Intro").hasControl());
		Play.Do("click Note", "wait 1");
		Assert.Empty(GUI.drawn);
		Assert.Equal(1, PlayerPrefs.GetInt("Note"));
		Assert.StartsWith("Item added to your scrapbook", Play.Text("upper_center"));
		Assert.True(Play.Get<controls_player_manager>("Intro").hasControl());
	}

	[Fact]
	public void TheIntroPageBringsAScreamAndTheGateOpensForThePlayerWithTheFlashlight()
	{
		Play.Behind(4);
		Play.Do("wait 10");
		Reach("IntroPage", -6, 3);
		Play.Do("click IntroPage");
		// A taken page is moved below y -400.
		Assert.True(Play.Find("IntroPage").transform.position.y < -400);
		Play.Do("wait 7");
		Assert.Equal(ObjectiveManager.objectives.GATE, ObjectiveManager.objective);
		// Without the flashlight the gate trigger stays active; after adding it, leaving and
		// re-entering turns the trigger off and opens the gate to 40 degrees.
		Play.Do("move 0 1 -28", "wait 0.2");
		Assert.True(Play.Find("Gate Trigger").activeSelf);
		inventory_player_manager.AddItem("Flashlight");
		Play.Do("move 0 1 -25", "move 0 1 -28", "wait 0.2");
		Assert.False(Play.Find("Gate Trigger").activeSelf);
		Assert.Equal(40f, Play.Find("Gate").transform.eulerAngles.y, 1);
	}

	[Fact]
	public void TheHouseStalkerShowsItselfDrainsSanityWhileWatchedAndVanishes()
	{
		Play.Behind(4);
		Play.Do("wait 4.5");
		inventory_player_manager.AddItem("Flashlight");
		// Looking away at Chimes brings the stalker out at x 26.
		Play.Do("move 40 1 0", "look Chimes", "wait 0.5");
		Vector3 at = Play.Find("SlenderIntro").transform.position;
		Assert.Equal(26f, at.x, 1);
		Play.Do("look SlenderIntro", "wait 5");
		PlayerScript view = Play.Get<PlayerScript>("FPS/Main Camera");
		Assert.True(view.Sanity < 100);
		// Five more seconds, then looking away, leave it disabled and sanity back at 100.
		Play.Do("wait 5", "look Chimes", "wait 0.5");
		Assert.False(Play.Get<SlenderIntro>("SlenderIntro").enabled);
		Assert.Equal(100f, view.Sanity);
	}

	[Fact]
	public void EnteringTheHouseSwitchesTheAmbienceAndTheFirstEntrySetsTheObjective()
	{
		Play.Behind(4);
		// x 30 is inside: the first entry sets FINDCLUES, hides Car, shows Fence and switches the
		// ambience; x 0 is outside again.
		Play.Do("wait 4.5", "move 30 1 0", "wait 0.2");
		Assert.Equal(ObjectiveManager.objectives.FINDCLUES, ObjectiveManager.objective);
		Assert.False(Play.Find("Car").activeSelf);
		Assert.True(Play.Find("Fence").activeSelf);
		Assert.False(Play.Get<AmbientScript>("FPS/AmbientSounds").outside);
		Play.Do("move 0 1 0", "wait 0.2");
		Assert.True(Play.Get<AmbientScript>("FPS/AmbientSounds").outside);
	}

	[Fact]
	public void TheTransitionSavesTheTimeAndLoadsTheForest()
	{
		Play.Behind(4);
		// z -40 starts the transition; after 5 seconds level 5 is loaded and IntroTime is between
		// 5 and 10.
		Play.Do("wait 4.5", "move 0 1 -40", "wait 5");
		Assert.Equal(5, Application.loadedLevel);
		Assert.InRange(PlayerPrefs.GetInt("IntroTime"), 5, 10);
	}
}
