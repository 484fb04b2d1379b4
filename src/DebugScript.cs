using UnityEngine;

// Debug Script parse and used for debugging various states of 
// This script is meant to be placed on the intro gameobject and can be accessed via the singleton defined
// DebugScript.DebugConsole.

public class DebugScript : BaseScript
{
	public static DebugScript DebugConsole = null;
    public static bool unlockscrapbook = false;
	private bool god = false;
	private bool sprint = false;
	private bool stamina = false;

	private bool debugEnabled;

	private AstarPath astar;
	private scrapbook_manager scrapbook;

	public bool God
	{
		set { god = ToggleDebugOption(god, "God Mode: "); }
	}
	
	public bool Sprint
	{
		set { sprint = ToggleDebugOption(sprint, "Permanent Sprint: "); }
	}
	
	public bool Stamina
	{
		set { stamina = ToggleDebugOption(stamina, "Unlimited Stamina: "); }
	}

	void Awake()
	{
		// We have to find this here due to it being inactive
		scrapbook = GameObject.Find("Scrapbook Menu").GetComponent<scrapbook_manager>();

		GameObject pathObj = GameObject.Find("Pathing Network");
		if (pathObj != null)
		{
			astar = pathObj.GetComponent<AstarPath>();
		}

		// Debug state persists across sessions through the "debug" pref; a missing key reads 0,
		// i.e. off.
		enabled = BaseScript.IntToBool(PlayerPrefs.GetInt("debug"));
		debugEnabled = enabled;

		if (!debugEnabled && astar != null)
		{
			astar.logPathResults = PathLog.None;
		}

		// Singleton Pattern
		if (DebugConsole)
		{
			Debug.LogWarning("Warning: Only one instance of DebugConsole is allowed");
			return;
		}
		
		DebugConsole = this;
		
		// Continue Initializing Program

        base.Awake();
    }

	private bool ToggleDebugOption(bool option, string message)
	{
		// Setters ignore the assigned value: each set flips the flag when debug is on and keeps it
		// otherwise.
		if (isEnabled())
		{
			Print(message + !option);
			return !option;
		}
		else
		{
			Print(message + option);
			return option;
		}
	}

	// Command Function 1
	public void ToggleDebug()
	{
		// After the seventh llama message, debug can no longer be toggled for the rest of this
		// instance's life.
		if (llamai >= 7)
		{
			Print("Hahaha...who's a llama now?", true);
			return;
		}

		// enabled also gates Update, so turning debug off stops the god, sprint and stamina
		// overrides.
		enabled = !enabled;
		Print("Debug: " + enabled);
		debugEnabled = enabled;

		if (!debugEnabled && astar != null)
		{
			astar.logPathResults = PathLog.None;
		}
		else if (astar != null)
		{
			astar.logPathResults = PathLog.Normal;
		}

		Print("Debug: " + enabled);
		PlayerPrefs.SetInt("debug", BaseScript.BoolToInt(debugEnabled));
	}

	// Command Function 2
	public void MasterCheat()
	{
		if (!isEnabled(true))
			return;

		// Because setters only flip, the negations here have no effect; each option simply
		// toggles.
		Stamina = !stamina;
		Sprint = !sprint;
		God = !god;
		unlockscrapbook = !unlockscrapbook;
	}

	// Command Function 3
	public void UnlockScenes()
	{
		if (!isEnabled(true))
			return;

		// Scene unlocks are stored under the level index as the key, covering levels 4 to 8, then
		// the menu level 3 reloads.
		PlayerPrefs.SetInt(4.ToString(), 1);
		PlayerPrefs.SetInt(5.ToString(), 1);
		PlayerPrefs.SetInt(6.ToString(), 1);
		PlayerPrefs.SetInt(7.ToString(), 1);
		PlayerPrefs.SetInt(8.ToString(), 1);
		LoadScene(3);
		Print("All Scenes Unlocked");
	}

	// Command Function 3
	public void LockScenes()
	{
		if (!isEnabled(true))
			return;

		PlayerPrefs.SetInt(4.ToString(), 0);
		PlayerPrefs.SetInt(5.ToString(), 0);
		PlayerPrefs.SetInt(6.ToString(), 0);
		PlayerPrefs.SetInt(7.ToString(), 0);
		PlayerPrefs.SetInt(8.ToString(), 0);
		LoadScene(3);
		Print("All Scenes Locked");
	}

	// Command Function 4
	public void ResetPrefs()
	{
		if (!isEnabled(true))
			return;

		PlayerPrefs.DeleteAll();
		Print("Player Prefs Reset");
	}

	// Command Function 5
	public void AddProgress()
	{
		// Progress is capped at necessaryprogress; further calls only print the current count.
		if (view.progress < view.necessaryprogress)
			view.ProgressChange(view.progress + 1, 99);

		Print("Player has achieved " + view.progress + " of " + view.necessaryprogress +
			"objectives.");
	}

