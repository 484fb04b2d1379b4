/*
 * Drives a stalking enemy from FixedUpdate. Each physics step measures the distance to the player,
 * drains the view's Sanity while isVisible is set and isHidden is false, and runs SlenderLogic,
 * whose step counters decide when to move. CalculateMove sends a target to tosnav. OnPathComplete,
 * when called, hides the model, teleports it to tos and starts Ground. ToggleRenderer, assigned to
 * _OnGroundedEvent, shows or hides the model. On the mountains level, tentacle children chase the
 * player while the enemy is seen.
 */
using UnityEngine;
using System;

public class SlenderMan : AIBaseScript {
	public bool chasing;
	public bool porting;
	public bool ported;
	public int makejump;
	public int mightport;
	public int lastsawrange;
	public int seencount;
	public bool willbeEnabled;
	public Animation anim;
	
	protected float lastsighttime;
	
	protected Material slendermat;
	protected Transform tentacles;
	protected Vector3 center;
	protected float dist;
	protected int movetype;
	protected bool isVisible;
	protected MoveInstantly nav;
	protected Renderer slenderdist;
	
	private bool tentaclesChasing;
	private Animation tentacleTrailAnim;
	private TrailRenderer[] tentacleTrails;
	private oscillator[] tentacleWaveMovement;
	private comehither[] tentacleChase;

	public float maxx = 500;
	public float minx = 195;
	public float maxz = 390;
	public float minz = 165;
	public float maxdeviation = 4;

	/// <summary>
	/// jumptime and porttime count FixedUpdate steps; makejump and mightport rise by one each step
	/// toward them.
	/// </summary>
	public int jumptime = 550;
	public int porttime = 100;
	
	public int angerthreshold = 4; //How many times you must look away from slender before he relocates. Rough estimate.
	protected float cooldowntime = 25f; //This is the amount of time that must pass before the sight "cooldown" is reset, allowing you to look at slender again.
	

	protected void Start() {
		base.Start();
		
		// Starting the clock here means no sighting reaction fires in the first 25 seconds.
		lastsighttime = Time.time;
		
		nav = (MoveInstantly)gameObject.GetComponent(typeof(MoveInstantly));
		slenderdist = transform.FindChild("Distortion").renderer;
		anim = transform.FindChild("Slender").animation;
		model = (SkinnedMeshRenderer)transform.FindChild("Slender").GetComponentInChildren(typeof(SkinnedMeshRenderer));
		slendermat = model.material;
		tentacles = transform.FindChild("TentacleController");
		tentacles.localScale = new Vector3(0, 0, 0);
		
		_OnGroundedEvent = ToggleRenderer;
		
		audioEngine.slenderRoam.Play( 1, gameObject );
		
		// This calls the base version directly, skipping this class's sanity and counter reset.
		base.isEnabled(false);
		
		// The tentacle arrays are filled only here; isHidden and the chase methods read them only
		// on this level.
		if (Application.loadedLevel == GameManager.lvl_mountains) {
			tentacleTrails = gameObject.GetComponentsInChildren<TrailRenderer>();
			tentacleWaveMovement = gameObject.GetComponentsInChildren<oscillator>();
			tentacleChase = gameObject.GetComponentsInChildren<comehither>();
		}
	}
	
	protected void FixedUpdate() {
		if (!controls.isPaused() && !view.lost) {
			center = new Vector3(transform.position.x, transform.position.y + 0.99f, transform.position.z);
			dist = Vector3.Distance(center, player.transform.position);
			if (isVisible) {
				ProximityTest();
			}
			if (!isHidden() && isVisible) {
				LowerSanity();
			} else {
				lookAtPlayer();
				slenderdist.enabled = false;
				view.cansee = false;
				view.Sanity += 0.1f;
				
				audioEngine.slenderRoam.Volume( Mathf.Clamp01( audioEngine.slenderRoam.Volume() - 0.05f ) );
			}
			
			SlenderLogic();
		}
	}
	
	/// <summary>
	/// Within 30 units, a ray from the player that first hits this object sets chasing, or catches
	/// the player at 2 units or less. A blocked ray leaves chasing unchanged.
	/// </summary>
	protected void ProximityTest() {
		RaycastHit hit;
		if (dist < 30) {
			if (Physics.Raycast(player.transform.position, (center - player.transform.position).normalized, out hit)) {
				if (hit.collider.gameObject == gameObject) {
					if (dist <= 2) {
						DebugScript.DebugConsole.Print("Slender - Caught You");
						chasing = false;
						view.caught = true;
					} else {
						chasing = true;
					}
				}
			}
		} else {
			chasing = false;
		}
	}
	
