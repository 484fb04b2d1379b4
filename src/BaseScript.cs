/*
 * Base class for gameplay scripts that caches shared scene references so subclasses can use them
 * without their own lookups. Awake finds fixed scene objects by name or path and stores their
 * components in protected fields. On the main menu level it returns at once, so every field stays
 * null there. Load ends any pause, blocks further pausing, resolves the loading screen once and
 * hands it the level index. Static helpers convert between bool and int for PlayerPrefs values and
 * collect objects on one layer.
 */
using UnityEngine;
using System.Collections.Generic;

public class BaseScript : MonoBehaviour
{
	// These variables get references to the game's needed components to initialize gameplay currently.
	[System.NonSerialized]
	public AudioEngine audioEngine;

	protected PlayerScript view;

	protected vp_FPSController mover;

	protected vp_FPSPlayer controller;

	protected vp_FPSCamera camscript;

	protected SlenderMan slender;

	protected Chaser chaser;

	protected GUIManager gamegui;

	protected IntroScript startgame;

	protected LoseScript endgame;

	protected Glitch glitch;

	protected Light sun;

	protected interaction_player_control interaction;

	protected inventory_player_flashlight flashlight;

	protected controls_player_manager controls;

	protected DenserFog fog;

	protected LoadingScreen loader;

	protected AmbientScript ambiance;

	protected GameObject intro;

	protected GameObject cam;

	protected GameObject wepcam;

	protected GameObject guicam;

	protected GameObject crosscam;

	protected GameObject textcam;

	protected GameObject player;

	protected GameObject gamelogic;

	protected void Awake()
	{
		// Subclasses running on the main menu level get only null references, so they must not
		// touch these fields there.
		if (Application.loadedLevel == GameManager.lvl_mainMenu)
		{
			return;
		}

		// Objects found here without a check must exist in every non-menu level; if one is
		// missing, Find returns null and the GetComponent call on it throws.
		intro = GameObject.Find("Intro");
		
		cam = GameObject.Find("FPS/Main Camera");
		
		wepcam = GameObject.Find("FPS/Main Camera/WeaponCamera");
		
		guicam = GameObject.Find("GUICam");
		
		crosscam = GameObject.Find("GUICrossCam");
		
		textcam = GameObject.Find("GUITextCam");
		
		player = GameObject.Find("FPS");
		
		gamelogic = GameObject.Find("Game Logic");

		endgame = GameObject.Find("YouLose").GetComponent<LoseScript>();
		
		flashlight = cam.GetComponentInChildren<inventory_player_flashlight>();
		
		mover = player.GetComponent<vp_FPSController>();

		controller = player.GetComponent<vp_FPSPlayer>();

		camscript = cam.GetComponent<vp_FPSCamera>();
		
		view = cam.GetComponent<PlayerScript>();
		
		interaction = cam.GetComponent<interaction_player_control>();
		
		controls = intro.GetComponent<controls_player_manager>();
		
		startgame = intro.GetComponent<IntroScript>();
		
		gamegui = textcam.GetComponent<GUIManager>();
		
		glitch = intro.GetComponent<Glitch>();
		
		fog = intro.GetComponent<DenserFog>();

		audioEngine = intro.GetComponent<AudioEngine>();

		ambiance = player.transform.FindChild("AmbientSounds").GetComponent<AmbientScript>();

		// Sun, SlenderMan and Chaser are optional, so their fields stay null in levels without
		// them; Find runs twice for each.
		if (GameObject.Find("Sun"))
		{
			sun = GameObject.Find("Sun").light;
		}

		if (GameObject.Find("SlenderMan"))
		{
			slender = GameObject.Find("SlenderMan").GetComponent<SlenderMan>();
		}
		
		if (GameObject.Find("Chaser"))
		{
			chaser = GameObject.Find("Chaser").GetComponent<Chaser>();
		}
	}
	
	public void Load(int index, LoadingScreen.loadScreens loadScreen = LoadingScreen.loadScreens.DEFAULT)
	{
		// The game is unpaused before pausing is blocked, so the level load cannot start or stay
		// in a paused state.
		controls.TogglePauseGame(false);
		controls.pauseable = false;

		// The loader is looked up only once and then cached; the IntroScript copy is used first,
		// and the "Loader" object is the fallback.
		if (loader == null)
		{
			if (startgame != null)
			{
				loader = startgame.loadercache;
			}
			else
			{
				loader = GameObject.Find("Loader").GetComponent<LoadingScreen>();
			}
		}

		// The new index is stored before loading starts, so code that reads it during the load
		// sees the target level.
		GameManager.lvl_current = index;
		loader.Load(index, loadScreen);
	}

	// This function converts a boolean to an integer
	// Used with the playerprefs as these work with float and int primitive types.
	public static int BoolToInt(bool value)
	{
		if (value)
			return 1;
		else
			return 0;
	}

	// This function converts an integer to a boolean
	// Used with the playerprefs as these work with float and int primitive types.
	public static bool IntToBool(int value)
	{
		// Only exactly 1 maps to true, so stored values such as 2 or -1 read back as false.
		if (value == 1)
			return true;
		else
			return false;
	}

	// if match == to
	public static bool IntMatchAsBool(int match, int to)
	{
		if (match == to)
			return true;
		else
			return false;
	}

	// Workaround to find all objects interacting with a specific layer
	public static GameObject[] FindGameObjectsWithLayer (int layer) 
	{
		// FindObjectsOfType returns only active objects, so inactive ones on the layer are missed,
		// and the cost grows with the scene's size.
		GameObject[] goArray = FindObjectsOfType(typeof(GameObject)) as GameObject[];
		List<GameObject> goList = new List<GameObject>();
		for (int i = 0; i < goArray.Length; i++) 
		{
			if (goArray[i].layer == layer)
			{
				goList.Add(goArray[i]);
			}
		}
		// When nothing matches, the result is null rather than an empty array, so callers must
		// check for null.
		if (goList.Count == 0) 
		{
			return null;
		}
		return goList.ToArray();
	}
}