	// Command Function 6
	public void FullProgress()
	{
		// Unlike the other cheats, this and AddProgress run without the debug check.
		view.ProgressChange(view.necessaryprogress, 99);
		
		Print("Player has achieved " + view.progress + " of " + view.necessaryprogress +
			"objectives.");
	}

	// Command Function 7
	// Loads current/given scene with possible/capable checks in place.
	public void LoadScene(int index = -1)
	{
		if (index == -1)
			index = Application.loadedLevel;

		Print("Loading level index: " + index);

		Load(index);
	}

	// Command Function 8
	public void Now()
	{
		Print(System.DateTime.Now);
	}

	// Command Function 9
	public void ShowFPS()
	{
		if (GameObject.Find("Loader"))
		{
			FramesPerSecond fpsscript = GameObject.Find("Loader").GetComponent<FramesPerSecond>();
			fpsscript.enabled = !fpsscript.enabled;
			Print("FPS Display: " + fpsscript.enabled);
		}
		else
		{
			Print("No FPS Component attached right now");
		}
	}

	// Helper function to determine whether or not this script should even process
	// any inputs.
	public void Print(object output, bool force = false)
	{
		// Output is suppressed unless debug is on or force is set, so the llama taunt always
		// shows.
		if (!isEnabled(false) && !force)
			return;
		
		print(output);
	}

	private bool isEnabled(bool displayerr = true)
	{
		if (debugEnabled)
		{
			return true;
		}
		else
		{
			if (displayerr)
				print("Debug is not enabled. Use \"toggledebug\" to initiate debug commands and logging.");

			return false;
		}
	}
	
	// Update is called once per frame
	void Update()
	{
		// Overrides are reapplied every frame so gameplay cannot drain them while active.
		if (god)
			view.Sanity = 100f;
		
		if (sprint)
			view.Scared = 20;
		
		if (stamina)
			view.Stamina = 100f;
	}

	// Command Function 10
	public void SavePlayerPosition()
	{
		if (!isEnabled(true))
			return;

		GameObject game = GameObject.Find("FPS");
		PlayerPrefs.SetFloat("DEBUG_X", game.transform.position.x);
		PlayerPrefs.SetFloat("DEBUG_Y", game.transform.position.y);
		PlayerPrefs.SetFloat("DEBUG_Z", game.transform.position.z);

		Print("Saved");
	}

	// Command Function 11
	public void RestorePlayerPosition()
	{
		if (!isEnabled(true))
			return;

		// Only the X key is checked; Y and Z are assumed to have been saved alongside it.
		if (PlayerPrefs.HasKey("DEBUG_X"))
		{
			Vector3 pos = new Vector3(
				PlayerPrefs.GetFloat("DEBUG_X"), 
				PlayerPrefs.GetFloat("DEBUG_Y"), 
				PlayerPrefs.GetFloat("DEBUG_Z"));

			GameObject game = GameObject.Find("FPS");
			game.transform.position = pos;
			Print("Loaded");
		}
	}
	
	// Command Function 12
	public void UnlockScrapbook()
	{
		if (!isEnabled(true))
			return;

		unlockscrapbook = true;
		// Re-running the scrapbook Awake makes it pick up the unlock flag just set.
		scrapbook.Awake();
		Print("Unlocked all Scrapbook items");
	}
	
	// Command Function 13
	public void ResetScrapbook()
	{
		if (!isEnabled(true))
			return;

		unlockscrapbook = false;
		Object[] list = Resources.LoadAll("Prefabs/Collectable", typeof(GameObject));
		
		for (int i = 0; i < list.Length; i++)
		{
			// Each collectable's pref key is its prefab name without the "(Clone)" suffix,
			// matching instanced names; the readers test only whether the key exists.
			PlayerPrefs.DeleteKey(list[i].name.Replace("(Clone)", string.Empty));
		}
		Print("Reset the Scrapbook");
	}

	// Command Function 666
	int llamai;
	public void IamaLlama()
	{
		llamai++;
		switch (llamai)
		{
			case 1:
				Print("No you aren't.");
				break;
			
			case 2:
				Print("No you aren't, stop lying.");
				break;

			case 3:
				Print("Clearly you aren't you're typing 'iamallama' and that requires fingers.");
				break;
			
			case 4:
				Print("I'm going to make Slender's AI harder, just to spite you.");
				break;

			case 5:
				Print("Okay, maybe I won't this time, but next patch I definitely will.");
				break;

			case 6:
				Print("I'm going to laugh up here from the console the next time you die.");
				break;

			case 7:
				Print("I've had enough of this, good luck trying to enter your precious cheat codes.");
				// Zeroed so ToggleDebug passes its llama check and turns debug off if it is on, then
				// set to 7 to lock it.
				llamai = 0;

				if (enabled) ToggleDebug();
				llamai = 7;
				break;

			default: // Troll
				Print("Hahahaha");
				break;
		}
	}
}
