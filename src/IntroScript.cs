/*
 * Prepares each game scene. Awake makes sure a Loader object with a LoadingScreen exists. Start
 * applies saved settings and, for any level except the main menu, starts play and passes the level
 * index to SetupScene for its objectives, items and controls. When GameManager.retry is set,
 * StartFromCheckPoint runs 0.2 seconds later to restore the checkpoint state and then clears the
 * flag.
 */
using UnityEngine;
using System;

public class IntroScript : BaseScript
{
	[NonSerialized]
	public bool gamestarted;
	[NonSerialized]
	public LoadingScreen loadercache;
	
	private new void Awake ()
	{
		if(!GameObject.Find("Loader"))
		{
			// The loader is created only if nothing named Loader exists yet. It is placed far away
			// at (5000, 5000, -5000) and renamed so the Find below locates it.
			GameObject instantiated = Instantiate(Resources.Load("Prefabs/Loader", typeof(GameObject)), new Vector3(5000,5000,-5000), transform.rotation) as GameObject;
			instantiated.name = "Loader";
		}
		loadercache = GameObject.Find("Loader").GetComponent<LoadingScreen>();
		base.Awake();
	}

	void Start () 
	{
		GameManager.InitializePlayerPrefs(false);
		GameManager.ApplyGraphicsSettings();
		GameManager.ApplyAudioSettings();
		GameManager.ResetTimes(false);
		
		input_manager.Initialize();
		if(Application.loadedLevel == GameManager.lvl_mainMenu) return; //Dont do anything if loaded from loading screen
		
		// The stored value is compared with an MD5 hash of the machine name, processor count and
		// OS version. A mismatch only shows the BadAuth message, and setup continues.
		if(PlayerPrefs.GetString("UserAuthorization") != Security.CalculateMD5Hash(System.Environment.MachineName + System.Environment.ProcessorCount + System.Environment.OSVersion))
			gamegui.InitializeGUI("BadAuth", 3);
		
		GameManager.ApplyGameplaySettings();
		Resources.UnloadUnusedAssets();
		cam.SetActive(true);
		
		gamestarted = true;
		Screen.lockCursor = true;
		Time.timeScale = 1f;
		controls.TogglePlayerControls(true);
		DebugScript.DebugConsole.Print("Game Started");
		SetupScene(Application.loadedLevel);
		
		if(GameManager.retry)
		{
			Invoke("StartFromCheckPoint", 0.2f);
		}
	}
	
	public void SetupScene(int scene)
	{
		DebugScript.DebugConsole.Print("Current scene index is: " + scene);
		// The key is the loaded level index as a string, so the progress message shows only on the
		// first visit to each level.
		if(!IntToBool(PlayerPrefs.GetInt(Application.loadedLevel.ToString())))
		{
			PlayerPrefs.SetInt(Application.loadedLevel.ToString(), 1);
			gamegui.InitializeGUI("progress", 4f, GUIManager.displayanimations.FADEINOUT);
		}
		switch (scene)
		{
			case GameManager.lvl_intro:
				Invoke("DisableControls", 0.1f);
				Game.values.controls.pauseable = false;
                inventory_player_manager.RemoveItem("Key");
				ObjectiveManager.instructDoor = false;
				cam.camera.cullingMask = 2147266559;
				cam.camera.clearFlags = CameraClearFlags.Depth;
				// The loop keeps removing until no flashlight is carried, so duplicates go too.
				gamelogic.GetComponent<DoorStates>().Init();
				while (inventory_player_manager.HasItem("Flashlight")) inventory_player_manager.RemoveItem("Flashlight");
				return;
			case GameManager.lvl_forest:
				ObjectiveManager.SetObjective(ObjectiveManager.objectives.FINDCLUES);
				inventory_player_manager.AddItem("Flashlight");
				Invoke("SwitchToFlashlight", 0.5f);
				return;
			case GameManager.lvl_facility:
				Game.values.controls.pauseable = false;
				ObjectiveManager.SetObjective(ObjectiveManager.objectives.EXPLORE);
				inventory_player_manager.AddItem("Flashlight");
				return;
			case GameManager.lvl_flashback:
				ObjectiveManager.hideInstruct = false;
				ObjectiveManager.instructDoor = true;
				ObjectiveManager.playedOutsideWarn = false;
				ObjectiveManager.SetObjective(ObjectiveManager.objectives.EXPLORE);
				inventory_player_manager.AddItem("Flashlight");
				return;
			case GameManager.lvl_mountains:
				// On a retry the music is skipped, and the checkpoint restore sets up the escape
				// instead.
				if(!GameManager.retry)
					Invoke("MountainMusic", 0.2f);
				inventory_player_manager.RemoveItem("Key");
				ObjectiveManager.instructDoor = true;
				ObjectiveManager.SetObjective(ObjectiveManager.objectives.FINDKATE);
				inventory_player_manager.AddItem("Flashlight");
				return;
		}
	}

	public void SwitchToFlashlight()
	{
		flashlight.ToggleFlashlight();
	}

	public void StartFromCheckPoint()
	{
		if(Application.loadedLevel != GameManager.lvl_flashback)
		{
			if(Application.loadedLevel == GameManager.lvl_facility || Application.loadedLevel == GameManager.lvl_intro)
			{
				controls.pauseable = true;
				if(sun != null)
				{
					sun.enabled = false;
					// The sun and camera tween are switched off the same way EnterBuilding does on
					// entry; then indoor ambiance is set and the flashlight is forced on.
					GameObject.Find("Game Logic").GetComponentInChildren<camera_effects_tween>().twoWay = false;
					GameObject.Find("Game Logic").GetComponentInChildren<camera_effects_tween>().currentDistance = -1;
				}
				GameObject.Find("FPS/AmbientSounds").GetComponent<AmbientScript>().ToggleOutside(false);
				
				if(!flashlight.isOn())
				{
					flashlight.ToggleFlashlight();
				}
			}
			else if(Application.loadedLevel == GameManager.lvl_mountains)
			{
				ObjectiveManager.SetObjective(ObjectiveManager.objectives.ESCAPE);
				// The mountain checkpoint replays the collapse state: all three emitters spawn
				// their fires and fire ambiance starts.
				GameObject.Find("Fire Emitter Large").GetComponent<FirePoints>().SpawnFire();
				GameObject.Find("Fire Emitter Medium").GetComponent<FirePoints>().SpawnFire();
				GameObject.Find("Fire Emitter Small").GetComponent<FirePoints>().SpawnFire();
				GameObject.Find("Light Settings_Fire").GetComponent<camera_effects_tween>().currentDistance = -1;
				ambiance.fire = true;
				Game.values.ambiance.PlaySound();
			}

			//Change the player's position to the marker's position
			GameObject teleportMarker = GameObject.Find("Teleport");
			if(teleportMarker != null)
			{
				// The view's parent is moved, so the whole player rig lands on the marker. The
				// marker's y rotation is then passed to SetAngle along with the camera's current
				// Angle.y.
				view.transform.parent.position = teleportMarker.transform.position;

				camscript.SetAngle(teleportMarker.transform.localEulerAngles.y, camscript.Angle.y);
			}
		}
		else
		{
			if(GameManager.checkpoint)
			{
				GameObject.Find("TV").GetComponent<interaction_player_flashback>().StartTransition();
			}
		}
		
		// The flag is cleared on every path, so a later load does not restore again.
		GameManager.retry = false;
	}

	private void DisableControls()
	{
		controls.TogglePlayerControls(false);
	}

	private void MountainMusic()
	{
		audioEngine.withinsight.Play(1f, null, "", 500f);
	}
}
