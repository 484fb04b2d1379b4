/*
 * Runs a pursuing creature as a state machine on each physics step while the game is neither
 * paused nor lost. StateManager picks a state from light, player running, line of sight and
 * distance. StateLoop acts on that state only when aitimer passes aiactiontime. SetState runs
 * one-time entry effects such as music, animation, speed and destination, and it moves the
 * creature through the MoveWithAnimation component. If the creature goes unseen too long, it hands
 * over to the slender object or is moved by Reset, and it is also reset when it falls below y = 0.
 */
using UnityEngine;

public class Chaser : AIBaseScript
{
	[System.NonSerialized]
	public MoveWithAnimation nav;
	private Material chasermat;
	/// <summary>
	/// Time.time at the last SetLastSeen call. StateManager compares it against a timeout that
	/// scales with progress.
	/// </summary>
	public float lastseentime;
	/// <summary>
	/// Counts FixedUpdate ticks. StateLoop acts once it exceeds aiactiontime, and because SetState
	/// sets it to exactly aiactiontime, the tick after a state change acts at once.
	/// </summary>
	public float aitimer;
	public float dist;
	public aistates aistate;
	private bool firstsaw;
	/// <summary>
	/// Seconds spent inside leashDistance while chasing in view. Reaching maxchasetimer forces
	/// RUNNING.
	/// </summary>
	public float chasetimer;
	public float maxchasetimer;
	/// <summary>
	/// Seconds spent inside the leash since the last Reset. Once above actOfGodDelay,
	/// StopChasePotential switches to RUNNING.
	/// </summary>
	public float actOfGod;
	[System.NonSerialized]
	public Transform detector;
	/// <summary>
	/// Bounds on x and z that MoveNear clamps its wander targets to.
	/// </summary>
	public float maxx = 280;
	public float minx = 130;
	public float maxz = 550;
	public float minz = 320;

	/// <summary>
	/// OPEN is the neutral state reached from Start, ResetState, the mover's OnTargetReached and
	/// ToggleRenderer.
	/// </summary>
	public enum aistates
	{
		CHASING,
		ALERTED,
		PATROLLING,
		RUNNING,
		STUNNED,
		CAUGHT,
		WAITING,
		PEEKING,
		DOCILE,
		OPEN
	}

	public float walkSpeed = 4;
	public float runSpeed = 6;
	public float chaseSpeed = 9;
	public float stunCooldown = 100;

	/// <summary>
	/// Copied into the active speeds while the creature is lit but not lined up with the beam.
	/// StateManager restores the defaults on any tick it is unlit.
	/// </summary>
	public float slowed_walkSpeed = 3;
	public float slowed_runSpeed = 4;
	public float slowed_chaseSpeed = 6;
		
	public float default_walkSpeed = 4;
	public float default_runSpeed = 6;
	public float default_chaseSpeed = 9;

	public float aiactiontime = 550;
	/// <summary>
	/// Ticks since the stun loop started, compared in StateLoop against aiactiontime / (progress +
	/// level).
	/// </summary>
	public float stunnedtime = 1000;

	public bool isVisible = true;
	public float timeperobjective = 3f;
	public float actOfGodDelay = 100;
	public float leashDistance = 50;

	/// <summary>
	/// Caches the mesh's own material so ToggleRenderer can restore it after swapping in transmat.
	/// Registers ToggleRenderer as the grounded callback, then starts disabled in OPEN.
	/// </summary>
	private void Start ()
	{
		base.Start();
		nav = transform.GetComponent<MoveWithAnimation>();
		model = transform.GetComponentInChildren<SkinnedMeshRenderer>();
		chasermat = model.material;
		detector = transform.FindChild("Detector");
		_OnGroundedEvent = ToggleRenderer;
		isEnabled(false);
		SetState(aistates.OPEN);
	}
	private void OnEnable ()
	{
		base.Start();
	}

	private void FixedUpdate ()
	{
		if (!controls.isPaused() && !view.lost)
		{
			StateManager();
			StateLoop();
		}

		// This fall check runs even while paused.
		if (gameObject.transform.position.y < 0)
		{
			print("Chaser Falling...");
			Reset();
		}
	}

