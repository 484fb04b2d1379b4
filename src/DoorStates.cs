/*
 * Sets up the scene's doors and later scrambles them. Init shuffles the Door-tagged objects and,
 * in that random order, props doors open, then either barricades locked or barricaded exit doors
 * or makes them objectives. DoorsOpen and RandomizeDoors both read the array Init fills, so Init
 * must run first.
 */
using UnityEngine;
using System.Collections;

public class DoorStates : BaseScript 
{
	private interaction_player_door[] doors;
	public bool randomBlockedExits;
    public bool soundOnOpenDoors;

	public void Init()
	{
		GameObject[] doorList = SpawnController.ShuffleArrayGameObject(GameObject.FindGameObjectsWithTag("Door"));
		doors = new interaction_player_door[doorList.Length];
		bool firstExit = false;
		int exitDoors = 0;

		for(int i = 0; i < doorList.Length; i ++)
		{
			doors[i] = doorList[i].GetComponent<interaction_player_door>();

			//Interior Doors not Locked or Barricaded
			if(!doors[i].bIsBarricaded && !doors[i].bIsLocked) 
			{
				doors[i].transform.localEulerAngles = new Vector3(0f, Random.Range(doors[i].fMinClosedSwingDegrees,doors[i].fMaxOpenSwingDegrees), 0f);
			}
			//PossibleBarricade
			else if(doors[i].bExteriorDoor && randomBlockedExits)
			{
				doors[i].bIsBarricaded = true;

				// The first such exit in shuffled order stays passable; every later one stays
				// barricaded.
				if(!firstExit)
				{
					firstExit = true;
					doors[i].bIsBarricaded = false;
				}
			}
			else if(doors[i].bExteriorDoor && exitDoors < 3)
			{
				exitDoors ++;
				doors[i].bObjective = true;
				doors[i].transform.localEulerAngles = new Vector3(0f, Random.Range(doors[i].fMaxOpenSwingDegrees/2f,doors[i].fMaxOpenSwingDegrees), 0f);
				doors[i].closedSoundID = "weather" + exitDoors;
				doors[i].bIsBarricaded = false;
				// Rain volume follows how far the door is open, so a door at 60 of 90 degrees
				// plays at about 0.67.
				audioEngine.rainOutside.Play(1f * (doors[i].transform.localEulerAngles.y / doors[i].fMaxOpenSwingDegrees), doors[i].gameObject, doors[i].closedSoundID);
			}
			else if(doors[i].bExteriorDoor)
			{
				doors[i].bObjective = true;
				doors[i].bIsBarricaded = false;
			}
		}
	}

	public int DoorsOpen()
	{
		int openDoors = 0;
		foreach (interaction_player_door door in doors)
		{
			if(!door.isClosed()  &&  door.bExteriorDoor)
			{
				openDoors ++;
			}
		}
		
		return openDoors;
	}


	public void RandomizeDoors()
	{
		foreach(interaction_player_door door in doors)
		{
			// Locked interior doors are always picked and others half the time. Each is unlocked
			// and flagged barricaded, which keeps its animation loop running.
			if(!door.bExteriorDoor && (Random.value > 0.5f || door.bIsLocked))
			{
				float gateDelay = Random.Range(0f, 0.2f);
				
				door.bIsLocked = false;
				door.bIsBarricaded = true;
				
				StartCoroutine(RandomDoorAnim(door, gateDelay));
			}
		}
	}
	
	IEnumerator RandomDoorAnim(interaction_player_door door, float delay)
	{
		while(door.bIsBarricaded)
		{
			yield return new WaitForSeconds(delay);
			float randomAngle = Random.Range(door.fMinClosedSwingDegrees,door.fMaxOpenSwingDegrees);
			iTween.EaseType easeType;
			float speed;
			
			// For a door that swings from 0 to 90 degrees, any angle above 72 snaps fully open and
			// any angle below 22.5 snaps shut, both with a 1 second bounce. Angles in between ease
			// over 4 seconds.
			if(randomAngle > door.fMaxOpenSwingDegrees/1.25f)
			{
				randomAngle = door.fMaxOpenSwingDegrees;
				easeType = iTween.EaseType.easeOutBounce;
				speed = 1f;
			}
			else if(randomAngle < door.fMinClosedSwingDegrees + (door.fMaxOpenSwingDegrees-door.fMinClosedSwingDegrees)/4)
			{
				randomAngle = door.fMinClosedSwingDegrees;
				easeType = iTween.EaseType.easeOutBounce;
				speed = 1f;
			}
			else
			{
				easeType = iTween.EaseType.easeInOutExpo;
				speed = 4f;
			}
			
			door.fAutoSwingDirection = 0f;
			iTween.RotateTo(door.gameObject, iTween.Hash(
				"name", door.closedSoundID,
				"y", randomAngle,
				"islocal", true,
				"time", speed,
				"easetype", easeType,
				"oncomplete", "SlamDoor"));
			door.bIsBarricaded = false;
			yield return null;
		}
	}
}
