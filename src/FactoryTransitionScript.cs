/*
 * Loads the flashback level when the collider named "FPS" enters this trigger.
 */
using UnityEngine;

public class FactoryTransitionScript : BaseScript {
	
	void OnTriggerEnter(Collider other) {
		if (other.name == "FPS") {
			Load(GameManager.lvl_flashback, LoadingScreen.loadScreens.DEFAULT);
		}
	}
}
