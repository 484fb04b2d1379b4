/*
 * When the player enters, this stops a playing jarring piano and plays its hit. Otherwise it plays
 * the hit once, with a 90% chance on each entry until it has played.
 */
using UnityEngine;

public class KillPiano : MonoBehaviour {
	
	bool played = false;
	
	void OnTriggerEnter (Collider other) {
		if (other.gameObject == Game.values.player) {
			if (Game.values.audioEngine.jarringpiano.isPlaying("")) {
				Game.values.audioEngine.jarringpiano.Stop("");
				Game.values.audioEngine.jarringpianohit.Play(1, gameObject, "", 500);
			} else if (Random.value > 0.1f && !played) {
				played = true;
				Game.values.audioEngine.jarringpianohit.Play(1, gameObject, "", 500);
			}
		}
	}
}
