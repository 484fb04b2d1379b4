/*
 * A one-way elevator that is gated by objective progress. SetElevatorLights colours the child
 * lights to match progress and sets the escape objective once all progress is done. StartElevator
 * checks progress, blocks pausing, and after a delay calls InitElevator. InitElevator parents the
 * player to the car and tweens it up. OnElevatorUpComplete then detaches the player and restores
 * movement and pausing. elevatorEnabled is never cleared, so the ride runs only once.
 */
using UnityEngine;

public class ElevatorScript : BaseScript
{
	public float elevatorTop = 225.5f; // Default Y Units for Elevator TOP

	public float elevatorBottom = 0.4f; // Default Y Units for Elevator BOTTOM

	public float speed = 10f;

	public float delay = 1.0f;

	public iTween.EaseType animationType = iTween.EaseType.easeInOutExpo;

	bool elevatorEnabled = false;

	Transform elevatorLights;

	// Use this for initialization
	void Start()
	{
		elevatorLights = GameObject.Find("ElevatorLights").transform;
	}

	// Register Lights in on nested order
	public void SetElevatorLights()
	{
		// Lights take their colour in child order, and only children that have a Light count. For
		// example, with progress 2 and four lit children, the first two turn green and the last
		// two red.
		int lightnum = view.progress;
		audioEngine.elevatording.Play(1f, gameObject, string.Empty, 500f);

		foreach (Transform light in elevatorLights)
		{
			if (light.light != null)
			{
				if (lightnum <= 0)
				{
					light.light.color = Color.red;
				}
				else
				{
					light.light.color = Color.green;
				}

				lightnum--;
			}
		}

		if (view.progress == view.necessaryprogress)
			ObjectiveManager.SetObjective(ObjectiveManager.objectives.ELEVATORESCAPE);
	}

	// Sample Elevator
	public bool StartElevator()
	{
		if (view.progress >= view.necessaryprogress && !elevatorEnabled)
		{
			// Pausing stays blocked for the whole ride until OnElevatorUpComplete turns it back
			// on.
			controls.pauseable = false;
			controller.ToggleLimp(false);
			elevatorEnabled = true;
			audioEngine.elevator.Play(1f, gameObject);
			Invoke("InitElevator", delay);
			return true;
		}

		// The warning is shown only before the ride has started, so later calls return false
		// without a message.
		if(!elevatorEnabled)
			gamegui.InitializeGUI("elevatorwarn", 3f, GUIManager.displayanimations.FADEINOUT);
		return false;
	}

	// After arrival, do something
	void OnElevatorUpComplete()
	{
		audioEngine.elevator.Stop();
		player.transform.parent = null;
		mover.enabled = true;
		controls.pauseable = true;
		DebugScript.DebugConsole.Print("Elevator Arrived at Destination.");
	}

	void InitElevator()
	{
		// Making the player a child of the car carries it along with the tween; the mover stays
		// disabled until the car arrives.
		player.transform.parent = transform;
		mover.enabled = false;
		
		// iTween calls the method named by "oncomplete" on this object when the move ends.
		iTween.MoveTo(gameObject, 
			iTween.Hash("name", "elevator", "y", elevatorTop, "time",
			speed, "easetype", animationType, "oncomplete", 
			"OnElevatorUpComplete"));
	}
}