	protected void SlenderLogic() {
		mightport += 1;
		makejump += 1;
		
		if (Application.loadedLevel == GameManager.lvl_mountains || isHidden() || view.progress + view.level >= 6) {
		
			if (!view.caught) {
				// The threshold shrinks by 50 steps per unit of progress plus level: with jumptime
				// 550 and a sum of 3, a jump is due after 400 steps.
				if (makejump >= jumptime - (view.progress + view.level) * 50) {
				
					if (!chasing || (dist > 10 && UnityEngine.Random.value <= 0.2)) {
						makejump = 0;
						
						// Far beyond maxrange, or on a 10% roll before progress 8, the enemy
						// repositions around the player. Otherwise, once mightport passes
						// porttime, it has a 50% chance to do so; before that, it steps toward the
						// player.
						if ((dist > view.maxrange || UnityEngine.Random.value <= 0.1) && view.progress < 8) {
							CalculateMove(2);
						} else {
							if (mightport > porttime) {
								mightport = 0;
								if (UnityEngine.Random.value <= 0.5) {
									CalculateMove(2);
								}
							} else {
								CalculateMove(1);
							}
						}
					}
					
				//If the player is not in view of the slender man, then he will home in on the player.
				} else if (!model.isVisible && !view.cansee && !nav.isBusy() && ported && view.progress > 1) {
					// Speed is progress plus level, plus 2 on hardcore or 0.5 otherwise, so a sum
					// of 4 gives 6 or 4.5.
					if (GameManager.isHardcore()) {
						nav.speed = (view.progress + view.level) * 1 + 2;
					} else {
						nav.speed = (view.progress + view.level) * 1 + 0.5f;
					}
					nav.SetDestination(player.transform.position);
					anim.CrossFade( "walk" );
				}
			} else {
				mightport = 0;
			}
		} else {
			mightport = 0;
		}
	}
	
	protected void MoveSlender( Vector3 moveto ) {
		tosnav.SetDestination( moveto );
	}
	
	public void OnPathComplete() {
		nav.Stop();
		tos.lookAtPlayer();
		
		// It teleports on the mountains, at progress plus level 6 or more, when tos is hidden and
		// this enemy is hidden or not shown, or when the flashlight is not on and focused;
		// otherwise it retries.
		if (Application.loadedLevel == GameManager.lvl_mountains || view.progress + view.level >= 6 || ((tos.isHidden() && (isHidden() || !isVisible)) || !flashlight.isOnAndFocused())){
			ToggleRenderer( false );
			DebugScript.DebugConsole.Print("Slender - Moved to: " + tos.transform.position + "Player is at: " + player.transform.position);
			transform.position = new Vector3( tos.transform.position.x, tos.transform.position.y, tos.transform.position.z );

			RaycastHit hit;
			
			// Only a downward hit on an object whose name contains Terrain drops the position onto
			// the ground below tos.
			if (Physics.Raycast(tos.transform.position, Vector3.down, out hit) && hit.transform.name.IndexOf("Terrain") != -1) {
				transform.position = new Vector3(tos.transform.position.x, tos.transform.position.y - hit.distance, tos.transform.position.z );
			}
			
			StartCoroutine( Ground( 0.01f ) );
			ported = true;
			porting = false;
		} else {
			Reset();
			// The retry target lies past the player, on the side away from this enemy, minrange to
			// maxrange units out.
			MoveSlender(player.transform.position + (player.transform.position - transform.position).normalized * UnityEngine.Random.Range(view.minrange, view.maxrange));
			DebugScript.DebugConsole.Print("Slender - Move Failed. Retrying behind the player - Slender hidden: " + isHidden() + "Tos: " + tos.isHidden());
		}
	}
	
