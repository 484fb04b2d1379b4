/*
 * Starts the shared AudioEngine's lake sound when this object starts.
 */
using UnityEngine;

public class WaterZone : MonoBehaviour {

void Start () {
		Game.values.audioEngine.lake.Play(0.5f, gameObject);
	}
}
