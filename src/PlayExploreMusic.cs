/*
 * Plays the isolate music when anything enters this trigger, then destroys this object so the
 * music plays only once.
 */
using UnityEngine;

public class PlayExploreMusic : MonoBehaviour {
	
	void OnTriggerEnter () {
		Game.values.audioEngine.isolate.Play(1, null, "", 500);
		Destroy(gameObject);
	}
}
