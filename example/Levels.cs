// The host's setups of the gameplay levels: the player rig, then what each level's scripts look up.
using System;
using UnityEngine;

public static partial class Setups
{
	/// <summary>
	/// Maps each prefab resource path to a factory and each level index from 4 to 8 to its builder.
	/// A key is the full path, such as "Prefabs/ForestLandmarks/Large/Landmark_L_Church", and its
	/// factory builds a new object on each call.
	/// </summary>
	static void RegisterLevels()
	{
		// Each lambda captures its own foreach variable, so every factory names its landmark after
		// its own key. The flag picks the large collider and page spot.
		foreach (string l in new[] { "Landmark_L_InfoCentre", "Landmark_L_Church", "Landmark_L_Cabin" }) Engine.prefabs["Prefabs/ForestLandmarks/Large/" + l] = () => Landmark(l, true);
		// Six small landmarks. Forest lays out exactly six "Spawn"-tagged small landmark spots.
		foreach (string l in new[] { "Landmark_S_Canoe", "Landmark_S_Car", "Landmark_S_Outhouse", "Landmark_S_ParkSign", "Landmark_S_Tent", "Landmark_S_Tower" }) Engine.prefabs["Prefabs/ForestLandmarks/Small/" + l] = () => Landmark(l, false);
		// page is declared inside the body, so each closure keeps its own "Page1" to "Page8". A
		// closure over i would instead see the 9 the loop ends with.
		for (int i = 1; i <= 8; i++) { string page = "Page" + i; Engine.prefabs["Prefabs/ForestPages/" + page] = () => Page(page); }
		// The method group itself is the factory. Facility's generator switch loads this same path
		// with Resources.Load.
		Engine.prefabs["Prefabs/Gas Can"] = GasCan;
		Engine.levels[4] = House;
		Engine.levels[5] = Forest;
		Engine.levels[6] = Facility;
		Engine.levels[7] = Flashback;
		Engine.levels[8] = Mountains;
	}

	/// <summary>A path network: AstarPath with a grid of nodes as its children.</summary>
	static GameObject Network(string name, float half, Vector3 center = default(Vector3), bool rooms = false)
	{
		// Root of the network at center. The grid's offsets below run from -half to half around
		// it.
		GameObject net = Obj(name, null, center);
		// Steps of half/3 give seven values per axis, so 49 nodes. With half 60 they sit at -60,
		// -40 … 60, 20 apart; with half 30 they sit 10 apart.
		for (float x = -half; x <= half; x += half / 3)
			for (float z = -half; z <= half; z += half / 3)
			{
				// Each node stands 1 up. With rooms on, its four walls sit 3 out on each side, 8
				// high and 6 long, forming a 6 by 6 room: 196 wall triggers for a 49-node grid.
				Add<MeshRenderer>(Obj("Node", net.transform, new Vector3(x, 1, z)));
				// A room of walls around the node hides what stands there from every ray, the chaser's
				// detector included; the walls are triggers, so the path graph goes through them.
				if (rooms)
					foreach (Vector3 side in new[] { Vector3.forward, Vector3.back, Vector3.left, Vector3.right })
						Ground("Wall", center + new Vector3(x, 4, z) + side * 3, side.x != 0 ? new Vector3(0.2f, 8, 6) : new Vector3(6, 8, 0.2f)).GetComponent<BoxCollider>().isTrigger = true;
			}
		// AstarPath and CleanUpNodes go on the root only after every node child exists.
		Add<AstarPath>(net);
		Add<CleanUpNodes>(net);
		return net;
	}

	/// <summary>A tagged object the player can look at and click: a box collider, a renderer and its script.</summary>
	public static T Thing<T>(string name, string tag, Vector3 position, Transform parent = null) where T : Component
	{
		// The name also picks the texture, so a Thing called "Key" uses "Textures/World/Key".
		GameObject g = Button(name, parent, "Textures/World/" + name, position);
		g.tag = tag;
		// Returning the new script lets callers set its fields in the same statement, as House
		// does with the intro page's gate.
		return Add<T>(g);
	}

	/// <summary>A trigger box with its script.</summary>
	public static T Trigger<T>(string name, Vector3 position, Vector3 size, Transform parent = null) where T : Component
	{
		GameObject g = Obj(name, parent, position);
		BoxCollider box = Add<BoxCollider>(g);
		box.size = size;
		// A trigger reports overlaps without blocking movement, so the player can walk into these
		// volumes.
		box.isTrigger = true;
		return Add<T>(g);
	}

	/// <summary>A hinged door: Rigidbody, a child mesh 1.2 wide, a collider and interaction_player_door.</summary>
	public static interaction_player_door Door(string name, Vector3 position, Action<interaction_player_door> init)
	{
		// The door stands at a world position with no parent. Flashback reparents its doors
		// afterwards.
		GameObject g = Obj(name, null, position);
		g.tag = "Door";
		// Gravity is off so the door's Rigidbody does not drop it.
		Add<Rigidbody>(g).useGravity = false;
		// The collider's 0.1 × 2 × 1.2 box matches the bounds given to the child mesh below.
		Add<BoxCollider>(g).size = new Vector3(0.1f, 2, 1.2f);
		Add<MeshFilter>(Obj("Mesh", g.transform)).mesh.bounds = new Bounds(Vector3.zero, new Vector3(0.1f, 2, 1.2f));
		// init receives the new script and sets the per-door flags, such as locked, barricaded or
		// exterior. An empty lambda keeps the defaults.
		return Add<interaction_player_door>(g, init);
	}

