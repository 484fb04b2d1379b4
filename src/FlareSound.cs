/*
 * Plays the flare sound once at Start, on this object, under id "flare".
 */
using UnityEngine;

public class FlareSound : MonoBehaviour {
	void Start () {
		Game.values.audioEngine.flare.Play(1, gameObject, "flare", 50);
	}
}
