/*
 * Shows the slide message the first time the object named FPS enters, saving a PlayerPrefs flag so
 * it never shows again in later sessions.
 */
using UnityEngine;

public class POI_slide : MonoBehaviour
{
	private bool triggered;
	private void OnTriggerEnter(Collider other)
	{
		if (!PlayerPrefs.HasKey("Slide") && !triggered && other.name == "FPS")
		{
			PlayerPrefs.SetInt("Slide", 1);
			triggered = true;
			Game.values.gamegui.InitializeGUI("POI_slide", 5f, GUIManager.displayanimations.FADEINOUT);
		}
	}
}