	/// <summary>The AIs' sight (hiddenMask) leaves out this layer, which holds the "Testing Object" alone.</summary>
	const int MarkerLayer = 8;

	/// <summary>The "Testing Object" the AI scripts use as their landing probe and marker: small, so that it hides
	/// neither the stalker from the player's rays nor the object it marks from the player's click.</summary>
	static void TestingObject()
	{
		// Parked 100 below the origin, far under the ground the levels are built on.
		GameObject probe = Obj("Testing Object", null, new Vector3(0, -100, 0));
		probe.layer = MarkerLayer;
		// A tiny capsule, 0.2 high with radius 0.1.
		Add<CharacterController>(probe, c => { c.height = 0.2f; c.radius = 0.1f; });
		Add<Seeker>(probe);
		Add<MeshRenderer>(probe);
		Add<MoveInstantly>(probe);
		Add<TestingObject>(probe);
	}

	/// <summary>
	/// Builds level 4. First comes the outside with the flashlight, key, intro page and gate. Then
	/// the house with its doors and scares, and last the intro stalker on a three-node path.
	/// </summary>
	static void House()
	{
		// DoorStates, MessWithPlayer and iSpawnController are added later to the object this
		// returns.
		GameObject logic = Rig<IntroAudio>(new Vector3(0, 1, 0));
		// Light tween that activates within 50 units, blended, ending at 0.1.
		Add<camera_effects_tween>(Obj("Light Settings", logic.transform, new Vector3(0, 0, 60)), t => { t.activationDistance = 50; t.blendedLight = true; t.endingLight = 0.1f; });
		// A 3-second movie named "opening" for the Video script.
		Add<Video>(Obj("Opening"), v => v.video = new MovieTexture { name = "opening", duration = 3f });

		// Outside: the flashlight at one of its spawn points, the key's points, the intro page and the gate.
		Thing<interaction_player_flashlight>("Flashlight", "Flashlight", new Vector3(0, 1, 6));
		// Two flashlight spawn points at x -2 and 2, beside the flashlight at x 0.
		foreach (float x in new[] { -2f, 2f }) Obj("Flashlight Spawn", null, new Vector3(x, 1, 6)).tag = "Spawn";
		// The key starts 50 below the ground. The two "Finish"-tagged objects named Key Spot stand
		// at x 8 and 10.
		Thing<interaction_player_key>("Key", "Key", new Vector3(0, -50, 0));
		foreach (float x in new[] { 8f, 10f }) Obj("Key Spot", null, new Vector3(x, 1, 6)).tag = "Finish";
		// One gate object is shared by the intro page, the trigger 2 units in front of it and the
		// front door.
		GameObject gate = Obj("Gate", null, new Vector3(0, 1, -30));
		Thing<interaction_player_intropage>("IntroPage", "IntroPage", new Vector3(-6, 1, 6)).gate = gate;
		Trigger<OpenGate>("Gate Trigger", new Vector3(0, 1, -28), new Vector3(6, 3, 2)).gate = gate.transform;
		// The transition trigger lies 10 beyond the gate, at z -40.
		Trigger<IntroTransitionScript>("Transition", new Vector3(0, 1, -40), new Vector3(6, 3, 2));

		// The house: its floor, the inside trigger, doors, a note, and what the scares use.
		Ground("Floor", new Vector3(30, 0.01f, 0), new Vector3(20, 0.1f, 20));
		// Plain objects handed to the interior script. The fence starts inactive.
		GameObject car = Obj("Car"), tree = Obj("Tree"), fence = Obj("Fence");
		fence.SetActive(false);
		Trigger<HouseInterior>("House Interior", new Vector3(30, 1, 0), new Vector3(20, 4, 20), null).car = car;
		// Fetches the same component again by name. Find returns the first active "House
		// Interior", and this level has only one.
		HouseInterior inside = GameObject.Find("House Interior").GetComponent<HouseInterior>();
		inside.tree = tree; inside.fence = fence;
		// Only the front door is exterior and locked, and it alone gets the gate's transform.
		Door("Front Door", new Vector3(20, 1, 0), d => { d.bExteriorDoor = true; d.bIsLocked = true; d.gate = gate.transform; });
		Door("Cellar Door", new Vector3(30, 1, 9), d => d.bIsBarricaded = true);
		Door("Kitchen Door", new Vector3(35, 1, 0), d => { });
		Thing<interaction_player_readable>("Note", "Readable", new Vector3(25, 1, 5), Obj("Notes").transform).readingMaterial = Tex("Textures/Collectables/Note");
		// Built by hand: tagged "Physics", laid over by a 90° turn about x, and given a Rigidbody
		// that, unlike the doors', keeps gravity.
		GameObject box = Button("Box", null, "Textures/World/Box", new Vector3(25, 1, -5));
		box.tag = "Physics";
		box.transform.eulerAngles = new Vector3(90, 0, 0);
		Add<Rigidbody>(box);
		Add<interaction_player_physics>(box);
		Add<DoorStates>(logic).randomBlockedExits = true;
		MessWithPlayer mess = Add<MessWithPlayer>(logic);
		mess.radio = Thing<interaction_player_radio>("Radio", "Radio", new Vector3(38, 1, 8)).gameObject;
		mess.piano = Thing<interaction_player_piano>("Piano", "Piano", new Vector3(38, 1, -8)).gameObject;
		mess.chimes = new[] { Obj("Chimes", null, new Vector3(40, 2, 0)) };
		// The kitchen door is the only door handed to the scares.
		mess.doors = new[] { GameObject.Find("Kitchen Door") };
		// Both knockdown lists point to one shared empty array, so each is empty rather than null.
		mess.largeKnockdowns = mess.smallKnockdowns = new GameObject[0];
		Add<iSpawnController>(logic);

		// The stalker of the house, its path network and the AI's probe.
		GameObject path = Obj("Path Network");
		foreach (float z in new[] { -6f, 0f, 6f }) Obj("Node", path.transform, new Vector3(26, 1, z));
		TestingObject();
		GameObject slender = Obj("SlenderIntro", null, new Vector3(26, 1, 6));
		Add<CharacterController>(slender);
		Add<SkinnedMeshRenderer>(Obj("Slender", slender.transform));
		Obj("TentacleController", slender.transform);
		// Same mask as every AI here: all layers but the probe's.
		Add<SlenderIntro>(slender).hiddenMask = ~(1 << MarkerLayer);
	}

