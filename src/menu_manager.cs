using UnityEngine;

// Singleton Semi-static script for switching between menus and gameObjects in Main_Menu.
// DEPENDENCIES: 	GameManager.cs, 
//					Game.cs
// PLACE THIS SCRIPT CONTAINING GAMEOBJECT ON THE "Menu GameObject"

public class menu_manager : MonoBehaviour
{
	public enum menus
	{
		MAIN,
		STAGE,
		OPTIONS_GAMEPLAY,
		OPTIONS_GRAPHICS,
		OPTIONS_AUDIO,
		EXTRAS_SCRAPBOOK,
		EXTRAS_STATS,
		CREDITS,
		OPTIONS_BINDINGS
	}

	public AudioSource flashlight;

	public GameObject activeMenu; // set by the program, not designer

	GameObject mainMenu;

	GameObject stageMenu;

	GameObject gameplayMenu;

	GameObject graphicsMenu;

	GameObject audioMenu;

	GameObject statsMenu;

	GameObject scrapBookMenu;

	GameObject bindingsMenu;

	TentacleSpinGUI twirls;

	// The frame in which the pause enabled this component: the key press that paused is not taken again.
	int enabledFrame = -1;

	// Use this for initialization
	void Start()
	{
		// from Main Menu GameObject, set each menu child to its own gameobject reference

		// Referencing the Main Menu GameObject
		mainMenu = GameObject.Find("Main Menu");
		statsMenu = GameObject.Find("Stats Menu");
		scrapBookMenu = GameObject.Find("Scrapbook Menu");
		stageMenu = GameObject.Find("Stage Menu");
		gameplayMenu = GameObject.Find("Gameplay Menu");
		graphicsMenu = GameObject.Find("Graphics Menu");
		audioMenu = GameObject.Find("Audio Menu");
		bindingsMenu = GameObject.Find("KeyBindings Menu");

		twirls = GetComponent<TentacleSpinGUI>();

		Screen.lockCursor = false; // much needed, Unity traumatizes the cursor within the menu

		activeMenu = mainMenu;

		// Make sure Main Menu is the only active menu at time of loading.
		SetActiveMenus(stageMenu, false);
		SetActiveMenus(gameplayMenu, false);
		SetActiveMenus(graphicsMenu, false);
		SetActiveMenus(audioMenu, false);
		SetActiveMenus(statsMenu, false);
		SetActiveMenus(scrapBookMenu, false);
		SetActiveMenus(bindingsMenu, false);

		// OnGUI runs only while enabled: the title menu keeps it on for the menu key, and in a
		// level the pause turns it on.
		enabled = Application.loadedLevel == GameManager.lvl_mainMenu;
	}
	
	void OnEnable()
	{
		enabledFrame = Time.frameCount;
	}

	// Handles the menu key
	public void OnGUI()
	{
		// KeyDown filtering stops it firing once per GUI event pass.
		if (Event.current.type == EventType.KeyDown &&
			input_manager.MenuKeyDown() && Time.frameCount != enabledFrame)
		{
			if (activeMenu == mainMenu)
			{
				// If the game is paused, resume it
				if (Game.values != null && Game.values.controls != null && Game.values.controls.isPaused())
				{
					Game.values.controls.TogglePauseGame(false);
				}
			}
			else
			{
				// Returns to main
				SwitchMenu(menus.MAIN);
			}
		}
	}

	// Function that switches between menus
	// for easy use mostly by GameObject buttons located withing menus.
	public void SwitchMenu(menus menuType)
	{
		// Reset GUI Notifications
		if (Game.values != null)
			Game.values.gamegui.Reset();
		
		// Apply switching menu options here
		if (activeMenu == gameplayMenu)
		{
			GameManager.ApplyGameplaySettings();
		}
		else if (activeMenu == graphicsMenu)
		{
			GameManager.ApplyGraphicsSettings();
		}
		else if (activeMenu == audioMenu)
		{
			GameManager.ApplyAudioSettings();
		}
		else if (activeMenu == bindingsMenu)
		{
			input_manager.Initialize();
		}

		GameObject menu = null;

		switch (menuType)
		{
			case menus.MAIN:
				if (Game.values != null)
					Game.values.gamegui.InitializeGUI("minorobjective", 3f, 
						GUIManager.displayanimations.NONE);
				menu = mainMenu;
				break;

			case menus.STAGE:
				menu = stageMenu;
				break;

			case menus.OPTIONS_GAMEPLAY:
				menu = gameplayMenu;
				break;

			case menus.OPTIONS_GRAPHICS:
				menu = graphicsMenu;
				break;

			case menus.OPTIONS_AUDIO:
				menu = audioMenu;
				break;

			case menus.EXTRAS_SCRAPBOOK:
				menu = scrapBookMenu;
				break;

			case menus.EXTRAS_STATS:
				menu = statsMenu;
				break;
			
			case menus.OPTIONS_BINDINGS:
				menu = bindingsMenu;
				break;

			default:
				menu = mainMenu;
				break;
		}

		// Choosing the menu already shown does nothing: no sound, no tween, no camera toggle.
		if (menu != activeMenu)
		{
			if (flashlight != null)
			{
				flashlight.Play();
			}
			else
			{
				// With no flashlight source assigned this relies on Game.values existing; in a
				// scene without it this line throws.
				Game.values.audioEngine.flashlight.Play(1f, null, string.Empty, 500f);
			}
			
			// The new menu is shown before the old one is hidden, and activeMenu is updated last
			// so the hide call targets the old menu.
			SetActiveMenus(menu, true);
			SetActiveMenus(activeMenu, false);
			
			activeMenu = menu;

			// The slide-in tween and twirls only run in level index 3; the main menu itself never
			// slides.
			if (activeMenu != mainMenu && Application.loadedLevel == GameManager.lvl_mainMenu)
			{
				iTween.MoveFrom(activeMenu, iTween.Hash(
					"position", activeMenu.transform.localPosition + new Vector3(-1f, 0f, 0f), 
					"islocal", true,
					"time", 0.5f));

				if (twirls != null)
				{
					twirls.ToggleTwirls(true);
				}
			}
			else if (twirls != null)
			{
				twirls.ToggleTwirls(false);
			}

			// Stupid fix because the Camera stops rendering after a while or after going to a menu
			if (Game.values != null)
			{
				// Disabling then re-enabling the camera in the same frame forces it to resume
				// rendering.
				Game.values.cam.camera.enabled = false;
				Game.values.cam.camera.enabled = true;
			}
		}
	}

	// Activates or deactivates the given menu, if it exists.
	private void SetActiveMenus(GameObject menu, bool isactive)
	{
		// Menus not found by name in Start stay null and are silently skipped.
		if (menu != null)
		{
			DebugScript.DebugConsole.Print(menu);
			menu.SetActive(isactive);
		}
	}
}
