/*
 * Activates the object named "House", found once at Awake, when anything enters this trigger.
 */
using UnityEngine;

public class EnterShack : MonoBehaviour {
	
	GameObject house;
	
	void Awake () {
		house = GameObject.Find("House");
	}
	
	void OnTriggerEnter () {
		house.SetActive(true);
		enabled = false;
	}
}