	private void StateManager ()
	{
		dist = Vector3.Distance(player.transform.position, transform.position);
		// Unseen timeout is necessaryprogress * 20 / (progress + 1) seconds, e.g. 8 * 20 / 4 = 40
		// at progress 3. The first expiry enables slender and restarts the timer; expiry while
		// slender is already on relocates this creature.
		if (Time.time > lastseentime + view.necessaryprogress * 20 / (view.progress + 1) && !slender.enabled)
		{
			slender.isEnabled(true);
			audioEngine.Music.Stop();
			SetLastSeen();
		}
		else if (Time.time > lastseentime + view.necessaryprogress * 20 / (view.progress + 1) && slender.enabled)
		{
			Reset();
		}

		if (!isHidden() && slender.enabled)
		{
			slender.isEnabled(false);
		}

		// WAITING, DOCILE, RUNNING, STUNNED and CAUGHT are locked. They skip re-evaluation and
		// only get the catch check in the else branch.
		if (aistate != aistates.WAITING && aistate != aistates.DOCILE && aistate != aistates.RUNNING && aistate != aistates.STUNNED && aistate != aistates.CAUGHT)
		{
			// Branch order is priority: light, then player running, then peeking, then sight, then
			// the patrol fallback. ALERTED persists because the fallback skips it.
			if (isIlluminated())
			{
				if (flashlight.isLined())
				{
					SetState(aistates.STUNNED);
				}
				else
				{
					walkSpeed = slowed_walkSpeed;
					runSpeed = slowed_runSpeed;
					chaseSpeed = slowed_chaseSpeed;
				}
			}
			else if (controller.isRunning())
			{
				SetState(aistates.ALERTED);
				chasetimer = 0;
				UpdateChaseMaxTimer();
			}
			else if (isHidden() && WillBeVisible() && aistate != aistates.PEEKING && aistate != aistates.OPEN)
			{
				SetState(aistates.PEEKING);
			}
			else if (!isIlluminated() && (CanSeePlayer() || DetectorCanSeePlayer() || CanSeeFlashlight()) && (dist < 30 || flashlight.isOn()))
			{
				if (dist <= 8)
				{
					SetState(aistates.CAUGHT);
				}
				else
				{
					BeginChase();
				}
			}
			else if (aistate != aistates.ALERTED)
			{
				SetState(aistates.PATROLLING);
			}


			// Runs every unlit tick, so slowed speeds last only while the light stays on the
			// creature.
			if (!isIlluminated())
			{
				walkSpeed = default_walkSpeed;
				runSpeed = default_runSpeed;
				chaseSpeed = default_chaseSpeed;
			}
		}
		else
		{
			if (dist <= 8 && aistate != aistates.RUNNING && aistate != aistates.CAUGHT)
			{
				SetState(aistates.CAUGHT);
			}
			// Keeps aitimer at aiactiontime so StateLoop acts on every tick while locked.
			aitimer = aiactiontime;
		}
	}