	/// <summary>
	/// Forest's origin. home and peak below hold the same value.
	/// </summary>
	static readonly Vector3 woods = new Vector3(300, 0, 280);

	static void Forest()
	{
		// Same rig call as the other levels, with LoseScriptForest passed as an extra type.
		GameObject logic = Rig<ForestAudio>(woods + new Vector3(0, 1, 0), typeof(LoseScriptForest));
		// 49 nodes, 20 apart, from -60 to 60 around woods, without rooms.
		Network("Pathing Network", 60, woods);
		TestingObject();
		// The gate is at z -60, 10 behind the player spawns.
		GameObject gate = Obj("Forest Gate", null, woods + new Vector3(0, 1, -60));
		// Two player spawns at x -20 and 20, each with ForestSpawnSettings pointing at the same
		// gate.
		foreach (float x in new[] { -20f, 20f })
		{
			GameObject spawn = Obj("Player Spawn", null, woods + new Vector3(x, 1, -50));
			spawn.tag = "PlayerSpawn";
			Add<ForestSpawnSettings>(spawn).gate = gate;
		}
		// Two "Finish" spots for large landmarks, at x -40 and 40.
		foreach (float x in new[] { -40f, 40f }) Obj("Large Landmark Spot", null, woods + new Vector3(x, 0, 30)).tag = "Finish";
		// Six "Spawn" spots 20 apart, from x -50 to 50, each with a SpawnSelector.
		for (int i = 0; i < 6; i++) { GameObject spot = Obj("Small Landmark Spot", null, woods + new Vector3(-50 + i * 20, 0, -20)); spot.tag = "Spawn"; Add<SpawnSelector>(spot); }
		// Three end spawns at x -30, 0 and 30, 50 ahead of woods.
		for (int i = 0; i < 3; i++) { GameObject end = Obj("End Spawn", null, woods + new Vector3(-30 + i * 30, 1, 50)); end.tag = "EndSpawn"; }
		GameObject fence = Obj("Forest Fence", null, woods + new Vector3(0, 1, -55));
		// The cleanup's gameObjectOnOff holds the fence as its only entry.
		Add<gameObjectOnOff>(Obj("Cleanup", logic.transform)).gameObjects = new[] { fence };
		Trigger<POI_slide>("Slide", woods + new Vector3(10, 1, -10), new Vector3(3, 3, 3));
		Trigger<POI_swingset>("Swingset", woods + new Vector3(-10, 1, -10), new Vector3(3, 3, 3));
		GameObject lake = Obj("Lake", null, woods + new Vector3(0, 0, 80));
		Add<MeshRenderer>(lake);
		Add<WaterZone>(lake);
		Add<ScrollTexture>(lake);
		Add<ParticleSystem>(Obj("Dust"));
		// Looks the dust up by name. Only one active "Dust" exists when this runs.
		Add<DustScript>(GameObject.Find("Dust"));
		Add<FireSound>(Obj("Campfire", null, woods + new Vector3(30, 0, 0)));
		Add<FlareSound>(Obj("Flare", null, woods + new Vector3(-30, 0, 0)));

		// The stalker starts 100 ahead of woods, 40 beyond the network's edge at 60.
		Slender<SlenderMan>(woods + new Vector3(0, 1, 100));

		// The spawn controller goes on last, after every tagged spot, the network and the stalker
		// exist.
		Add<SpawnController>(Obj("SpawnController", logic.transform));
	}

	static GameObject Landmark(string name, bool large)
	{
		GameObject g = Obj(name);
		// Large landmarks get an 8 × 6 × 8 box, small ones 3 × 3 × 3.
		Add<BoxCollider>(g).size = large ? new Vector3(8, 6, 8) : new Vector3(3, 3, 3);
		Add<Light>(Obj("Lamp", g.transform, new Vector3(0, 3, 0)));
		Add<VLight>(Obj("Lamp Beam", g.transform, new Vector3(0, 3, 0)));
		// The page spot stands just outside the box: 5 out for a large one (half-width 4) and 2.5
		// for a small one (half-width 1.5).
		Obj("Page Spot", g.transform, new Vector3(0, 1, large ? -5 : -2.5f)).tag = "Finish";
		return g;
	}

	static GameObject Page(string name)
	{
		// All eight pages share one texture and differ only by name.
		GameObject g = Button(name, null, "Textures/World/Page");
		g.tag = "Page";
		Add<interaction_player_page>(g);
		return g;
	}

	/// <summary>
	/// Facility's origin.
	/// </summary>
	static readonly Vector3 plant = new Vector3(200, 0, 430);

