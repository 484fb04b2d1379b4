/*
 * Picking this up reveals the optional charlie object, plays the key sound, adds "Key" to the
 * inventory for locked doors to consume, and shows the key message.
 */
using UnityEngine;

public class interaction_player_key : interaction_player_object 
{
	public GameObject charlie;
	
	private void OnEnable()
	{
		cHighlightColor = cObjectiveColor;
		this._ObjectClicked = new ObjectClickedEvent( OnObjectClicked );
	}
	
	private void OnObjectClicked( bool pbClicked )
	{
		if (pbClicked)
		{
			if (charlie!=null)
				charlie.SetActive(true);
			audioEngine.key.Play(1);
			pickupObject("Key");
			gamegui.InitializeGUI("key", 3f, GUIManager.displayanimations.FADEINOUT);
		}
	}
}