	public void SetState (aistates state)
	{
		// Repeated requests return here, so entry effects and the aitimer reset happen only on a
		// real change. The log below prints the outgoing state.
		if (state == aistate)
		{
			return;
		}

		DebugScript.DebugConsole.Print("Chaser - State is: " + aistate);

		aistate = state;
		aitimer = aiactiontime;

		switch (aistate)
		{
			case aistates.PATROLLING:
			if (!audioEngine.chasermusic1.isPlaying())
			{
				audioEngine.chasermusic1.Play();
			}
			break;
			case aistates.CHASING:
			DebugScript.DebugConsole.Print("Chaser - I'm on your tail");

			if (audioEngine.music1.isPlaying() && audioEngine.music2.isPlaying() && audioEngine.music3.isPlaying() && audioEngine.music4.isPlaying())
			{
				view.ProgressChange(99, 99);
			}

			audioEngine.chaserchase.Play(1, gameObject);
			nav.speed = chaseSpeed;
			nav.SetDestination(player.transform.position);
			break;
			case aistates.ALERTED:
			DebugScript.DebugConsole.Print("Chaser - I'm alerted to your location");

			audioEngine.chaserchase.Play(1, gameObject);
			nav.speed = runSpeed;
			nav.SetDestination(player.transform.position);
			break;
			case aistates.RUNNING:
			DebugScript.DebugConsole.Print("Chaser - Run away!");

			audioEngine.chasergrunt.Play(1, gameObject);
			nav.speed = chaseSpeed;
			// Flees 50 units straight away from the player. With the player at the origin and the
			// creature at (3,0,4), the direction is (0.6,0,0.8) and the target is (33,0,44).
			Vector3 the_dir = (transform.position - player.transform.position).normalized;
			nav.SetDestination(transform.position + the_dir * 50);
			break;
			case aistates.STUNNED:
			DebugScript.DebugConsole.Print("Chaser - Stunned!");

			if (!audioEngine.chasermusic2.isPlaying())
			{
				audioEngine.chasermusic2.Play();
			}

			// stunCooldown is multiplied by (progress + level) on every entry to STUNNED.
			stunCooldown = stunCooldown * (view.progress + view.level);
				
			stunnedtime = 0;
			audioEngine.chaserscream.Play(1, gameObject);
			nav.anim.CrossFade("stun_start", 0.05f);
			nav.SetDestination(transform.position);
			break;
			case aistates.CAUGHT:
			DebugScript.DebugConsole.Print("Chaser - Gotcha!");

			if (!audioEngine.chasermusic2.isPlaying())
			{
				audioEngine.chasermusic2.Play();
			}

			// Drops any queued ResetState from a stun or peek ending so it cannot return a caught
			// creature to OPEN.
			CancelInvoke("ResetState");
			view.timeshurt ++;
			lookAtPlayer();
			nav.anim.CrossFade("pounce_start");
			break;
			case aistates.WAITING:
			nav.SetDestination(transform.position);
			DebugScript.DebugConsole.Print("Chaser - Waiting For you to make a move");
			// firstsaw arms the WAITING checks in StateLoop, which stun on light and chase on
			// darkness.
			firstsaw = true;
			audioEngine.chasermusic1.Play();
			break;
			case aistates.PEEKING:
			DebugScript.DebugConsole.Print("Chaser - I'm watching you");

			nav.anim.CrossFade("peek_left_loop", 0.2f);
			audioEngine.chaserbreath.Play(1, gameObject);
			nav.SetDestination(transform.position);
			break;
		}
	}

	/// <summary>
	/// Called each acting CHASING tick while the creature is in view. Both timers advance by
	/// fixedDeltaTime only within leashDistance. maxchasetimer is timeperobjective *
	/// necessaryprogress, e.g. 3 * 8 = 24 seconds.
	/// </summary>
	private void StopChasePotential ()
	{
		UpdateChaseMaxTimer();

		if (dist < leashDistance)
		{
			if (actOfGod > actOfGodDelay)
			{
				// Above progress 4, each tick past actOfGodDelay has a 2% chance to relocate, and
				// RUNNING is set either way.
				if (view.progress > 4 && Random.value > 0.98) 
				{
					print("Random Reset");
					Reset();
				}
				SetState(aistates.RUNNING);
			}

			chasetimer += Time.fixedDeltaTime;
			actOfGod += Time.fixedDeltaTime;
		}

		if (chasetimer >= maxchasetimer)
		{
			print ("Leash Reset");
			SetState(aistates.RUNNING);
		}
	}

