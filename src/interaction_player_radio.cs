/*
 * Clicking toggles the jukebox track on or off.
 */
using UnityEngine;

public class interaction_player_radio : interaction_player_object 
{
	public bool on;
	
	private void OnEnable()
	{
		cHighlightColor = cObjectiveColor;
		this._ObjectClicked = new ObjectClickedEvent(OnObjectClicked);
	}
	
	public void OnObjectClicked( bool pbClicked)
	{
		if (pbClicked)
		{
			if (!on)
				audioEngine.jarringjukebox.Play(1,gameObject);
			else
				audioEngine.jarringjukebox.Stop();
			// The hit sound plays on every click, in both directions.
			audioEngine.jarringjukeboxhit.Play(1);
			on = !on;
		}
	}
}
