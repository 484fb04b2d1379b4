/*
 * Lowers view.Sanity by one each physics step while the controller's surface name contains
 * "Terrain", and raises it by one while no surface is set.
 */
using UnityEngine;

public class DontLeaveHouse : BaseScript {
	
	void FixedUpdate () {
		if (controller.surface != null) {
			if (controller.surface.name.IndexOf("Terrain") != -1) {
				// The warning plays once, because the flag stays set in ObjectiveManager.
				if (!ObjectiveManager.playedOutsideWarn) {
					audioEngine.flashbackdontgooutside.Play(1, null, "", 500);
					ObjectiveManager.playedOutsideWarn = true;
				}
				view.Sanity -= 1;
			}
		} else {
			view.Sanity += 1;
		}
	}
}