	private void StateLoop ()
	{
		aitimer++;
		// Both counters advance every tick, but aitimer is cleared to 0 after every acting tick.
		stunnedtime ++;

		if (aitimer > aiactiontime)
		{
			switch (aistate)
			{
				case aistates.PATROLLING:

				bool moved = false;

				if (Random.value > 0.75f)
				{
					audioEngine.chaserbreath.Play(1, gameObject);
				}

				// Beyond view.maxrange the creature runs straight at the player instead of
				// wandering.
				if (dist > view.maxrange)
				{
					DebugScript.DebugConsole.Print("Chaser - Moving directly to the player");

					moved = true;
					nav.speed = runSpeed;
					nav.SetDestination(player.transform.position);
					aitimer = 0 - aiactiontime * 3f;
				}

				// Picks a wander only when no path is active. There is a 60% chance to head near
				// the player, 0.4 * 0.9 = 36% near itself, and 4% to stand still.
				if (!nav.isBusy() && !moved)
				{
					if (Random.value > 0.4)
					{
						DebugScript.DebugConsole.Print("Chaser - Moving relative to player");

						nav.speed = walkSpeed;
						MoveNear(player.transform.position);
					}
					else if (Random.value > 0.1)
					{
						DebugScript.DebugConsole.Print("Chaser - Moving relative to self");

						nav.speed = walkSpeed;
						MoveNear(transform.position);
					}
					else
					{
						DebugScript.DebugConsole.Print("Chaser - Taking a break");
						nav.SetDestination(transform.position);
						aitimer = aiactiontime - 100;
					}
				}
				break;
				case aistates.CHASING:
				if (dist <= 10)
				{
					lookAtPlayer();
				}
				aitimer = aiactiontime;

				if (!isHidden())
				{
					nav.SetDestination(player.transform.position);

					if (!audioEngine.chasermusic2.isPlaying())
					{
						audioEngine.chasermusic2.Play();
					}

					StopChasePotential();
					view.SpeedBurst();
				}
				// Refreshing lastseentime every chase tick keeps the unseen timeout in
				// StateManager from firing mid-chase.
				SetLastSeen();
				break;
				case aistates.ALERTED:
				if (!isHidden())
				{
					view.SpeedBurst();
				}
				break;
				case aistates.RUNNING:
				SetLastSeen();

				// Once out of view, the player limps, HurtPlayer repeats every 0.2 s and this
				// creature disables itself. Slender may appear after a delay whose upper bound is
				// 20 - clamp(timeshurt + progress * 3, 0, 20), e.g. 20 - 14 = 6 with timeshurt 2
				// and progress 4.
				if (isHidden())
				{
					controller.ToggleLimp(true);
					InvokeRepeating("HurtPlayer", 0, 0.2f);
					Invoke("EnableSlender", Random.Range (0, 20 - Mathf.Clamp(view.timeshurt + view.progress * 3, 0, 20)));
					chaser.isEnabled(false);
				}
				break;
				case aistates.STUNNED:
				lookAtPlayer();

				if (!isHidden())
				{
					view.SpeedBurst();
				}


				// stun_start leads into stun_loop, and stunnedtime restarts there. With
				// aiactiontime 550, progress 4 and level 1, stun_end starts after 110 ticks and
				// ResetState returns to OPEN 0.2 s later.
				if (!nav.anim.IsPlaying("stun_start") && !nav.anim.IsPlaying("stun_loop"))
				{
					stunnedtime = 0;
					nav.anim.CrossFade("stun_loop");
				}
				else if (!nav.anim.IsPlaying("stun_end") && stunnedtime > aiactiontime / (view.progress + view.level))
				{
					stunnedtime = 0;
					nav.anim.CrossFade("stun_end", 0.2f);
					Invoke("ResetState", 0.2f);
				}

				break;
				case aistates.CAUGHT:
				// Sanity drains by 0.2 per acting tick only while it is above 90.
				if (view.Sanity > 90)
				{
					view.Sanity -= 0.2f;
				}
				break;
				case aistates.WAITING:
				lookAtPlayer();

				if (firstsaw && isIlluminated())
				{
					SetState(aistates.STUNNED);
				}
				else if ((firstsaw && !isIlluminated()) || (Vector3.Distance(player.transform.position, transform.position) < 5f))
				{
					DebugScript.DebugConsole.Print("Chaser - Looked away! Wrong Move!");
					BeginChase();
				}
				break;
				case aistates.PEEKING:
				// Peeking ends if the creature is out of view while the player has the light on or
				// runs, or if it is in view with the light off.
				if ((!WillBeVisible() && (flashlight.isOn() || controller.isRunning()))
					|| (WillBeVisible() && (!flashlight.isOn())))
				{
					nav.anim.CrossFade("peek_left_end", 0.2f);
					Invoke("ResetState", 0.2f);
				}
				SetLastSeen();
				break;
			}
			aitimer = 0;
		}
	}

	private void ResetState ()
	{
		SetState(aistates.OPEN);
	}

	private void SetLastSeen ()
	{
		lastseentime = Time.time;
	}

	private float LastSeen ()
	{
		return Time.time - lastseentime;
	}

	private void MoveNear (Vector3 target)
	{
		// Takes a random unit direction and scales x and z by separate random radii in
		// [minrange/3, maxrange/3], e.g. 10 to 30 for ranges 30 and 90. The result is then clamped
		// to the bounds, and y is kept from target.
		Vector2 randcircle = Random.insideUnitCircle.normalized;
		Vector3 movepos = target + new Vector3(randcircle.x * Random.Range(view.minrange/3, view.maxrange/3), 0, randcircle.y * Random.Range(view.minrange/3, view.maxrange/3));
		movepos = new Vector3(Mathf.Clamp(movepos.x, minx, maxx), movepos.y, Mathf.Clamp(movepos.z, minz, maxz));
		DebugScript.DebugConsole.Print("Chaser - movepos:" + movepos + "player position is: " + player.transform.position);
		nav.SetDestination(movepos);
	}