	/// <summary>A gas canister the player picks up for a generator in hardcore.</summary>
	static GameObject GasCan()
	{
		GameObject can = Button("Gas Can", null, "Textures/World/GasCan");
		can.tag = "GasCanister";
		Add<interaction_player_canister>(can);
		return can;
	}

	/// <summary>The stalker: its controller, path seeker, mover, distortion, model with its clips and tentacle root.</summary>
	static GameObject Slender<T>(Vector3 at) where T : SlenderMan
	{
		// The root is named "SlenderMan" whatever T is.
		GameObject slender = Obj("SlenderMan", null, at);
		Add<CharacterController>(slender);
		Add<Seeker>(slender);
		Add<MoveInstantly>(slender);
		Add<MeshRenderer>(Obj("Distortion", slender.transform));
		GameObject model = Obj("Slender", slender.transform);
		Add<SkinnedMeshRenderer>(model);
		Animation anim = Add<Animation>(model);
		// Five clips, each 1 long and without events.
		foreach (string clip in new[] { "idle", "idle2", "dramatic1", "dramatic2", "walk" }) anim.AddClip(new AnimationClip { length = 1f }, clip);
		// Empty tentacle root. Mountains finds it by this name and fills it.
		Obj("TentacleController", slender.transform);
		Add<T>(slender).hiddenMask = ~(1 << MarkerLayer);
		return slender;
	}

	/// <summary>
	/// After the length, events come as alternating time and function-name pairs.
	/// </summary>
	static AnimationClip Clip(float length, params object[] events)
	{
		AnimationClip c = new AnimationClip { length = length };
		// Pairs are taken only while both halves exist, so an odd trailing item is skipped.
		// Clip(1f, 0.2f, "SwivelPlayer", 0.8f, "SyncPlayer") yields events at 0.2 and 0.8, and
		// Clip(1f) yields none. A name that is not a string throws InvalidCastException.
		for (int i = 0; i + 1 < events.Length; i += 2) c.AddEvent(new AnimationEvent { time = Convert.ToSingle(events[i]), functionName = (string)events[i + 1] });
		return c;
	}

