/*
 * Lets the player swing a hinged door by dragging the mouse sideways. Start hooks
 * OnDoorControllable into the base class's door-control callback. When control is granted, that
 * callback resets the swing state and starts the ControlDoor coroutine. ControlDoor runs once per
 * frame while the door is held or still coasting. Each frame it turns mouse deltas from
 * getMouseDifference into a target angle, or into a decaying auto-swing, then writes the clamped
 * local Y rotation. It also handles the squeak and closed sounds, and the one-time objective
 * completion.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(Rigidbody))]
public class interaction_player_door : interaction_player_doorState {

	public bool invert;

	public float fMinClosedSwingDegrees;
	public float fMaxOpenSwingDegrees = 100f;
	
	public float fSensitivity = 2f;
	public float fAutoSwingSensitivity = 1f;
	public float fAutoSwingDecceleration = 0.99f;
	[System.NonSerialized] public float fAutoSwingDirection;	
	
	bool bAutoSwing = false;
	bool bNegativeLock = false;
	bool bPositiveLock;
	bool bSqueeked;
	bool bClosed;
	
	float fStoredMousePosition;
	float fStoredRotation;
	float fLastMouseDif;
	
	public bool invertmousedir; //if the door was worked backwards D:
	public bool useXMesh; //to know what axis has the door mesh
	public bool useX; //if the class doesnt support this shit
	public bool isInside; //if the door is supposed to be inside!
	
	public Camera playerCam;
	
	MessWithPlayer effects;
	
	Vector3 openPoint;
	Vector3 closedPoint;
	[System.NonSerialized] public string closedSoundID = string.Empty;
	
	
	private void Awake() 
	{
		// Runs the inherited Awake, which looks up the player object, before this door's own
		// setup.
		base.Awake();
		float size;
		// The door width is the mesh bounds along the axis picked by useXMesh; it sets how far
		// apart the two reference points are.
		Mesh m = transform.GetComponentInChildren<MeshFilter>().mesh;
		if (useXMesh) //if x axis
			size = m.bounds.size.x;
		else
			size = m.bounds.size.z;
		
		//Creates the rotation points
		openPoint = transform.position + new Vector3(0, -size/2, 0);	
		// openPoint and closedPoint are only used by getMouseDifference to compare screen x
		// positions. With size 1 and neither flag set, openPoint is position + (0,-0.5,0) and
		// closedPoint is position + (0,-0.5,1).
		closedPoint = transform.position + new Vector3(0, -size/2, size);
		
		if (useX && invert)
			closedPoint = transform.position + new Vector3(-size, -size/2, 0);  
		else if (useX)
			closedPoint = transform.position + new Vector3(size, -size/2, 0);
		else if (invert) 
			closedPoint = transform.position + new Vector3(0,-size/2, -size); //Then creates the closed rotation point.
		
		//Destroy the door point
		GameObject doorPoint = GameObject.Find("DoorPoint"); //since we dont need it ANYMORE
		// Find returns at most one object, so each door's Awake removes the first "DoorPoint"
		// still present.
		if (doorPoint != null)
			Destroy(doorPoint);
	}
	
	private void Start() 
	{
		effects = gamelogic.GetComponent<MessWithPlayer>(); //grab the script tied to that.
		// giveDoorControl in the base class calls this delegate, so it must be set before the door
		// can be grabbed.
		_DoorControllable = new DoorControllableEvent( OnDoorControllable );
		playerCam = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>(); //for the mouse adjust
	}
	
	private void OnDoorControllable( bool pbControllable ) 
	{
		// isHighlightable also refreshes the highlight colour and may show the door tutorial once.
		if (!isHighlightable())
			return;
		if ( pbControllable )
		{
			// bClosed is cleared for a door that starts open, so the end-of-swing check in
			// ControlDoor can fire again.
			if (isClosed())
				audioEngine.doorHandle.Play(1, gameObject);
			else
				bClosed = false;
			bSqueeked = false; //Imperative.
			// This raw axis value is the baseline that the first getMouseDifference call subtracts
			// from.
			fStoredMousePosition = Input.GetAxis("Mouse X");
			rigidbody.collisionDetectionMode = CollisionDetectionMode.ContinuousDynamic;
			// The target starts at the real angle, so the first drag frame does not jump.
			fStoredRotation = transform.localEulerAngles.y; 
			fAutoSwingDirection = 0f;
	
			// A swing still running from an earlier grab is stopped, so only one ControlDoor runs.
			StopCoroutine("ControlDoor");
			if (!IsInvoking("ControlDoor"))
			{
				StartCoroutine ("ControlDoor");
				iTween.StopByName(closedSoundID);
			}
		}
	}
	
	IEnumerator ControlDoor()
	{
				
		// The loop ends once neither flag is set; bPlayerControllingObject is cleared on release
		// or by the objective branch below.
		while (bAutoSwing || bPlayerControllingObject) 
		{
			// Near full open, with the flashlight in the inventory, there is roughly a 0.1% chance
			// per frame of a screen glitch.
			if (transform.localEulerAngles.y >= (fMaxOpenSwingDegrees - 20) && Random.value > 0.999f && inventory_player_manager.HasItem("Flashlight"))
				glitch.GlitchEffect(0.16f, Random.Range(5,15));
			
			if (bAutoSwing) 
			{
				// With speed 2 and deceleration 0.99, the swing would take about 527 frames to
				// fall below 0.01, and would cover about 198 degrees in all. On a 100-degree door,
				// the limit check usually ends it first.
				if (Mathf.Abs(fAutoSwingDirection) < 0.01 || fStoredRotation > fMaxOpenSwingDegrees || fStoredRotation < fMinClosedSwingDegrees) 
					bAutoSwing = false;
				fAutoSwingDirection *= fAutoSwingDecceleration;
				fStoredRotation += fAutoSwingDirection;
			}

			if (bPlayerControllingObject) 
			{
				float mouseDif = getMouseDifference(isInside);
				// A reversal resyncs the target to the real angle, because fStoredRotation may
				// have run past the clamp range and would otherwise delay the turn back.
				if (fLastMouseDif < 0 && mouseDif > 0 || fLastMouseDif > 0 && mouseDif < 0) 
				{
					fStoredRotation = transform.localEulerAngles.y;
					fAutoSwingDirection = 0;
				}

				if (mouseDif > 0 && !bPositiveLock || mouseDif < 0 && !bNegativeLock) 
				{
					// With the defaults, the threshold is 1 / 2 = 0.5. A delta of 0.8 becomes a
					// per-frame auto-swing speed, while a delta of 0.3 is added to the target
					// directly.
					if (Mathf.Abs(mouseDif) > fAutoSwingSensitivity / fSensitivity) 
					{
						fAutoSwingDirection = mouseDif;
						bAutoSwing = true;
					} else {
						fStoredRotation += mouseDif;
					}
				}
				else 
				{
					// A locked direction freezes the door at its current angle and drops any
					// momentum.
					fStoredRotation = transform.localEulerAngles.y;
					fAutoSwingDirection = 0f;
					bAutoSwing = false;
				}

				fLastMouseDif = mouseDif;
			}
			
			// The rotation is written while the door auto-swings or the player drags it.
			if (bAutoSwing == false && !bPlayerControllingObject) 
			{
				if (audioEngine.doorSqueak.isPlaying())
					audioEngine.doorSqueak.Stop();
				rigidbody.collisionDetectionMode = CollisionDetectionMode.Discrete;
			}
			else if (bAutoSwing || bPlayerControllingObject) 
			{
				// Only the written angle is clamped; fStoredRotation itself may lie outside the
				// range.
				transform.localEulerAngles = new Vector3(0f, Mathf.Clamp(fStoredRotation, fMinClosedSwingDegrees, fMaxOpenSwingDegrees), 0f);
				if (closedSoundID != string.Empty)
					audioEngine.rainOutside.Volume(1f * (transform.localEulerAngles.y / fMaxOpenSwingDegrees), closedSoundID);
				// The squeak plays once per swing, and is rearmed when the door reaches an end or
				// is grabbed again.
				if (bSqueeked == false && !(isClosed()) && !(isFullyOpen())) 
				{
					bSqueeked = true;
					audioEngine.doorSqueak.Play(0.3f, gameObject);
				}
			}
			
			// bClosed latches, so the closed sound plays once per arrival at either end; it is
			// cleared below once the door is between the ends again.
			if (!bClosed) 
			{
				if (isClosed() || isFullyOpen()) 
				{
					if (bObjective && isClosed()) 
					{
						// Clearing bHighlightable makes isHighlightable reject later grabs, so the
						// objective counts only once.
						bHighlightable = false; //can only do that once.
						view.ProgressChange(view.progress + 1, view.level - 1);
						gamegui.InitializeGUI("door", 3f, GUIManager.displayanimations.FADEINOUT);
						bPlayerControllingObject = false;
						effects.SpawnEffect(true);
						if (view.progress == view.necessaryprogress && !ObjectiveManager.hideInstruct ) 
						{
							ObjectiveManager.hideInstruct = true;
							audioEngine.flashbackhide.Play(1);
							// Random.Range with ints returns 3 or 4, so Hide runs after 3 or 4
							// seconds.
							Invoke("Hide", Random.Range(3,5));
						}
						if (closedSoundID != string.Empty)
							audioEngine.rainOutside.Stop(closedSoundID);
					}
					audioEngine.doorClosed.Play(1f, gameObject);
					if (audioEngine.doorSqueak.isPlaying())
						audioEngine.doorSqueak.Stop();
					bClosed = true;
					bSqueeked = false; //if the door swings again
				}
			}
			
			if (!(isClosed()) && !(isFullyOpen()))
				bClosed = false;
			
			yield return null;
		}
		
		yield break;
	}
	
	void OnCollisionStay( Collision other )
	{
		// While touching the object named "FPS", the door is pushed 2 degrees per physics step, in
		// the direction set by isInside, and any auto-swing is cancelled.
		if (other.collider.name == "FPS") 
		{
			if (isInside)
				fStoredRotation = transform.localEulerAngles.y - 2;
			else
				fStoredRotation = transform.localEulerAngles.y + 2;
			
			transform.localEulerAngles = new Vector3(0f, Mathf.Clamp(fStoredRotation, fMinClosedSwingDegrees, fMaxOpenSwingDegrees), 0f);
			fAutoSwingDirection = 0f;
			bAutoSwing = false;
		}
	}

	float getMouseDifference(bool reverse)
	{	
		float newMouse = 0f;
		// The sign follows which reference point is further left on screen, so dragging moves the
		// door the way it appears on screen.
		if (playerCam.WorldToScreenPoint(closedPoint).x < playerCam.WorldToScreenPoint(openPoint).x)
		{ //Adjust
			// The stored value is raw while the new axis is scaled. With stored 0, axis 0.3 and
			// sensitivity 2, the result is 0 - 0.6 = -0.6, which is negated here to 0.6.
			newMouse = -(fStoredMousePosition - (Input.GetAxis("Mouse X") * (fSensitivity)));
		}
		else
		{
			newMouse = (fStoredMousePosition - (Input.GetAxis("Mouse X") * (fSensitivity)));
		}
		fStoredMousePosition = Input.GetAxis("Mouse X");
		if (invertmousedir)
			return -newMouse;
		return newMouse;
	}
	
	public bool isClosed()
	{
		// With fMinClosedSwingDegrees at 0, any angle below 5 counts as closed.
		if (transform.localEulerAngles.y < (fMinClosedSwingDegrees + 5)) 
			return true;
		else
			return false;
	}
	
	public bool isFullyOpen()
	{
		// With the default maximum of 100, any angle above 95 counts as fully open.
		if (transform.localEulerAngles.y > (fMaxOpenSwingDegrees - 5)) 
			return true;
		else
			return false;
	}
	
	public void SlamDoor()
	{
		if (isClosed())
			audioEngine.doorSlam.Play(1, gameObject);
		else
			audioEngine.doorClosed.Play(1, gameObject);
	}
	
	/// <summary>
	/// Called by name through the Invoke in ControlDoor.
	/// </summary>
	public void Hide()
	{
		ObjectiveManager.SetObjective(ObjectiveManager.objectives.HIDEINROOM,true);
	}
}
