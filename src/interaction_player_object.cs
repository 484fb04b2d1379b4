using UnityEngine;

public class interaction_player_object : BaseScript 
{
	protected delegate void ObjectClickedEvent( bool pbClicked );
	public bool bPlayerControllingObject; // This object is being controlled by the player?
	protected ObjectClickedEvent _ObjectClicked;
	protected GameObject oPlayer;
	
	private bool bPlayerClicked; // Has the player clicked this?

	//Highlights an object in a certain color
	public bool bHighlightable = true;
	public Color cHighlightColor = Color.white;
	protected Color cObjectiveColor =  new Color(0.64f,0.64f,1f);
	protected Color cStoryColor =  new Color(0.64f,1f,0.686f);
	protected Color cInteractableColor =  new Color(0.93f,1f,0.64f);
	protected Color cBlockedColor =  new Color(1f,0.11f,0.1f);
	
	protected void Awake()
	{
		oPlayer = GameObject.Find("FPS");
		base.Awake();
	}
	
	/// <summary>
	/// The bPlayerClicked latch makes repeat clicks and releases fire the delegate only once per
	/// press and release pair.
	/// </summary>
	public void playedClicked() 
	{
		if (!bPlayerClicked)
		{
			bPlayerControllingObject = true;
			bPlayerClicked = true;
			if ( _ObjectClicked != null ) _ObjectClicked(true);
		}
	}

	public void playerUnClicked() 
	{
		if (bPlayerClicked)
		{
			bPlayerControllingObject = false;
			bPlayerClicked = false;
			if ( _ObjectClicked != null ) _ObjectClicked(false);		
		}
	}
	
	//script only returns true if object is activatable.
	public virtual bool isHighlightable()
	{
		return bHighlightable;
	}
	
	//stops the player from interacting with the object.
	protected void disableObject() {
		transform.tag = "Untagged";
	}
	
	/// <summary>
	/// Adds the item, destroys this object and releases the click so the held state is not left
	/// stuck on.
	/// </summary>
	protected void pickupObject(string psItem) 
	{
		DebugScript.DebugConsole.Print("Added "+psItem+" to Inventory.");
		inventory_player_manager.AddItem(psItem);
		Destroy(transform.gameObject);
		playerUnClicked();
	}
}
