/*
 * Picking this up adds "Flashlight" to the inventory, destroys the object, toggles the flashlight
 * and spawns the key.
 */
using UnityEngine;

public class interaction_player_flashlight : interaction_player_object 
{
	private void OnEnable()
	{
		cHighlightColor = cObjectiveColor;
		this._ObjectClicked = new ObjectClickedEvent( OnObjectClicked );
	}
	
	private void OnObjectClicked( bool pbClicked )
	{
		if (pbClicked)
		{
			pickupObject("Flashlight");
			flashlight.ToggleFlashlight();
			iSpawnController.SpawnKey();
		}
	}
}
