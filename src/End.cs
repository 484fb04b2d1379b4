/*
 * When the player reaches this trigger, it bars the given door and slams it shut even while time
 * is paused. It also disables pausing and plays the corrupted sound, and it runs once.
 */
using UnityEngine;

public class End : MonoBehaviour
{
	public GameObject door;
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject == Game.values.player)
		{
			Game.values.audioEngine.doorSlam.Play(1f, door);
			door.GetComponent<interaction_player_door>().bIsBarricaded = true;
			iTween.RotateTo(door, iTween.Hash("y", 259, "ignoretimescale", true, "time", 1, "easetype", iTween.EaseType.easeOutBounce));
			collider.enabled = false;
			Game.values.controls.pauseable = false;
			Game.values.audioEngine.corrupted.Play();
		}
	}
}
