/*
 * Shows the swingset message once per object lifetime when the object named FPS enters, and
 * nothing is saved between sessions.
 */
using UnityEngine;

public class POI_swingset : MonoBehaviour
{
	private bool triggered;
	private void OnTriggerEnter(Collider other)
	{
		if (!triggered && other.name == "FPS")
		{
			triggered = true;
			Game.values.gamegui.InitializeGUI("POI_swingset", 5f, GUIManager.displayanimations.FADEINOUT);
		}
	}
}
