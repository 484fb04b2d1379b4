/*
 * Plays ambient sound near the player on a timer that reschedules itself. Each PlaySound call
 * moves this object to a random nearby spot, picks fire, storm, or outdoor or indoor sounds from
 * the flags, and invokes itself again after a random delay. Storm mode also flashes the sun as
 * lightning. ToggleOutside cancels the pending timer and replays at once.
 */
using UnityEngine;
using System;
using System.Collections;

public class AmbientScript : BaseScript {
	public bool storm;
	public bool fire;
	[NonSerialized] public bool lightning;
	public bool daytime = true;
	public bool outside = true;
	
	public float windvolume = 0.3f;
	
	private void OnEnable() {
		Invoke("PlaySound", 0.5f);
	}
	public void PlaySound() {
		if (!view.lost) {
			Vector3 move = UnityEngine.Random.insideUnitCircle.normalized;
			// The offset is a random horizontal direction times 0 to 44 units, because the integer
			// Random.Range excludes 45.
			transform.position = player.transform.position + new Vector3(move.x * UnityEngine.Random.Range(0, 45), 0, move.y * UnityEngine.Random.Range(0, 45));
			
			// Fire mode schedules no further PlaySound call.
			if (fire) {
				if (audioEngine.outsidewind.isPlaying()) {
					audioEngine.outsidewind.Stop();
				}
				if (audioEngine.factorybass.isPlaying()) {
					audioEngine.factorybass.Stop();
				}
				if (!audioEngine.ambientfire.isPlaying()) {
					audioEngine.ambientfire.Play(0.8f);
				}
			} else if (storm) {
			
				if (audioEngine.outsidewind.isPlaying()) {
					audioEngine.outsidewind.Stop();
				}
				if (!audioEngine.rainInside.isPlaying()) {
					
					audioEngine.rainInside.Play();
				}
				if (UnityEngine.Random.value > 0.9f) {
					audioEngine.thunder.Play();
					Lightning();
				} else if (UnityEngine.Random.value > 0.5f) {
					audioEngine.thunderRolling.Play();
				}
				
				float next;
				// This is a whole number of seconds from 5 to 24. Lightning comes 0 to 4 seconds
				// before it, so always at least 1 second from now.
				next = UnityEngine.Random.Range(5, 25);
				Invoke("Lightning", next - UnityEngine.Random.Range(0, 5));
				
				Invoke("PlaySound", next);
				
			} else {
				if (outside) {
				
					if (!audioEngine.outsidewind.isPlaying()) {
						audioEngine.outsidewind.Play(windvolume);
					}
				
					if (UnityEngine.Random.value > 0.8) {
						audioEngine.outsiderare.Play(1, gameObject);
					} else {
						if (daytime) {
							if (sun.intensity > 0.5f) {
								audioEngine.outsidecommonday.Play(1, gameObject);
							}
						} else {
							audioEngine.outsidecommonnight.Play(1, gameObject);
						}
					}
				} else {
					if (!audioEngine.factorybass.isPlaying()) {
						audioEngine.factorybass.Play();
					}
				}
				// This also clears any queued Lightning calls, leaving a single PlaySound timer.
				CancelInvoke();
				Invoke("PlaySound", UnityEngine.Random.Range(3, 15));
			}
		} else {
			audioEngine.outsidewind.Stop();
		}
	}
	
	public void Lightning () {
		int strikes = UnityEngine.Random.Range(1, 4);
		StartCoroutine(LightningFlash(strikes));
	}
	
	IEnumerator LightningFlash (int strikes) {
	    while (strikes > 0)
	    {
	    	// Each of one to three strikes lights the sun at intensity 10 for one frame, then
	    	// disables it for one frame.
	    	yield return new WaitForSeconds(UnityEngine.Random.Range(0.0f,0.1f));
	    	lightning = true;
	    	sun.shadows = LightShadows.None;
	    	sun.enabled = true;
	        sun.intensity = 10;
	        strikes--;
	        
	        yield return null;
	        
	        lightning = false;
	        sun.enabled = false;
	    	sun.intensity = 0;
	    	
	    	yield return null;
	    }
	}
	
	public void ToggleOutside(bool toggle) {
		outside = toggle;
		CancelInvoke();
		PlaySound();
	}
}
