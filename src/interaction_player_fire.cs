/*
 * A one-shot fire switch. The first click enables the slender agent if needed, advances progress,
 * shows the fire message and spawns a copy of the "Flame" object at this transform.
 */
using UnityEngine;

public class interaction_player_fire : interaction_player_object 
{
	bool switchEnabled = false;
	GameObject fire;
	
	private void OnEnable()
	{
		fire = GameObject.Find("Flame");
		this._ObjectClicked = new ObjectClickedEvent( OnObjectClicked );
	}
	
	private void OnObjectClicked( bool pbClicked )
	{
		if (pbClicked && !switchEnabled)
		{
			switchEnabled = true; //can only activate once
			if (!slender.enabled)
				slender.isEnabled(true);
			view.ProgressChange(view.progress + 1, view.level - 1);
			gamegui.InitializeGUI("fire", 3f, GUIManager.displayanimations.FADEINOUT);
			Instantiate(fire, transform.position, transform.rotation); //and then activate fire
			
			// Once progress reaches the required amount, the fourth music track is stopped.
			if (view.progress >= view.necessaryprogress)
			{
				audioEngine.music4.Stop();
				DebugScript.DebugConsole.Print("Completed: Something Happens here?");
			}
		}
	}
}
