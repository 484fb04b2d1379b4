/*
 * Registers a click handler and the objective highlight colour when enabled. A click plays the
 * pickup sound, picks up the "Gas Canister" item and shows the pickup message for three seconds.
 */
using UnityEngine;

public class interaction_player_canister : interaction_player_object
{
	void OnEnable()
	{
		cHighlightColor = cObjectiveColor;
		_ObjectClicked = OnObjectClicked;
	}
	
	
	void OnObjectClicked(bool pbClicked)
	{
		if (pbClicked)
		{
			audioEngine.pickup.Play();
			pickupObject("Gas Canister");
			
			gamegui.InitializeGUI("gascanisterpickup", 3f, GUIManager.displayanimations.FADEINOUT);
		}
	}
}
