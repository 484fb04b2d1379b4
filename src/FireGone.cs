/*
 * Hides its own object the first time the player enters its trigger.
 */
using UnityEngine;

public class FireGone : MonoBehaviour {

	public GameObject fire;
	
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject == Game.values.player)
		{
			gameObject.SetActive(false);
		}
	}
}
