using UnityEngine;

public class interaction_player_elevator : interaction_player_object 
{
	ElevatorScript elevator; 

	private void OnEnable()
	{
		elevator = GameObject.Find("Elevator").GetComponent<ElevatorScript>();
		this._ObjectClicked = new ObjectClickedEvent( OnObjectClicked );
	}
	
	private void OnObjectClicked( bool pbClicked )
	{
		if (pbClicked && bHighlightable)
		{
			// Clickability ends only when StartElevator reports that it started.
			if (elevator.StartElevator())
				bHighlightable = false; //if the method returns true (can only get called once), then destroy
		}
	}
	//only activate when the objective is met
	public override bool isHighlightable()
	{
		// Colour only signals that the elevator is blocked; clicks still go through while progress
		// is short.
		if (view.progress < view.necessaryprogress)
			cHighlightColor = cBlockedColor;
		else
			cHighlightColor = cInteractableColor;
		
		return bHighlightable;
	}
}