	public void CalculateMove(int pmovetype) {
		int attempts = 0;
		
		porting = true;
		
		movetype = pmovetype;
		if (movetype == 1) {
			Vector3 moveto;
			// Beyond minrange it steps maxdeviation units straight toward the player, without
			// clamping. When closer, it picks a random point around the body, clamped into the
			// area bounds.
			if (dist > view.minrange) {
				moveto = transform.position + (player.transform.position - transform.position).normalized * maxdeviation;
				MoveSlender(moveto);
			} else {
				Vector2 move = UnityEngine.Random.insideUnitCircle;
				moveto = center + new Vector3(move.x * (view.minrange + UnityEngine.Random.Range(1, maxdeviation)), 0, move.y * (view.minrange + UnityEngine.Random.Range(1, maxdeviation)));
				moveto = new Vector3(Mathf.Clamp(moveto.x, minx, maxx), moveto.y, Mathf.Clamp(moveto.z, minz, maxz));
				MoveSlender(moveto);
			}
			DebugScript.DebugConsole.Print("Slender - Move 1 At: " + moveto + " - attempt: " + attempts);
		} else if (movetype == 2) {
			float tempmin;
			float tempmax;
			// When off terrain on a 50% roll, or after angerthreshold new sightings, the ring
			// shrinks to an eighth of the cached ranges and seencount restarts.
			if ((controller.surface.name.IndexOf("Terrain") == -1 && UnityEngine.Random.value > 0.5f) || seencount >= angerthreshold) {
				seencount = 0;
				tempmin = view.minRangeCache / 8;
				tempmax = view.maxRangeCache / 8;
			} else {
				tempmin = view.minrange;
				tempmax = view.maxrange;
			}
			Vector2 move = UnityEngine.Random.insideUnitCircle.normalized;
			// x and z get separate random distances, so the offset only roughly lies between
			// tempmin and tempmax.
			Vector3 moveto = player.transform.position + new Vector3(move.x * UnityEngine.Random.Range(tempmin, tempmax), 0, move.y * UnityEngine.Random.Range(tempmin, tempmax));
			moveto = new Vector3(Mathf.Clamp(moveto.x, minx, maxx), moveto.y, Mathf.Clamp(moveto.z, minz, maxz));
			Reset();
			MoveSlender(moveto);
			DebugScript.DebugConsole.Print("Slender - Move 2 - movepos:" + moveto);
			
		}
	}
	
	protected void LowerSanity() {
		if (!tentaclesChasing) {
			TentacleChase();
		}
		
		audioEngine.slenderRoam.Volume( Mathf.Clamp01( audioEngine.slenderRoam.Volume() + 0.5f ) );
		
		if (!audioEngine.music1.isPlaying() && !audioEngine.music2.isPlaying() && !audioEngine.music3.isPlaying() && !audioEngine.music4.isPlaying()) {
			view.ProgressChange( 99, 99 );
		}
		// cansee is false only after a step without a sighting, so seencount rises once per new
		// sighting.
		if (!view.cansee) {
			seencount +=1;
		}
		
		//Lower sanity faster with closer proximity.
		float sanitylower;
		
		// The per-step drain halves every 10 units with the flashlight focused and every 5
		// without: at 10 units it is 0.5 or 0.25.
		if (flashlight.isOnAndFocused()) {
			sanitylower = Mathf.Pow(2, -(dist)/10);
		} else {
			sanitylower = Mathf.Pow(2, -(dist*2)/10);
		}
	
		if (!anim.IsPlaying("dramatic1") && !anim.IsPlaying("dramatic2")) {
			if (UnityEngine.Random.value > 0.25f) {
				anim.CrossFade("idle", 0.5f);
			} else {
				anim.CrossFade("idle2", 0.5f);
			}
		}

		// Reactions are tiered by range. lastsawrange records the last tier fired (0 close, 1 mid,
		// 2 far), so a closer tier can follow before the 25 second cooldown ends: after a far
		// reaction the mid one may fire, and after a mid one the close one may fire.
		if (dist < 15) {
			if (SightCooldown() || lastsawrange > 0) {
				if (PlayerConeTest()) {
					lastsawrange = 0;
					view.SpeedBurst();
					glitch.GlitchEffect(0.16f, 0.5f);
					
					view.audioEngine.slendersight3.Play();
					if (dist < 6) {
						anim.CrossFade("dramatic2", 0.2f);
					} else {
						anim.CrossFade("dramatic1", 0.2f);
					}
					ResetSightCooldown();
				}
			}
		} else if (!view.cansee && dist < 25 && (SightCooldown() || lastsawrange > 1)) {
			lastsawrange = 1;
			glitch.GlitchEffect(0.16f, 60f);
			
			view.audioEngine.slendersight2.Play();
			ResetSightCooldown();
		} else if (!view.cansee && SightCooldown() && dist < 45) {
			lastsawrange = 2;
			glitch.GlitchEffect(0.16f, 50f);
			
			view.audioEngine.slendersight1.Play();
			ResetSightCooldown();
		}
		
		view.cansee = true;
		view.Sanity -= sanitylower;
		
		if (UnityEngine.Random.value < 0.25f) {
			slenderdist.enabled = true;
		} else {
			slenderdist.enabled = false;
		}
		
		// Growth updates every 0.02 seconds until a CancelInvoke stops it.
		if (!IsInvoking("GrowTentacles")) {
			InvokeRepeating("GrowTentacles", 0f, 0.02f);
		}
		nav.Stop();
	}
	
