/*
 * Runs the storm variant of the slender figure. Each physics step, while the figure is rendered,
 * inside the player's view cone and visible, sanity drains. Otherwise sanity recovers, roaming
 * audio fades and the figure creeps closer within 8 units. On lightning frames Update relocates it
 * while unseen and the player stands off terrain, and past ComeInsideProgress it appears near the
 * player and once starts the hide objective.
 */
using UnityEngine;
using System.Collections;

public class SlenderFlashback : SlenderMan
{
	private AmbientScript storm;
	private Transform pathnodes;
	private bool seen = false;
	public int ComeInsideProgress = 6;
	private CharacterController smcontroller;
	private bool playedInsideMusic;
	private bool hide;

	private void Start ()
	{
		base.Start();
		smcontroller = GetComponent<CharacterController>();
		storm = player.transform.Find("AmbientSounds").GetComponent<AmbientScript>();
		pathnodes = GameObject.Find("Pathing Network Outside").transform;
		// Replaces the inspector value with 5 or 6, since the int Random.Range excludes 7.
		ComeInsideProgress = Random.Range(5, 7);
		isEnabled(true);
	}

	private void FixedUpdate ()
	{
		if (!controls.isPaused() && !view.lost) 
		{
			center = new Vector3 (transform.position.x, transform.position.y + 0.99f, transform.position.z);
			dist = Vector3.Distance (center, player.transform.position);
			ProximityTest ();

			if (model.isVisible && PlayerConeTest () && isVisible)			 
			{
				seen = true;
				// Fires once, guarded by hide and the static hideInstruct flag, and jumps progress
				// to necessaryprogress.
				if (!hide && view.progress >= ComeInsideProgress && isInside() && !ObjectiveManager.hideInstruct)
				{
					hide = true;
					StartCoroutine(Hide());
					view.progress = view.necessaryprogress;
				}

				LowerSanity ();
			} 
			else 
			{
				if (Vector3.Distance(player.transform.position, transform.position) < 8) 
				{
					// Moves toward the player at 0.5 units/s through SimpleMove.
					smcontroller.SimpleMove((player.transform.position - transform.position).normalized * 0.5f);
				}
				lookAtPlayer ();
				slenderdist.enabled = false;
				view.cansee = false;
				view.Sanity += 0.1f;
				audioEngine.slenderRoam.Volume(Mathf.Clamp01(audioEngine.slenderRoam.Volume() - 0.05f));
			}
		}
	}

	private void Update ()
	{
		if (storm.lightning)
		{
			seen = false;
			// Relocation needs the figure out of view and the player on a surface whose name lacks
			// "Terrain".
			if (isHidden() && controller.surface != null && controller.surface.name.IndexOf("Terrain") == -1)
			{
				DebugScript.DebugConsole.Print("Slender - Cycling Position");

				if (view.progress >= ComeInsideProgress)
				{
					if (!playedInsideMusic)
					{
						playedInsideMusic = true;
						audioEngine.suspended2.Play();
					}

					Vector2 randcircle = Random.insideUnitCircle.normalized;
					// Places the figure between minrange and maxrange from the player on each
					// axis, snapped to a nearby node.
					Vector3 target = player.transform.position + new Vector3(randcircle.x * Random.Range(view.minrange, view.maxrange), 0, randcircle.y * Random.Range(view.minrange, view.maxrange));

					transform.position = GetNodeNear(target);
				}
				else
				{
					// Before the threshold, the figure jumps to a random child of the outside node
					// network.
					transform.position = pathnodes.GetChild(Random.Range(0, pathnodes.GetChildCount())).position;
				}
				StartCoroutine(Ground(0.01f));
			}
		}
		else if (isVisible && !model.isVisible && seen)
		{
			DebugScript.DebugConsole.Print("Slender - Player turned around. I'm gone.");
			ToggleRenderer(false);
		}
		
	}

	/// <summary>
	/// Each Random.Range(1, 2) wait is an int call and always lasts 1 second.
	/// </summary>
	public IEnumerator Hide ()
	{
		ObjectiveManager.hideInstruct = true;
		yield return new WaitForSeconds(Random.Range(1, 2));
		Game.values.audioEngine.flashbackhide.Play();
		yield return new WaitForSeconds(Random.Range(1, 2));
		ObjectiveManager.SetObjective(ObjectiveManager.objectives.HIDEINROOM, true);
	}

	private bool isInside ()
	{
		var isInsideCheck = new RaycastHit ();

		
		// Casts down 50 units. The figure counts as inside when the first hit is not named with
		// "Terrain", and no hit counts as outside.
		if (Physics.Raycast(transform.position, Vector3.down, out isInsideCheck, 50f))
		{
			if (isInsideCheck.transform.name.IndexOf("Terrain") != -1)
			{
				return false;
			}
			return true;
		}
		
		return false;
	}
}