	/// <summary>
	/// Builds level 6: the plant with its network, doors, generators and lights, plus the elevator,
	/// the chaser and the inside and outside triggers.
	/// </summary>
	static void Facility()
	{
		GameObject logic = Rig<FacilityAudio>(plant + new Vector3(0, 1, 0));
		Obj("Teleport", null, plant + new Vector3(20, 1, 20));
		// An active "FPS/Main Camera" must exist by now, or GetComponent is called on null and
		// throws. The progress needed is set to 4.
		GameObject.Find("FPS/Main Camera").GetComponent<PlayerScript>().necessaryprogress = 4;
		Add<camera_effects_tween>(Obj("Light Settings", logic.transform, plant + new Vector3(0, 0, 60)), t => { t.activationDistance = 50; t.blendedLight = true; t.endingLight = 0.1f; });
		// Two player spawns at x -10 and 10.
		foreach (float x in new[] { -10f, 10f }) Obj("Player Spawn", null, plant + new Vector3(x, 0.5f, -5)).tag = "PlayerSpawn";
		Add<PlayerSpawn>(Obj("Opening", logic.transform));
		// Rooms on: each of the 49 nodes sits inside four trigger walls.
		Network("Pathing Network", 60, plant, true);
		TestingObject();
		Slender<SlenderMan>(plant + new Vector3(0, 1, -100));

		Transform facility = Obj("Facility", null, plant).transform;
		// The two sliding doors open by -6.5 and 3.5.
		Add<SlidingDoors>(Obj("Sliding Door 1", facility, new Vector3(0, 1, 10)), d => d.OpenDist = -6.5f);
		Add<SlidingDoors>(Obj("Sliding Door 2", facility, new Vector3(10, 1, 10)), d => d.OpenDist = 3.5f);
		Add<ClosingDoor>(Obj("Closing Door", facility, new Vector3(0, 1, -10))).closedDegrees = 90;
		GameObject generator = Button("Generator", null, "Textures/World/Generator", plant + new Vector3(5, 1, 5));
		generator.tag = "Switch";
		Add<Light>(Obj("Generator Light", generator.transform)).color = Color.red;
		// In hardcore the first generator takes the can that lies in the plant; the switch spawns the others from its prefab.
		GasCan().transform.position = plant + new Vector3(-5, 1, 5);
		// The console light is made inside init under the facility root. The (GameObject) cast
		// throws if the load returns another type.
		Add<interaction_player_switch>(generator, s => { s.consolelight = Add<Light>(Obj("Console Light", facility, new Vector3(5, 2, 5))); s.gascanister = (GameObject)Resources.Load("Prefabs/Gas Can"); });
		// Three generator spots 60 apart at z 75, tagged "Spawn".
		foreach (float x in new[] { -60f, 0f, 60f }) Obj("Generator Spot", null, plant + new Vector3(x, 1, 75)).tag = "Spawn";
		// Three gas can spots at x -30, 30 and 0, tagged "GasCanSpawn".
		foreach (float x in new[] { -30f, 30f, 0f }) Obj("Gas Can Spot", null, plant + new Vector3(x, 1, -30)).tag = "GasCanSpawn";
		Transform lamps = Obj("Lights", null, plant).transform;
		// Four hall lights 5 apart, x 0 to 15, with soft shadows.
		for (int i = 0; i < 4; i++) Add<Light>(Obj("Hall Light " + i, lamps, new Vector3(i * 5, 4, 0))).shadows = LightShadows.Soft;
		// Each excepted light is found by name. Each must exist and be active, or .light on null
		// throws.
		Add<LightsOn>(Obj("Triggers"), l => l.exceptions = new[] { GameObject.Find("Sun").light, GameObject.Find("FPS/Main Camera/Player Flashlight").light, GameObject.Find("YouLose/Spotlight").light });

		GameObject elevator = Obj("Elevator", null, plant + new Vector3(-20, 0, 0));
		// elevatorTop 30, speed 3.
		Add<ElevatorScript>(elevator, e => { e.elevatorTop = 30; e.speed = 3; });
		Ground("Elevator Floor", new Vector3(0, 0.05f, 0), new Vector3(4, 0.1f, 4), elevator.transform);
		Thing<interaction_player_elevator>("Elevator Button", "Elevator", new Vector3(1.5f, 1, 1.5f), elevator.transform);
		Transform lights = Obj("ElevatorLights", elevator.transform, new Vector3(0, 3, 0)).transform;
		// Four red lights 0.3 apart.
		for (int i = 0; i < 4; i++) Add<Light>(Obj("Elevator Light " + i, lights, new Vector3(i * 0.3f, 0, 0))).color = Color.red;

		GameObject chaser = Obj("Chaser", null, plant + new Vector3(-40, 1, 40));
		Add<CharacterController>(chaser);
		Add<Seeker>(chaser);
		GameObject mesh = Obj("ChaserMesh", chaser.transform);
		Add<SkinnedMeshRenderer>(mesh);
		Animation anim = Add<Animation>(mesh);
		anim.AddClip(Clip(1f), "idle"); anim.AddClip(Clip(1f), "idle2");
		// Footsteps fall halfway through each cycle: 0.5 into the 1 s walk, 0.3 into the 0.6 s
		// sprint.
		anim.AddClip(Clip(1f, 0.5f, "Footstep"), "walk"); anim.AddClip(Clip(0.6f, 0.3f, "Footstep"), "sprint");
		anim.AddClip(Clip(0.5f), "stun_start"); anim.AddClip(Clip(1f), "stun_loop"); anim.AddClip(Clip(0.5f), "stun_end");
		// SwivelPlayer at 0.2, then SyncPlayer at 0.8.
		anim.AddClip(Clip(1f, 0.2f, "SwivelPlayer", 0.8f, "SyncPlayer"), "pounce_start");
		// A 3 s loop: Punch at 0.5, RunAway at 2.5.
		anim.AddClip(Clip(3f, 0.5f, "Punch", 2.5f, "RunAway"), "pounce_attack_loop");
		anim.AddClip(Clip(1f), "peek_left_loop"); anim.AddClip(Clip(0.5f), "peek_left_end");
		Obj("Chaser_Rig:Head_Joint", Obj("Chaser_Rig:Neck_Joint", mesh.transform, new Vector3(0, 1.5f, 0)).transform);
		// Animation events call functions on scripts of the object that holds the Animation, so
		// the receiver sits on the mesh, not on the chaser root.
		Add<AIAnimationEvents>(mesh);
		// The detector sits at head height 1.5, 0.5 forward.
		Obj("Detector", chaser.transform, new Vector3(0, 1.5f, 0.5f));
		Add<MoveWithAnimation>(chaser);
		Add<Chaser>(chaser).hiddenMask = ~(1 << MarkerLayer);

		GameObject stinger = Obj("Stinger", null, plant + new Vector3(30, 1, -10));
		Add<MeshRenderer>(stinger);
		Add<FactoryStinger>(stinger);
		Trigger<InsideOutside>("Inside", plant + new Vector3(0, 1, -20), new Vector3(10, 4, 10));
		// Two performance triggers 10 apart. Each is set as the other's pair below.
		FactoryPerformance_InsideOutside enter = Trigger<FactoryPerformance_InsideOutside>("Performance In", plant + new Vector3(-40, 1, 0), new Vector3(4, 4, 4));
		FactoryPerformance_InsideOutside leave = Trigger<FactoryPerformance_InsideOutside>("Performance Out", plant + new Vector3(-50, 1, 0), new Vector3(4, 4, 4));
		// Only leave gets onEnterSetTo true; enter keeps the default.
		enter.pair = leave; leave.pair = enter; leave.onEnterSetTo = true;
		// Needs an active object named "Terrain" with a Terrain component.
		enter.terrain1 = leave.terrain1 = GameObject.Find("Terrain").GetComponent<Terrain>();
		enter.toggleAmbience = leave.toggleAmbience = true;
		// Only "Performance In" starts live; the other's collider is off.
		leave.collider.enabled = false;
		// The transition sits 31 up at the elevator's x of -20.
		Trigger<FactoryTransitionScript>("Transition", plant + new Vector3(-20, 31, 20), new Vector3(6, 3, 6));
	}

	/// <summary>
	/// Flashback's origin, the same value as woods.
	/// </summary>
	static readonly Vector3 home = new Vector3(300, 0, 280);

	/// <summary>A sash window: Rigidbody, a collider and interaction_player_window, its closed height where it stands.</summary>
	static interaction_player_window Window(string name, Transform parent, Vector3 position, bool special = false)
	{
		GameObject g = Button(name, parent, "Textures/World/Window", position);
		g.tag = "Window";
		Add<Rigidbody>(g).useGravity = false;
		// Only the bedroom window passes special as true.
		return Add<interaction_player_window>(g, w => w.bSpecial = special);
	}