	public void GrowTentacles() {
		// Above 80 Sanity the tentacles vanish and all invokes stop. Below that, scale grows as
		// Sanity falls: at 30 it is 0.5, 0.5, 0.3125.
		if (view.Sanity > 80) {
			tentacles.localScale = new Vector3(0,0,0);
			CancelInvoke();
		} else {
			tentacles.localScale = new Vector3( ((80 - view.Sanity) * 0.01f), ((80 - view.Sanity) * 0.01f), ((80 - view.Sanity) * .00625f) );
		}
		// Here the full scale, equal to Sanity 0, replaces the computed one.
		if (view.lost || Application.loadedLevel == GameManager.lvl_mountains) {
			tentacles.localScale = new Vector3(0.8f, 0.8f, 0.5f);
		}
	}
	
	public void isEnabled(bool toggle) {
		TentacleChaseCleanup();
		
		audioEngine.slenderRoam.Volume(0f);
		
		ported = false;
		if (!isHidden()) {
			glitch.GlitchEffect(0.12f, 100f);
		}
		
		// Counters set to their thresholds make the first SlenderLogic step after this already due
		// to jump and port.
		makejump = jumptime;
		mightport = porttime;
		
		view.Sanity = 100;
		
		base.isEnabled(toggle);
	}
	
	public void ToggleRenderer(bool toggle) {
		if (toggle) {
			// The model is shown with a glitch when this enemy or tos is in view, except on the
			// mountains below progress 6. In every other case it is shown quietly, with both
			// counters zeroed.
			if ((!isHidden() || !tos.isHidden()) && (view.progress >= 6 || Application.loadedLevel != GameManager.lvl_mountains)) {
				isVisible = true;
				glitch.GlitchEffect(0.16f, 500f);
				model.material = slendermat;
			} else if ((!isHidden() || !tos.isHidden()) && view.progress <= 6 && Application.loadedLevel != GameManager.lvl_flashback && Application.loadedLevel != GameManager.lvl_mountains) {
				DebugScript.DebugConsole.Print("Slender - Caught a glitchport. Re-calculating move.");
				CalculateMove(2);
			} else {
				mightport = 0;
				makejump = 0;
				isVisible = true;
				model.material = slendermat;
			}

			TentacleChaseCleanup();
			
		} else {
			isVisible = false;
			model.material = transmat;
			tentacles.localScale = new Vector3(0,0,0);
			CancelInvoke();
		}
	}
	
	private void Reset() {
		// This moves the tos helper to the point GetNodeNear returns for a spot 5 units along x
		// and z and 2 up from the player.
		tosnav.transform.position = GetNodeNear(player.transform.position + new Vector3(5f, 2f, 5f));
	}
	
	private bool SightCooldown() {
		if (Time.time > cooldowntime + lastsighttime) {
			return true;
		}
		return false;
	}
	
	private void ResetSightCooldown() {
		lastsighttime = Time.time;
	}
	
	private void TentacleChase() {
		if (Application.loadedLevel == GameManager.lvl_mountains) {
			tentaclesChasing = true;
			foreach(oscillator wave in tentacleWaveMovement) {
				wave.enabled = true;
			}
			foreach(comehither c in tentacleChase) {
				c.enabled = true;
				if (GameManager.isHardcore()) {
					// Speed is 24 times the share of necessaryprogress, clamped to 4..6 on
					// hardcore or 3..5 otherwise: at a quarter, 24 × 0.25 = 6 gives 6 or 5.
					c.speed = Mathf.Clamp(24 * ((float)view.progress / view.necessaryprogress), 4, 6);
				} else {
					c.speed = Mathf.Clamp(24 * ((float)view.progress / view.necessaryprogress), 3, 5);
				}
			}
			foreach(TrailRenderer t in tentacleTrails) {
				t.time = 50;
				t.enabled = true;
			}
		}
	}
	
	private void TentacleChaseCleanup() {
		if (Application.loadedLevel == GameManager.lvl_mountains) {
			tentaclesChasing = false;
			foreach(oscillator wave in tentacleWaveMovement) {
				wave.enabled = false;
			}
			foreach(comehither c in tentacleChase) {
				// Each tentacle returns to its Start local position, and a trail time of 0 clears
				// the trails while leaving them enabled.
				c.transform.localPosition = c.localpos;
				c.enabled = false;
			}
			foreach(TrailRenderer t in tentacleTrails) {
				t.time = 0;
			}
		}
	}
	
	public void TentacleFullCleanup() {
		foreach(TrailRenderer t in tentacleTrails) {
			t.enabled = false;
			if (t.audio != null) {
				t.audio.Stop();
			}
		}
	}
	
	private bool isHidden() {
		if (Application.loadedLevel == GameManager.lvl_mountains) {
			// On the mountains, any visible tentacle trail means the enemy counts as in sight.
			foreach(TrailRenderer t in tentacleTrails) {
				if(t.isVisible) {
					return false;
				}
			}
		}
		
		return base.isHidden();
	}
}
