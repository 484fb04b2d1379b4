using UnityEngine;

public class interaction_player_intropage : interaction_player_object 
{
	public GameObject gate;
	
	private void OnEnable()
	{
		cHighlightColor = cObjectiveColor;
		this._ObjectClicked = new ObjectClickedEvent(OnObjectClicked);
	}
	
	private void OnObjectClicked( bool pbClicked)
	{
		if (pbClicked)
		{
			audioEngine.pagePickup.Play(1);
			
			// The page is dropped 500 units down instead of destroyed, so the Invoke on this
			// object still fires.
			transform.position += new Vector3(0f,-500,0f);
			Invoke("Scream", Random.Range(2,7)); //a creepy scream occurs afterwards
		}
	}
	
	void Scream()
	{
		audioEngine.girlScream.Play(1, gate); //girl screams from nowhere
		ObjectiveManager.SetObjective(ObjectiveManager.objectives.GATE,false); //new objective is to haul ass to the back gate.
	}
	
	/// <summary>
	/// Blue overrides the objective colour every time highlighting is checked.
	/// </summary>
	public override bool isHighlightable()
	{
		cHighlightColor = Color.blue;
		return base.isHighlightable();
	}
}