	/// <summary>
	/// Builds level 7. The present part has the TV and the cutscene; the flashback house has its
	/// doors, windows and scares, and the stalker waits outside.
	/// </summary>
	static void Flashback()
	{
		// The rig starts 40 behind home, near the TV at -45.
		GameObject logic = Rig<FlashbackAudio>(home + new Vector3(0, 1, -40));
		Obj("Teleport", null, home + new Vector3(0, 1, -35));
		// Needs an active "FPS", or .transform on null throws.
		Obj("RainFallSystem", GameObject.Find("FPS").transform);
		// The inside network has half 30, so nodes 10 apart; the outside one below has half 60 and
		// is centred 150 ahead.
		Network("Pathing Network", 30, home);
		Network("Pathing Network Outside", 60, home + new Vector3(0, 0, 150));
		TestingObject();

		// Today: the TV that starts the flashback, and the cutscene's cameras, light and animation.
		GameObject tv = Thing<interaction_player_flashback>("TV", "Flashback", home + new Vector3(0, 1, -45)).gameObject;
		// The screen sits 1 behind TVCam.
		Obj("Screen", Obj("TVCam", null, home + new Vector3(0, 1, -44)).transform, new Vector3(0, 0, -1));
		Add<Camera>(Obj("GirlCam", null, home + new Vector3(0, 2, 5))).enabled = false;
		GameObject girl = Obj("GirlLight", null, home + new Vector3(0, 3, 5));
		Add<Light>(girl);
		// Flicker speeds 0.05 to 0.1, max intensity 1, starting disabled.
		Add<light_effects_flicker>(girl, f => { f.fMinSpeed = 0.05f; f.fMaxSpeed = 0.1f; f.fMaxIntensity = 1; }).enabled = false;
		GameObject kate = Obj("Kate_Sequence", null, home + new Vector3(0, 1, 6));
		// A 2 s clip: FlickerSubtle at 0.5, EnableFlickerLight at 1, GrabCam at 1.5.
		Add<Animation>(kate).AddClip(Clip(2f, 0.5f, "FlickerSubtle", 1f, "EnableFlickerLight", 1.5f, "GrabCam"), "idle");
		// The event receiver sits beside the Animation.
		Add<CineAnimationEvents>(kate);
		// The path starts at GirlCam's own position (0, 2, 5) and descends to (0, 1.3, 0).
		Add<iTweenPath>(Obj("Girl Cam Path"), p => { p.pathName = "GirlCamPath"; p.nodes.AddRange(new[] { home + new Vector3(0, 2, 5), home + new Vector3(0, 2, 2), home + new Vector3(0, 1.3f, 0) }); });
		GameObject transition = Obj("Transition", null, home + new Vector3(0, 1, 0));
		Add<camera_effects_tween>(Obj("Storm Settings", transition.transform), t => { t.activationDistance = 50; t.blendedLight = true; t.endingLight = 0.1f; });

		// The flashback: the house with its yard, doors, windows and scares, and the stalker outside.
		Add<Terrain>(Ground("House Terrain", home + new Vector3(0, -0.5f, 100), new Vector3(300, 1, 500)));
		Transform house = Obj("House", null, home).transform;
		Ground("Floor", new Vector3(0, 0.01f, 0), new Vector3(20, 0.1f, 20), house);
		// Doors are made at world positions, then reparented. Setting transform.parent keeps their
		// world place.
		Door("Front Door", home + new Vector3(0, 1, 10), d => { d.bExteriorDoor = true; d.bIsBarricaded = true; }).transform.parent = house;
		Door("Back Door", home + new Vector3(0, 1, -10), d => { d.bExteriorDoor = true; d.bIsBarricaded = true; }).transform.parent = house;
		Door("Side Door", home + new Vector3(10, 1, 0), d => { d.bExteriorDoor = true; d.bIsBarricaded = true; }).transform.parent = house;
		// The hall door is the only interior door, and the scares get it.
		Door("Hall Door", home + new Vector3(3, 1, 3), d => { }).transform.parent = house;
		// Four windows at x -10 and z -6, -2, 2 and 6.
		for (int i = 0; i < 4; i++) Window("Window " + i, house, new Vector3(-10, 1, -6 + i * 4));
		interaction_player_window escape = Window("Bedroom Window", house, new Vector3(6, 1, -9), true);
		Thing<interaction_player_piano>("Piano", "Piano", new Vector3(-6, 1, 6), house);
		Thing<interaction_player_radio>("Radio", "Radio", new Vector3(-6, 1, -6), house);
		Thing<interaction_player_phone>("Phone", "Phone", new Vector3(6, 1, 6), house);
		// The piano zone sits 3 short of the piano at z 6.
		Trigger<KillPiano>("Piano Zone", new Vector3(-6, 1, 3), new Vector3(3, 3, 3), house);
		Trigger<PlayExploreMusic>("Explore Music", new Vector3(0, 1, 8), new Vector3(3, 3, 3), house);
		// A trigger 1 deep, just past the bedroom window at z -9.
		FlashbackTransitionLoad load = Trigger<FlashbackTransitionLoad>("Window Break", new Vector3(6, 1, -10), new Vector3(3, 3, 1), house);
		// Layer 2 is Unity's Ignore Raycast, so default raycasts pass through this trigger.
		load.gameObject.layer = 2;
		GameObject bedroom = Obj("Bedroom", house, new Vector3(5, 1, -7));
		BoxCollider zone = Add<BoxCollider>(bedroom);
		zone.size = new Vector3(4, 3, 3);
		zone.isTrigger = true;
		// The back door is found by name here, so it must be created before this line.
		Add<FlashbackTransitionScript>(bedroom, f =>
		{
			// The stalker spot lies outside, beyond the bedroom window.
			f.node = Obj("Stalker Spot", house, new Vector3(8, 1, -15));
			f.window = escape.gameObject;
			f.door = GameObject.Find("Back Door").GetComponent<interaction_player_door>();
			f.flashbackload = load;
		});

		// DontLeaveHouse starts disabled.
		Add<DontLeaveHouse>(logic).enabled = false;
		Add<DoorStates>(logic);
		Add<WindowStates>(logic).windowOpenChance = 1;
		Add<ToggleVisiblePlayRegion>(logic);
		MessWithPlayer mess = Add<MessWithPlayer>(logic);
		// Found by name; each is the only one in this level.
		mess.radio = GameObject.Find("Radio"); mess.piano = GameObject.Find("Piano");
		mess.chimes = new[] { Obj("Chimes", house, new Vector3(0, 2, 0)) };
		mess.doors = new[] { GameObject.Find("Hall Door") };
		mess.largeKnockdowns = mess.smallKnockdowns = new GameObject[0];

		// The stalker starts at the outside network's centre, 150 ahead.
		Slender<SlenderFlashback>(home + new Vector3(0, 1, 150));
	}

