/*
 * Holds a door's lock, barricade and objective state, and turns a click into door control.
 * OnEnable installs OnObjectClicked as the base click callback. Every click starts MouseControl,
 * which manages the cursor while the door is held. An unblocked or newly unlocked door then gets
 * control through giveDoorControl, which calls whatever _DoorControllable delegate the subclass
 * assigned.
 */
using UnityEngine;
using System.Collections;

public class interaction_player_doorState : interaction_player_object 
{
	public bool bObjective; // Is this door part of the objective?
	
	public bool bExteriorDoor;
	public bool bIsLocked;
	public bool bIsBarricaded;
	
	public Transform gate;
	
	protected delegate void DoorControllableEvent( bool pbControllable );
	/// <summary>
	/// Stays null until a subclass assigns it; giveDoorControl checks for that.
	/// </summary>
	protected DoorControllableEvent _DoorControllable;
	
	public float fMouseControlDelay = 0.1f;
	
	bool bMouseDelay = true;
	
	private void OnEnable()
	{
		this._ObjectClicked = new ObjectClickedEvent( OnObjectClicked );
	}
	
	private void OnObjectClicked( bool pbClicked )
	{
		if (!bHighlightable)
			return;
		if ( pbClicked ) 
		{
			// This starts even for locked or barricaded doors, so cursor handling runs on every
			// accepted click.
			StartCoroutine(MouseControl());
			if (bIsBarricaded) 
			{
				audioEngine.doorHandle.Play(1);
				gamegui.InitializeGUI("doorbarricaded", 3f, GUIManager.displayanimations.FADEINOUT);
			}
			else if (bIsLocked) 
			{
				if (inventory_player_manager.HasItem("Key")) 
				{
					audioEngine.doorHandle.Play(1);
					gamegui.InitializeGUI("doorunlocked", 3f, GUIManager.displayanimations.FADEINOUT);
					// Unlocking uses up the key, so each locked door needs its own.
					inventory_player_manager.UseItem("Key");
					if (Application.loadedLevel == GameManager.lvl_intro)
					{
						if (audioEngine.nofriendsmusic.isPlaying())
							audioEngine.nofriendsmusic.Stop();
						
						audioEngine.tainted.Play(1,null);
						if (gate != null)
							gate.rotation = Quaternion.Euler(0,40,0);
					}
					bIsLocked = false;
					giveDoorControl(true);
				}
				else 
				{
					audioEngine.doorHandle.Play(1);
					gamegui.InitializeGUI("doorlocked", 3f, GUIManager.displayanimations.FADEINOUT);
				}
				return;
			} 
			else 
			{
				giveDoorControl(true);
			}
		} 
	}
	
	IEnumerator MouseControl()
	{
		// While the door is held, the mouse toggle stays off. After release, it is turned back on
		// after one fMouseControlDelay wait, and bMouseDelay limits that wait to once per pass.
		while (bPlayerControllingObject || !controls.hasControl())
		{			
			if (bPlayerControllingObject)
			{
				if (controls.hasControl())
					controls.ToggleMouse(false);
			}
			else
			{
				if (bMouseDelay)
				{
					bMouseDelay = false;
					yield return new WaitForSeconds(fMouseControlDelay);
				}
				controls.ToggleMouse(true);
				bMouseDelay = true;
			}
			yield return null;
		}
		yield break;
	}
	
	void giveDoorControl(bool pbControl)
	{
		if (_DoorControllable != null)
			_DoorControllable(pbControl);
	}
	
	public override bool isHighlightable()
	{
		// Blocked takes priority over objective, which takes priority over plain interactable.
		if (bIsLocked || bIsBarricaded)
			cHighlightColor = cBlockedColor;
		else if (bObjective)
			cHighlightColor = cObjectiveColor;
		else
			cHighlightColor = cInteractableColor;
		
		// The door tutorial appears once, and only outside hardcore mode.
		if (bHighlightable && !GameManager.isHardcore() && !ObjectiveManager.instructDoor)
		{
			ObjectiveManager.instructDoor = true;
			gamegui.InitializeGUI("instructdoor", 3f, GUIManager.displayanimations.FADEINOUT);
		}
	
		return bHighlightable;
	}
	
}
