/*
 * Clicking the phone shows the dead-phone message.
 */
using UnityEngine;

public class interaction_player_phone : interaction_player_object 
{
	bool jarring;
	
	private void OnEnable()
	{
		cHighlightColor = cObjectiveColor;
		this._ObjectClicked = new ObjectClickedEvent(OnObjectClicked);
	}
	
	private void OnObjectClicked( bool pbClicked)
	{
		if (pbClicked)
		{
			// On the flashback level, a click has a 50% chance of the jarring ring instead;
			// jarring stays true afterwards, so the ring happens at most once.
			if (Application.loadedLevel == GameManager.lvl_flashback && Random.value > 0.5f && !jarring)
			{
				audioEngine.jarringphone.Play(1,gameObject);
				jarring = true;
			}
			else
			{
				gamegui.InitializeGUI("deadphone", 3f, GUIManager.displayanimations.FADEINOUT);
			}
		}
	}
}
