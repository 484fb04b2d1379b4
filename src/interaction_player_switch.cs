/*
 * Handles a generator switch that the player activates as part of a multi-switch objective,
 * counted through view.progress. A click bumps progress (in hardcore mode only after spending a
 * gas canister) and picks an effect by the count. The first switch spawns the remaining switches
 * and gas canisters at shuffled spawn points and opens the facility doors. The second and third
 * bring the chaser in, and later ones alert it. Every activation plays the generator sound and
 * schedules the room lights and this switch's green lights. Copies made by SpawnSwitches run the
 * same script.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class interaction_player_switch : interaction_player_object
{
	public Light consolelight;
	public GameObject gascanister;
	
	private ElevatorScript elevator;
    private Light[] generatorLights;
    private SlidingDoors[] doors;
    private ClosingDoor closingDoor;
    
    private LightsOn lightson;

    private GameObject generator;

    void Awake()
    {
      base.Awake();
      
      GameObject facility = GameObject.Find("Facility");
      doors = facility.GetComponentsInChildren<SlidingDoors>();
      closingDoor = facility.GetComponentInChildren<ClosingDoor>();
    }
    
	void OnEnable ()
	{
		cHighlightColor = cInteractableColor;
		
		generator = GameObject.Find("Generator");
		lightson = GameObject.Find("Triggers").GetComponent<LightsOn>();
		elevator = GameObject.Find("Elevator").GetComponent<ElevatorScript>();
		
		generatorLights = transform.GetComponentsInChildren<Light>();
        _ObjectClicked = new ObjectClickedEvent(OnObjectClicked);
	}

	// Use this for initialization
	void Start () 
    {
        // Cleanup runs 0.2 s after Start. Outside hardcore mode it removes every gas can spawn
        // point and canister, since only hardcore clicks ask for fuel.
        Invoke("DestroyCans", .2f);
	}

  private void DestroyCans()
  {
    if (!GameManager.isHardcore())
    {
      GameObject[] gascans = GameObject.FindGameObjectsWithTag("GasCanSpawn");
	  
      foreach (GameObject one in gascans)
        Destroy(one);
		
	  GameObject[] existingcans = GameObject.FindGameObjectsWithTag("GasCanister");
      foreach (GameObject one in existingcans)
        Destroy(one);
    }
  }

	void OnObjectClicked(bool pbClicked)
    {
      if (pbClicked && bHighlightable)
      {

        if (GameManager.isHardcore())
        {
          if (inventory_player_manager.HasHowMany("Gas Canister") == 0)
          {
            gamegui.InitializeGUI("gascanistermissing", 3f, GUIManager.displayanimations.FADEINOUT);
            return;
          }
          else
          {
            inventory_player_manager.RemoveItem("Gas Canister");
            gamegui.InitializeGUI("gascanremove", 3f, GUIManager.displayanimations.FADEINOUT);
          }
        }

		// Cleared so the same switch can't be counted twice.
		bHighlightable = false;
		
		view.toolongtimer = 15000;
	    view.progress++;

		gamegui.InitializeGUI("switch", 3f, GUIManager.displayanimations.FADEINOUT);
	    
		// progress was just incremented, so a value of 1 means this is the first switch used in
		// the level.
		if (view.progress <= 1)
		{
		  ObjectiveManager.SetObjective(ObjectiveManager.objectives.ACTIVATEGENERATORS, false);
		  
		  consolelight.enabled = true;
		  
		  SpawnSwitches();
          closingDoor.transform.localEulerAngles = new Vector3(closingDoor.transform.localEulerAngles.x, closingDoor.closedDegrees, closingDoor.transform.localEulerAngles.z);
		  StartCoroutine(OpenDoors());
		}
		
		else if (view.progress <= 2)
		{
			view.level = 2;
          if (!chaser.enabled)
          {
            // The chaser arrives 10 to 25 seconds after the second switch, unless the third switch
            // is used first.
            Invoke("EnableChaser", UnityEngine.Random.Range(10f, 25f));
          }
        }
		else if (view.progress <= 3)
        {
          if (!chaser.enabled)
          {
            // The second switch's pending EnableChaser is on its own copy.
            foreach (interaction_player_switch one in FindObjectsOfType(typeof(interaction_player_switch)))
              one.CancelInvoke("EnableChaser");
            EnableChaser();
          }
        }
		else
		{
			chaser.SetState(Chaser.aistates.ALERTED);
		}
		
        audioEngine.generator.Play(1f, this.gameObject);
      	
		lightson.Invoke("TurnLightsOn", 2.0f);

		Invoke("EnableSwitch", .5f);
      }
    }

    private void EnableChaser()
    {
      chaser.isEnabled(true);
    }

    private void EnableSwitch()
    {
        foreach (Light one in generatorLights)
          one.color = Color.green;
        
        elevator.SetElevatorLights();
    }

    private void SpawnSwitches()
    {
      // Clones the generator at shuffled Spawn points until necessaryprogress - 1 copies exist.
      // With necessaryprogress 4, that gives 3 new switches besides this one.
      int amount = 0;
      foreach(GameObject one in SpawnController.ShuffleArrayGameObject(GameObject.FindGameObjectsWithTag("Spawn")))
      {
        if (one != null)
        {
          amount++;
		  // The copy is made after this switch was used, so it is made usable again.
		  (Instantiate(generator, one.transform.position, one.transform.rotation) as GameObject).GetComponent<interaction_player_switch>().bHighlightable = true;
		  
          Destroy(one);
			if (amount >= (view.necessaryprogress - 1)) break;
          // Spawn points within 50 units of a chosen one are dropped, which spreads the switches
          // out. Destroy is deferred, so the chosen point still turns up in this search and is
          // skipped by the identity check.
          foreach (GameObject second in GameObject.FindGameObjectsWithTag("Spawn"))
          {
            // Removed at once, so the outer loop skips it.
            if (second != one && Vector3.Distance(second.transform.position, one.transform.position) < 50)
            {
              DestroyImmediate(second);
            }
          }
        }
      }

		// Fewer copies than needed means the distance pruning left too few points.
		if(amount < (view.necessaryprogress - 1))
			Debug.LogError("Error: Too many generator spawns were destroyed by distance calculation");

      // Any Spawn markers that were not used are removed.
      GameObject[] gameObj = GameObject.FindGameObjectsWithTag("Spawn");

      foreach (GameObject o in gameObj)
        Destroy(o);

      if (GameManager.isHardcore())
      {
        // canIndex starts at 1, so the first necessaryprogress - 1 shuffled can points get a
        // canister (3 when necessaryprogress is 4), and the rest are only removed.
        int canIndex = 1;
        GameObject[] gameObj2 = SpawnController.ShuffleArrayGameObject(GameObject.FindGameObjectsWithTag("GasCanSpawn"));
        foreach (GameObject o in gameObj2)
        {
          if (canIndex >= view.necessaryprogress)
          {
            Destroy(o);
            canIndex++;
            continue;
          }
		  
          Instantiate(gascanister, o.transform.position, o.transform.rotation);
          Destroy(o);

          canIndex++;
        }
      }
    }

    /// <summary>
    /// Opens the facility doors one after another, each with its sliding-door sound and a random
    /// 0.5 to 1 second gap before the next.
    /// </summary>
    private IEnumerator OpenDoors(int i = 0)
    {
        while (i < doors.Length)
        {
          audioEngine.slidingDoor.Play(UnityEngine.Random.Range(0.5f, 1.0f), doors[i].gameObject, string.Empty, 500f);
          doors[i].OpenDoor();
          i++;
          yield return new WaitForSeconds(UnityEngine.Random.Range(0.5f, 1.0f));
        }
    }
}
