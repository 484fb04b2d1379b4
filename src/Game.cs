/*
 * Gathers references to the level's player, cameras, interface and logic objects once in Awake,
 * finding each by name or hierarchy path. It then publishes the instance as the static values, so
 * other scripts read them through Game.values. Load hands level changes to a LoadingScreen, and
 * the static helpers convert between bool and 0/1 integers.
 */
using UnityEngine;

public class Game : MonoBehaviour
{
	//MAIN USABLE COMPONENTS
	public static Game values;
	//EXTERNAL COMPONENTS
	//Dynamic allocation of external components within scene
	[System.NonSerialized] public AudioEngine audioEngine;
	//LOCAL COMPONENTS
	//Dynamic allocation of local components within object
	[System.NonSerialized] public vp_FPSController mover;
	[System.NonSerialized] public PlayerScript view;
	[System.NonSerialized] public vp_FPSPlayer controller;
	[System.NonSerialized] public vp_FPSCamera camscript;
	//SCRIPTS
	[System.NonSerialized] public SlenderMan slender;
	[System.NonSerialized] public Chaser chaser;
	[System.NonSerialized] public GUIManager gamegui; 
	[System.NonSerialized] public IntroScript startgame;
	[System.NonSerialized] public LoseScript endgame;
	[System.NonSerialized] public Glitch glitch;
	[System.NonSerialized] public Light sun;
	[System.NonSerialized] public interaction_player_control interaction;
	[System.NonSerialized] public inventory_player_flashlight flashlight;
	[System.NonSerialized] public controls_player_manager controls;
	[System.NonSerialized] public DenserFog fog;
	[System.NonSerialized] public LoadingScreen loader;
	[System.NonSerialized] public AmbientScript ambiance;
	//GAMEOBJECTS
	[System.NonSerialized] public GameObject intro;
	[System.NonSerialized] public GameObject cam;
	[System.NonSerialized] public GameObject wepcam;
	[System.NonSerialized] public GameObject guicam;
	[System.NonSerialized] public GameObject crosscam;
	[System.NonSerialized] public GameObject textcam;
	[System.NonSerialized] public GameObject player;
	[System.NonSerialized] public GameObject gamelogic;
	
	public void Awake(){
		// On the main menu every field stays null and this instance does not assign values.
		if (Application.loadedLevel == GameManager.lvl_mainMenu){
			return;
		}
		//SINGLETONS
		intro = GameObject.Find("Intro");
		cam = GameObject.Find("FPS/Main Camera");
		wepcam = GameObject.Find("FPS/Main Camera/WeaponCamera");
		guicam = GameObject.Find("GUICam");	
		crosscam = GameObject.Find("GUICrossCam");
		textcam = GameObject.Find("GUITextCam");
		player = GameObject.Find("FPS");
		gamelogic = GameObject.Find("Game Logic");
		endgame = GameObject.Find("YouLose").GetComponent<LoseScript>();
		// These lookups search the camera, player and intro objects found above, so those paths
		// must resolve first.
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
		// Sun, SlenderMan and Chaser are optional: when they are absent their fields stay null, so
		// users must check them.
		if (GameObject.Find("Sun")){
			sun = GameObject.Find("Sun").light;
		}
		if (GameObject.Find("SlenderMan")){	
			slender = GameObject.Find("SlenderMan").GetComponent<SlenderMan>();
		}
		if (GameObject.Find("Chaser")){
			chaser = GameObject.Find("Chaser").GetComponent<Chaser>();	
		}
		//SINGLETON HOLDER
		//Assigned all preceding components to this script instance
		values = this;
	}
	public void Load(int index, LoadingScreen.loadScreens loadScreen = LoadingScreen.loadScreens.DEFAULT){
		controls.TogglePauseGame(false);
		controls.pauseable = false;
		// The loader is resolved once and cached for later calls. The intro's cached LoadingScreen
		// is preferred, and the object named Loader is searched only when no IntroScript was
		// found.
		if (loader == null){
			if (startgame!=null){
				loader = startgame.loadercache;
			}else{
				loader = GameObject.Find("Loader").GetComponent<LoadingScreen>();
			}
		}			
		// Recorded before loading starts, so lvl_current already holds the target index while the
		// loader runs.
		GameManager.lvl_current = index;
		loader.Load(index,loadScreen);
	}
	//BOOLEAN CONVERSION FUNCTIONS
	public static int BoolToInt (bool value) 
	{
		if (value) {
			return 1;
		} else {
			return 0;
		}
	}
	public static bool IntToBool (int value) 
	{
		// Only exactly 1 gives true; any other value, such as 2 or -1, gives false.
		if (value == 1) {
			return true;
		} else {
			return false;
		}
	}
	/// <summary>
	/// True when both integers are equal, e.g. (3, 3) but not (3, 4).
	/// </summary>
	public static bool IntMatchAsBool (int match, int to) 
	{
		if (match == to) {
			return true;
		} else {
			return false;
		}
	}
}
