/*
 * Animation-event hooks for a cutscene that forward to a flickering light, the glitch effect and
 * the TV's flashback transition, with both objects found by name in Awake. EnableFlickerLight runs
 * the flicker for 0.4 s; DisableFlickerLight then resets the light's intensity to 1 and stops the
 * flicker.
 */
using UnityEngine;

public class CineAnimationEvents : MonoBehaviour {
	
	interaction_player_flashback transition;
	light_effects_flicker girllightflicker;
	
	// Use this for initialization
	void Awake () {
		transition = GameObject.Find("TV").GetComponent<interaction_player_flashback>();
		girllightflicker = GameObject.Find("GirlLight").GetComponent<light_effects_flicker>();
	}
	
	public void EnableFlickerLight(){
		girllightflicker.enabled = true;
		Invoke("DisableFlickerLight", 0.4f);
	}
	private void DisableFlickerLight(){
		girllightflicker.light.intensity = 1f;
		girllightflicker.enabled = false;
	}
	
	public void FlickerSubtle(){
		// FlickerSubtle uses a short glitch with a low random strength, while FlickerCam is longer
		// and draws from a higher range.
		Game.values.glitch.GlitchEffect(0.1f, Random.Range(0f, 15f));
	}
	public void FlickerCam(){
		Game.values.glitch.GlitchEffect(0.2f, Random.Range(25f, 55f));
	}
	public void GrabCam(){
		transition.Transition();
	}
	public void FinishTransition(){
		transition.FinishTransition();
	}
}
