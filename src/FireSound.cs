/*
 * Plays the fire sound once at Start, on this object, under id "fire".
 */
using UnityEngine;

public class FireSound : MonoBehaviour {
	void Start () {
		Game.values.audioEngine.fire.Play(1, gameObject, "fire", 50);
	}
}
