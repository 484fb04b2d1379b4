/*
 * Lets the player drag a window up and down with vertical mouse movement, between its starting
 * height and that height plus fMaxOpen. A click starts the ControlWindow coroutine, which takes
 * the mouse away from look control, moves the window each frame and plays the squeak and closed
 * sounds. After the player lets go, it waits fMouseControlDelay before handing the mouse back and
 * ending itself. A window marked bObjective counts toward the level's progress when it is shut,
 * and the one that reaches the needed progress starts the hide or leave objective. isHighlightable
 * limits which windows can be used while the player stands on terrain.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using static DebugScript;

[RequireComponent (typeof (Rigidbody))]
public class interaction_player_window : interaction_player_object
{

	private bool bMouseDelay = true;
	private bool bMouseControl = true;
	public bool bSpecial = false;
	public bool bObjective = false;

	public float fMaxOpen = 1.93f;
	public float fMinClosed = 0;
	public float fSensitivity = 0.5f;
	public float fMouseControlDelay = 0.1f;

	[NonSerialized]
	public string closedSoundID = string.Empty;
	
	// private variables;
	private bool bSqueeked = false;
  private bool bClosed;
	
	private float fStoredMousePosition = 0;
	private float fMouseControlTime = 0;
	private float fStoredTranslate;
	
	private DoorStates doorstates;
	private MessWithPlayer effects;

  void Awake()
  {
    base.Awake();
    // The height in the scene becomes the closed position, overriding any inspector value.
    fMinClosed = transform.localPosition.y;
  }

	// Use this for initialization
	void Start () 
	{
		effects = gamelogic.GetComponent<MessWithPlayer>();
		doorstates = gamelogic.GetComponent<DoorStates>();
		fStoredMousePosition = Input.GetAxis("Mouse Y");
		_ObjectClicked = new ObjectClickedEvent(OnWindowControllable);
	}
	
	private void OnWindowControllable(bool pbControllable)
    {
	  if (!isHighlightable())
	  {
		return;
	  }

      if (pbControllable)
      {
        bSqueeked = false;

        rigidbody.collisionDetectionMode = CollisionDetectionMode.ContinuousDynamic;
        fStoredTranslate = transform.localPosition.y;
        // A drag still running from an earlier grab is stopped, so only one ControlWindow runs.
        StopCoroutine("ControlWindow");
        if (!this.IsInvoking("ControlWindow"))
        {
          StartCoroutine("ControlWindow");
        }
      }
    }
	
	private IEnumerator ControlWindow()
	{
		// The loop keeps running after release until the mouse has been given back.
		while (bPlayerControllingObject || bMouseControl == false)
		{
			if (bPlayerControllingObject)
			{
				if (controls.hasControl())
				{
					controls.ToggleMouse(false);
					bMouseControl = false;
				}

				float mouseDif = getMouseDifference();
				fStoredTranslate += mouseDif;
			}
			else if (bMouseControl == false)
			{
				// The first frame after release records the time. Control returns once
				// fMouseControlDelay (0.1 s by default) has passed.
				if (bMouseDelay)
				{
					fMouseControlTime = Time.time;
					bMouseDelay = false;
				}
				else if (fMouseControlTime+fMouseControlDelay < Time.time)
				{
					controls.ToggleMouse(true);
					bMouseControl = true;
					bMouseDelay = true;

					// Stopping all coroutines ends this loop as well.
					StopAllCoroutines();
					if (audioEngine.doorSqueak.isPlaying(string.Empty))
						audioEngine.doorSqueak.Stop(string.Empty);
          rigidbody.collisionDetectionMode = CollisionDetectionMode.Discrete;
				}
			}

			if (bPlayerControllingObject)
			{
				// The clamp returns the exact bounds at either end, which is what lets isClosed
				// and isFullyOpen test with exact equality.
				transform.localPosition = new Vector3(transform.localPosition.x, Mathf.Clamp(fStoredTranslate, fMinClosed, fMinClosed+fMaxOpen), transform.localPosition.z);
				
				// Rain volume follows the height ratio: with a closed height of 0 and fMaxOpen at
				// 1.93, a height of 0.965 gives half volume.
				if (closedSoundID != string.Empty)
					audioEngine.rainOutside.Volume(1f * (transform.localPosition.y / (fMinClosed+fMaxOpen)), closedSoundID);
				
				// bSqueeked lets the squeak play once per movement between the two ends. It resets
				// on reaching either end and on a new grab.
				if (bSqueeked == false && !isClosed() && !isFullyOpen())
				{
				  DebugConsole.Print("squeek");
					bSqueeked = true;
					audioEngine.doorSqueak.Play(0.3f, this.gameObject, string.Empty, 500f);
				}
        
        
			}

      // bClosed records that the window rests at an end, so the arrival sounds and the objective
      // step run once per arrival rather than every frame.
      if (!bClosed)
      {
        if (isClosed() || isFullyOpen())
        {
          if (bObjective && isClosed())
          {
          	bHighlightable = false;
			view.ProgressChange(view.progress + 1, view.level - 1);
			  gamegui.InitializeGUI("window", 3f, GUIManager.displayanimations.FADEINOUT);
			bPlayerControllingObject = false;
			effects.SpawnEffect(true);
			doorstates.RandomizeDoors();
			
			if (view.progress == view.necessaryprogress && !ObjectiveManager.hideInstruct)
			{
				if (!bSpecial)
				{
					audioEngine.flashbackhide.Play(1.0f, null, string.Empty, 500f);
					// Integer Random.Range excludes its upper bound, so Hide runs after 3 or 4
					// seconds.
					Invoke("Hide", UnityEngine.Random.Range(3, 5));
				}
				else
				{
					ObjectiveManager.SetObjective(ObjectiveManager.objectives.LEAVE, true);
				}
			}
			
          	if (closedSoundID != string.Empty)
          	{
            	audioEngine.rainOutside.Stop(closedSoundID);
          	}
          }

          audioEngine.doorClosed.Play(1f, this.gameObject, string.Empty, 500f);
          
          if (audioEngine.doorSqueak.isPlaying(string.Empty))
            audioEngine.doorSqueak.Stop(string.Empty);
          
          DebugConsole.Print("closed");
          bClosed = true;
          bSqueeked = false;
        }
      }
      else
      {
        if (!isClosed() && !isFullyOpen())
        {
          bClosed = false;
        }
      }

			yield return null;
		}
	}
	
	private float getMouseDifference()
	{
		// Takes the difference from the Mouse Y value stored in Start, times fSensitivity. With 0
		// stored, an axis value of 2 and a sensitivity of 0.5, the window target rises by 1.
		return -(fStoredMousePosition - Input.GetAxis("Mouse Y")) * fSensitivity;
	}
	
	public bool isClosed()
	{
		if (transform.localPosition.y == fMinClosed)
		{
			return true;		
		}
		return false;
	}
	
	public bool isFullyOpen()
	{
		if (transform.localPosition.y == fMinClosed+fMaxOpen)
		{
			return true;		
		}
		return false;
	}
	
	public override bool isHighlightable()
	{
		if (bHighlightable)
		{
			if (bObjective)
			{
				cHighlightColor = cObjectiveColor;
			}
			else
			{
				cHighlightColor = cInteractableColor;
			}
			// While the player stands on a surface whose name contains Terrain, only bSpecial
			// windows can be used.
			if (controller.surface == null)
			{
				return true;
			}
			
			if (controller.surface.name.IndexOf("Terrain") == -1)
			{
				return true;
			}
			if (bSpecial)
			{
				return true;
			}
		}
		return false;
	}
	
	public void Hide()
	{
		ObjectiveManager.SetObjective(ObjectiveManager.objectives.HIDEINROOM, true);
	}
}   
