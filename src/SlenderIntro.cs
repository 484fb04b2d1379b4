/*
 * Stages a one-off appearance once the player holds the Flashlight and stands off terrain. The
 * figure jumps between random path nodes until it lands out of view, then waits. When the player
 * sees it, it turns to face them and starts a 4-second Recheck. Afterward, staring drains sanity
 * until it glitches away below 60, and looking away disables it, with the glitch only below 90.
 */
using UnityEngine;

public class SlenderIntro : AIBaseScript
{
	private Transform pathnodes;
	private bool seen = false;
	private bool setup;
	private bool recheck = true;
	
	private void Start ()
	{
		base.Start();
		model = transform.FindChild ("Slender").GetComponentInChildren<SkinnedMeshRenderer>();
		pathnodes = GameObject.Find("Path Network").transform;
		// Shrinking this child to zero hides it without disabling it.
		transform.FindChild("TentacleController").localScale = new Vector3(0, 0, 0);
	}

	private void FixedUpdate ()
	{
		if (isHidden() && !seen && inventory_player_manager.HasItem("Flashlight") && controller.surface != null && !setup)
		{
			if (controller.surface.name.IndexOf("Terrain") == -1)
			{
				// Tries one random node per step until the figure lands out of view.
				transform.position = pathnodes.GetChild(Random.Range(0, pathnodes.GetChildCount())).position;

				if (isHidden())
				{
					setup = true;
					lookAtPlayer();
				}
			}
		}
		else if (setup && inventory_player_manager.HasItem("Flashlight"))
		{
			if (!isHidden() && !seen)
			{
				DebugScript.DebugConsole.Print("Slender - I've been seen");
				lookAtPlayer();
				seen = true;
				Invoke("Recheck", 4);
			}
			else if (seen && !recheck)
			{
				if (!isHidden())
				{
					// Drains 0.5 per step, so from 100, sanity drops below 60 on the 81st step.
					view.Sanity -= 0.5f;
					if (view.Sanity < 60)
					{
						Dissapear();
					}
				}
				else if (isHidden())
				{
					DebugScript.DebugConsole.Print("Slender - Player turned around. I'm gone.");
					if (view.Sanity < 90)
					{
						Dissapear();
					}
					else
					{
						isEnabled(false);
						view.Sanity = 100;
					}
				}
			}
		}
	}

	private void Recheck ()
	{
		// If the figure is still in view after 4 seconds, the drain is armed. Clearing seen makes
		// the next sighting re-set it, and if the figure was hidden the 4-second wait starts over.
		if (!isHidden())
		{
			recheck = false;
		}
		seen = false;
	}

	private void Dissapear ()
	{
		DebugScript.DebugConsole.Print("Slender - Player stared at me, so I glitch ported");
		glitch.GlitchEffect(0.16f, 100f);
		isEnabled(false);
		view.Sanity = 100;
	}
}