	/// <summary>
	/// Mountains' origin, the same value as woods and home.
	/// </summary>
	static readonly Vector3 peak = new Vector3(300, 0, 280);

	/// <summary>A fire volume: a trigger that burns the player standing in it.</summary>
	static FireVolume Burn(string name, Vector3 position, Transform parent = null)
	{
		FireVolume f = Trigger<FireVolume>(name, position, new Vector3(4, 3, 4), parent);
		// A damage of 1 every 0.5 s makes 2 per second.
		f.fireDamage = 1; f.fireTickTime = 0.5f; f.fire_texture = Tex("Textures/Effects/fire");
		return f;
	}

	static void Mountains()
	{
		GameObject logic = Rig<MountainAudio>(peak + new Vector3(0, 1, 0));
		Obj("Teleport", null, peak + new Vector3(0, 1, 50));
		// Activates within 40 units, ending at 0.3.
		Add<camera_effects_tween>(Obj("Light Settings_Fire", null, peak + new Vector3(0, 0, 100)), t => { t.activationDistance = 40; t.blendedLight = true; t.endingLight = 0.3f; });
		Network("Pathing Network", 60, peak);
		TestingObject();
		Add<Credits>(Obj("Credits", null, new Vector3(0, 1, 200)), c => c.activationDistance = 30);

		// The signal fires and the flame they light, and the progress markers of the escape.
		GameObject flame = Obj("Flame", null, new Vector3(0, -300, 0));
		Add<MeshRenderer>(flame);
		// Two signal fires at x -10 and 10, tagged "Fire".
		for (int i = 0; i < 2; i++) Thing<interaction_player_fire>("Signal Fire " + i, "Fire", peak + new Vector3(-10 + i * 20, 1, 10));
		GameObject follower = Obj("Follower", null, peak + new Vector3(0, 1, -20));
		Add<follow>(follower).enabled = false;
		// Only Marker 1 gets the disabled follower.
		Trigger<ProgressMarker>("Marker 1", peak + new Vector3(0, 1, 30), new Vector3(6, 3, 2)).followplayer = follower.GetComponent<follow>();
		Trigger<ProgressMarker>("Marker 2", peak + new Vector3(0, 1, 40), new Vector3(6, 3, 2));

		// The collapse: rocks, fire emitters and their points, the trees, the fire wall and the maze.
		GameObject tower = Obj("towerfirelight", null, peak + new Vector3(0, 10, 60));
		Add<Light>(tower);
		// A template fire volume parked 300 down. Every emitter gets this same object as firevol.
		GameObject fireTemplate = Burn("Fire Volume", new Vector3(0, -300, 0)).gameObject;
		Transform points = Obj("FirePoints", null, peak).transform;
		foreach (string size in new[] { "Large", "Medium", "Small" })
		{
			// x is the word's length: Large 5, Medium 6, Small 5, all at z 70.
			Obj("Fire " + size, points, new Vector3(size.Length, 0, 70));
			GameObject emitter = Obj("Fire Emitter " + size);
			Add<EffectTrackerBehaviour>(emitter);
			// size is each iteration's own variable. Any word other than Large or Medium maps to
			// SMALL.
			Add<FirePoints>(emitter, f => { f.firevol = fireTemplate; f.type = size == "Large" ? FirePoints.types.LARGE : size == "Medium" ? FirePoints.types.MEDIUM : FirePoints.types.SMALL; });
		}
		Obj("Barricade", null, peak + new Vector3(0, 1, 65));
		// The rockfall lies at z 60, in line with the tower light it receives.
		Trigger<CollapseRocks>("Rockfall", peak + new Vector3(0, 1, 60), new Vector3(10, 3, 2)).towerfirelight = tower;
		Burn("FireVolumeLarge", new Vector3(0, -300, 0));
		GameObject trees = Obj("Falling Trees", null, peak + new Vector3(20, 0, 70));
		BoxCollider zone = Add<BoxCollider>(trees);
		zone.size = new Vector3(6, 4, 6); zone.isTrigger = true;
		// This collider is solid, not a trigger: 1 × 10 × 1, raised 8.
		Add<BoxCollider>(Obj("Tree 1", trees.transform, new Vector3(2, 8, 0))).size = new Vector3(1, 10, 1);
		Obj("Fire Medium", trees.transform, new Vector3(2, 0, 3));
		Add<CollapseTrees>(trees);
		GameObject wall = Obj("Fire Wall");
		Add<EffectTrackerBehaviour>(wall);
		// Start points 10 apart at z 80; the end points on the next line lie 40 further, at z 120.
		Obj("Firewall LeftPoint", null, peak + new Vector3(-5, 1, 80)); Obj("Firewall RightPoint", null, peak + new Vector3(5, 1, 80));
		Obj("Firewall LeftEndPoint", null, peak + new Vector3(-5, 1, 120)); Obj("Firewall RightEndPoint", null, peak + new Vector3(5, 1, 120));
		// FireWall goes on after its four points exist.
		Add<FireWall>(wall);
		Transform maze = Obj("Maze", null, peak + new Vector3(0, 0, 90)).transform;
		for (int i = 0; i < 3; i++)
		{
			// Three chokes at x -10, 0 and 10.
			GameObject choke = Obj("Choke " + i, maze, new Vector3(-10 + i * 10, 0, 0));
			Obj("Fire Medium", choke.transform); Obj("Fire Small", choke.transform);
			int open = i;
			// Each array is true at every index but the choke's own, so choke 1 gets {true, false,
			// true}.
			Add<MazeChoke>(choke).DisabledForPath = new[] { open != 0, open != 1, open != 2 };
		}
		// MazeScript goes on after all three chokes exist.
		Add<MazeScript>(maze.gameObject);
		Trigger<SmokeDetector>("Smoke Detector", peak + new Vector3(40, 1, 90), new Vector3(4, 3, 4));
		Trigger<FlashlightDies>("Dark Path", peak + new Vector3(-40, 1, 90), new Vector3(4, 3, 4));

		// The building at the end: its door and triggers, the camera, Charlie and the stalker's tentacles.
		Transform building = Obj("Building", null, peak + new Vector3(0, 0, 150)).transform;
		Ground("Building Floor", new Vector3(0, 0.01f, 0), new Vector3(20, 0.1f, 20), building);
		// The hinge is at local (0, 1, -10); the door on the next line stands at z 140, 10 short
		// of the building's 150.
		GameObject hinge = Obj("Hinge", building, new Vector3(0, 1, -10));
		interaction_player_door door = Door("Building Door", peak + new Vector3(0, 1, 140), d => { });
		GameObject dust = Obj("Dust", building);
		GameObject[] fires = { Obj("Fire 1", building), Obj("Fire 2", building), Obj("Fire 3", building) };
		EnterBuilding entrance = Trigger<EnterBuilding>("Entrance", new Vector3(0, 1, -8), new Vector3(6, 3, 2), building);
		// The entrance gets all three fires; the camera below reuses the first.
		entrance.dust = dust; entrance.hinge = hinge; entrance.fire1 = fires[0]; entrance.fire2 = fires[1]; entrance.fire3 = fires[2];
		Add<camera_effects_tween>(entrance.gameObject, t => t.activationDistance = 20);
		// The End trigger lies 4 further in and holds the door.
		Trigger<End>("End", new Vector3(0, 1, -4), new Vector3(6, 3, 2), building).door = door.gameObject;
		GameObject charlie = Obj("Charlie", null, peak + new Vector3(10, 1, 150));
		BoxCollider charlieZone = Add<BoxCollider>(charlie);
		charlieZone.size = new Vector3(3, 3, 3); charlieZone.isTrigger = true;
		Add<Charlie>(charlie).ScaryImages = new Texture[] { Tex("Textures/Charlie/scary1"), Tex("Textures/Charlie/scary2") };
		// Charlie's two nodes lie at x 30, z 150 and 170.
		Add<CharliePathing>(charlie, c => c.nodes = new[] { Obj("Charlie Node 1", null, peak + new Vector3(30, 1, 150)), Obj("Charlie Node 2", null, peak + new Vector3(30, 1, 170)) });
		Obj("Death", null, peak + new Vector3(0, 5, 150));
		interaction_player_camera cam = Thing<interaction_player_camera>("Old Camera", "Camera", new Vector3(0, 1, 8), building);
		// The camera shares the door and first fire with the entrance and gets both Charlie
		// scripts.
		cam.door = door.gameObject; cam.fire = fires[0]; cam.charlie = charlie.GetComponent<Charlie>(); cam.charliepath = charlie.GetComponent<CharliePathing>();

		GameObject slender = Slender<SlenderMan>(peak + new Vector3(0, 1, -100));
		// Found by the name Slender gave the empty root.
		Transform arms = slender.transform.Find("TentacleController");
		for (int i = 0; i < 4; i++)
		{
			// Four tentacles 1 apart, x -1.5 to 1.5.
			GameObject t = Obj("Tentacle " + i, arms, new Vector3(i - 1.5f, 1, 0));
			Add<BoxCollider>(t);
			// Kinematic, so physics never pushes them while their colliders still count.
			Add<Rigidbody>(t).isKinematic = true;
			Add<TrailRenderer>(t);
			// The oscillator has amplitude 0.02. It and comehither start disabled.
			Add<oscillator>(t, o => o.amplitude = 0.02f).enabled = false;
			Add<comehither>(t).enabled = false;
			Add<TentacleGotcha>(t);
		}
	}
}
