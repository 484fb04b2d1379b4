/*
 * Plays random scare effects around the house. SpawnEffect skips half the time when canBeSilent is
 * set, and otherwise schedules AddEffect. AddEffect picks an effect 0 to 3 (piano, radio, chimes
 * or door knocks) that is not already recorded in activeEffects, then starts it. RemoveEffect
 * stops the sound for a given effect number.
 */
using UnityEngine;
using System.Collections.Generic;

public class MessWithPlayer : MonoBehaviour {
	
	public GameObject piano;
	public GameObject radio;
	
	public GameObject[] largeKnockdowns,
		smallKnockdowns,
		doors,
		chimes;
	
	List<int> activeEffects;
	
	interaction_player_radio radioscript;
	
	void Start () {
		activeEffects = new List<int>();
		radioscript = radio.GetComponent<interaction_player_radio>();
	}
	
	public void SpawnEffect (bool canBeSilent = true) {
		if (canBeSilent && Random.value > 0.5f)
			return;
		
		// The integer overload gives a delay of 1 to 9 whole seconds.
		Invoke("AddEffect", Random.Range(1, 10));
	}
	
	public void AddEffect () {
		int effect;
		int count = 0;
		
		do {
			// The integer range yields 0 to 3, so cases 4 and 5 are never chosen here.
			effect = Random.Range(0, 4);
			count++;
			// After ten tries, chimes (2) is used even if it is already active.
			if (count > 10) {
				effect = 2;
				break;
			}
		} while (EffectIsActive(effect));
		
		// Recorded even on the fallback, so the list can hold 2 more than once.
		activeEffects.Add(effect);
		
		switch (effect) {
			case 0: //piano
				Game.values.audioEngine.jarringpiano.Play(1, piano, "", 500);
				break;
			case 1: // radio
				if (!radioscript.on) {
					radioscript.OnObjectClicked(true);
				}
				break;
			case 2: // chimes
				// Shuffling reassigns the field, so chimes[0] is a random chime object.
				chimes = SpawnController.ShuffleArrayGameObject(chimes);
				Game.values.audioEngine.jarringchimes.Play(0.7f, chimes[0], "", 500);
				break;
			case 3: // doors 
				// The knocking starts after 0 to 4 whole seconds.
				Invoke("Doors", Random.Range(0, 5));
				break;
			case 4: // knock large
				
				break;
			case 5: // knock small
				
				break;
		}
	}
	
	public void RemoveEffect (int i) {
		switch (i) {
			case 0: //piano
				Game.values.audioEngine.jarringpiano.Stop("");
				Game.values.audioEngine.jarringpianohit.Play(1, piano, "", 500);
				break;
			case 1: // radio
				if (radioscript.on) {
					radioscript.OnObjectClicked(true);
				}
				break;
			case 2: // chimes
				Game.values.audioEngine.jarringchimes.Stop("");
				break;
			case 3: // doors 
				Game.values.audioEngine.jarringknock.Stop("");
				break;
			case 4: // knock large
				
				break;
			case 5: // knock small
				
				break;
		}
	}
	
	public bool EffectIsActive (int i) {
		foreach (int effect in activeEffects) {
			if (effect == i) return true;
		}
		return false;
	}
	
	public void Doors () {
		Game.values.audioEngine.jarringknock.Play(1, doors[Random.Range(0, doors.Length)], "", 500);
		
		// Each knock has a 50% chance of scheduling another 3 to 5 seconds later, which averages
		// two knocks per chain.
		if (Random.value > 0.5f)
			Invoke("Doors", Random.Range(3, 6));
	}
}
