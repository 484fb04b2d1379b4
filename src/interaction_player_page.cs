using UnityEngine;

public class interaction_player_page : interaction_player_object 
{
	SpawnController spawnController;
	gameObjectOnOff cleanup;
	
	private void Awake()
	{
		base.Awake();
		spawnController = GameObject.Find("Game Logic").GetComponentInChildren<SpawnController>();
		cleanup = GameObject.Find("Game Logic").GetComponentInChildren<gameObjectOnOff>();
	}
	
	private void OnEnable()
	{
		cHighlightColor = cObjectiveColor;
		this._ObjectClicked = new ObjectClickedEvent(OnObjectClicked);
	}
	
	/// <summary>
	/// Progress is raised before the pickup, so the checks below see the new count.
	/// </summary>
	private void OnObjectClicked( bool pbClicked)
	{
		if (pbClicked)
		{
			audioEngine.pagePickup.Play(1);
			
			slender.willbeEnabled = true; //When the player first equips a page, a variable goes on.
			view.ProgressChange(view.progress + 1, view.level - 1);
			
			gamegui.InitializeGUI("page", 3f, GUIManager.displayanimations.FADEINOUT);
				
			pickupObject("Page");
			//evergreen states for the objective, maybe work on dynamic looks and sounds?
			if (view.progress < view.necessaryprogress)
			{
				// First page: set the objective, close the gate and enable slender after 10 to 30
				// seconds.
				if (view.progress <= 1)
				{
					ObjectiveManager.SetObjective(ObjectiveManager.objectives.FINDPAGES,false);
					cleanup.ToggleGameObjects(false);
					spawnController.CloseGate();
					Invoke("EnableSlender", Random.Range(10f, 30f));
				}
				else if (view.progress <= 2)
				{
					// Second page cancels the pending delayed enable and enables slender right
					// away.
					foreach (interaction_player_page page in FindObjectsOfType(typeof(interaction_player_page)))
						page.CancelInvoke("EnableSlender");
					slender.isEnabled(true);
				}
			}
			else
			{ //Secondary player stuff
				// Last page: thinner fog, a wider spawn range and a forced appearance 8 to 12
				// seconds later.
				fog.targetfog = 0.01f; //Make the fog real thin (the default one)
				if (view.cansee == true) //It it has seen you, glitch him out.
					glitch.GlitchEffect(0.12f,100);
				//increase the size of the spawning player region
				view.minrange = 3f;
				view.maxrange = 6f;
				slender.isEnabled(false); //You really should run now.
				//Schedule the agent to be activated in shortly
				Invoke("FinalAppearance",Random.Range(8,12));
				audioEngine.music4.Stop();
			}
		}
	}
	
	/// <summary>
	/// Hides the page but keeps it alive, unlike the base pickup, because Invoke calls on this
	/// object are still pending.
	/// </summary>
	void pickupObject(string psItem) 
	{
		DebugScript.DebugConsole.Print("~Added "+psItem+" to Inventory.");
		inventory_player_manager.AddItem(psItem);
		//Vanish it:
		renderer.enabled = false;
		transform.position = view.transform.position + new Vector3(0,-100,0);
		playerUnClicked();
	}
	
	void EnableSlender()
	{
		slender.isEnabled(true);
	}
	
	void FinalAppearance()
	{
		slender.isEnabled(true);
		slender.CalculateMove(2); //put him down to maximum level!
		view.caught = true;
		Destroy(this.gameObject); //destroy!!!
	}
}