	private bool WillBeVisible ()
	{
		// Needs the mesh to be rendered by some camera and an open detector ray to the player.
		if (model.isVisible)
		{
			return DetectorCanSeePlayer();
		}

		return false;
	}

	private bool DetectorCanSeePlayer ()
	{
		var hit = new RaycastHit ();
		// Casts from the Detector child toward the player, up to 50 units. It counts only if the
		// first collider hit is named "FPS".
		if (Physics.Raycast(detector.position, player.transform.position - detector.position, out hit, 50.0f))
		{
			if (hit.collider.name == "FPS")
			{
				return true;
			}
		}
		return false;
	}

	private bool CanSeePlayer ()
	{
		if (base.CanSeePlayer())
		{
			return true;
		}

		if (DetectorCanSeePlayer())
		{
			return true;
		}

		return false;
	}

	private bool CanSeeFlashlight ()
	{
		var hit = new RaycastHit ();
		// Finds where the player's camera points and moves the tos marker there. It then checks
		// that a ray from this creature reaches the marker's own collider first.
		if (Physics.Raycast(player.transform.position, cam.transform.forward, out hit))
		{
			tos.transform.position = hit.point;

			var lighthit = new RaycastHit ();

			if (Physics.Raycast(transform.position, tos.transform.position - transform.position, out lighthit))
			{
				if (lighthit.collider.gameObject == tos.gameObject)
				{
					return true;
				}
			}
		}
		return false;
	}

	private void HurtPlayer ()
	{
		// Once Hurt reaches 0, it cancels every Invoke on this behaviour, including itself. It
		// then schedules a re-enable after 10 to 24 seconds, since the int overload of
		// Random.Range excludes 25.
		if (view.Hurt <= 0)
		{
			CancelInvoke();
			Invoke("EnableAfterHurt", Random.Range(10, 25));
		}
	}

	private void EnableAfterHurt ()
	{
		Reset();
		isEnabled(true);
	}

	private void EnableSlender ()
	{
		// Gives a 25% chance for slender to appear.
		if (Random.value > 0.75f)
		{
			slender.isEnabled(true);
		}
	}

	private void ToggleRenderer (bool toggle)
	{
		if (toggle)
		{
			model.material = chasermat;
			// Writes OPEN directly rather than through SetState, so no entry effects or timer
			// reset happen.
			if (aistate != aistates.WAITING)
			{
				aistate = aistates.OPEN;
			}
		}
		else
		{
			model.material = transmat;
		}

		isVisible = toggle;
	}

	public void Reset ()
	{
		// Relocates only while out of view. The target is a point at maxrange from the player,
		// snapped to a nearby node and raised 2 units. If the player can see that spot, another
		// point is picked.
		if (isHidden())
		{
			Vector3 target = new Vector3();

			Vector2 randcircle = Random.insideUnitCircle.normalized;

			target = player.transform.position + new Vector3(randcircle.x * view.maxrange, 0, randcircle.y * view.maxrange);
			Vector3 newpos = GetNodeNear(target) + new Vector3(0, 2, 0);
			print ("Getting Node Position (" + target.x + "," + target.y + "," + target.z + ") : -> New position: " + newpos);
			transform.position = newpos;
			chasetimer = 0;
			actOfGod = 0;

			if (!CanSeePlayer())
			{
				StartCoroutine(Ground(0.01f));
			}
			else
			{
				Reset();
			}
		}
	}

	/// <summary>
	/// Toggles the mover and the base object together, and restarts the unseen timeout before
	/// relocating.
	/// </summary>
	public void isEnabled (bool toggle)
	{
		audioEngine.chaserbreath.Play(1, chaser.gameObject);

		if (nav.anim != null)
		{
			nav.anim.Stop();
		}

		nav.enabled = toggle;
		SetLastSeen();
		base.isEnabled(toggle);
		chaser.Reset();
	}

	public void BeginChase ()
	{
		SetState(aistates.CHASING);
		chasetimer = 0f;
		UpdateChaseMaxTimer();
	}

	public void UpdateChaseMaxTimer ()
	{
		maxchasetimer = timeperobjective * view.necessaryprogress;
	}
}
