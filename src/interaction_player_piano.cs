using UnityEngine;

public class interaction_player_piano : interaction_player_object 
{
	int counter;
	bool triggered;
	
	
	private void OnEnable()
	{
		cHighlightColor = cInteractableColor;
		this._ObjectClicked = new ObjectClickedEvent(OnObjectClicked);
	}
	
	private void OnObjectClicked( bool pbClicked)
	{
		if (pbClicked)
		{
			// The first two clicks always play the normal sound; after that there is a 50% chance
			// of the rare one.
			if (counter < 2) //first two clicks trigger effect, sound normally.
			{
				audioEngine.piano.Play(1);
				counter++;
			}
			else
			{
				if (Random.value > 0.5f)
				{//custom sound
					audioEngine.pianoRare.Play(1);
					if (!triggered)
					{// if not triggered, then trigger the gui and guide.
						// The tip is scheduled only on the first rare sound.
						triggered = true;
						Invoke("POI_piano",2f); //arbitrary
					}
				}
				else
				{
					audioEngine.piano.Play(1);
				}
			}
		}
	}
	
	//tutorial POI
	void POI_piano()
	{
		gamegui.InitializeGUI("POI_piano", 3f, GUIManager.displayanimations.FADEINOUT);
	}
}
