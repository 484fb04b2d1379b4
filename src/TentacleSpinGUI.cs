/*
 * Animates a set of scene objects that it finds by name. From Start, three tentacles pulse their z
 * scale forever. Three twirls can be shown and pulsed, or stopped and hidden, through
 * ToggleTwirls. Start caches each twirl's original scale before hiding the twirls, and
 * ToggleTwirls(true) restores that scale before starting each new tween. All six objects must
 * exist when Start runs.
 */
using UnityEngine;

public class TentacleSpinGUI : MonoBehaviour {

	GameObject tentacle1;
	GameObject tentacle2;
	GameObject tentacle3;
	
	GameObject twirl1;
	GameObject twirl2;
	GameObject twirl3;
	
	/// <summary>
	/// These scales are read in Start before any tween runs. A stopped tween leaves the scale
	/// wherever it was, so the cached values are needed to restart from the same point.
	/// </summary>
	Vector3 twirlscale1;
	Vector3 twirlscale2;
	Vector3 twirlscale3;

	// Use this for initialization
	void Start () {
	
		tentacle1 = GameObject.Find("Tentacle1");
		tentacle2 = GameObject.Find("Tentacle2");
		tentacle3 = GameObject.Find("Tentacle3");
		
		twirl1 = GameObject.Find ("Twirl1");
		twirl2 = GameObject.Find ("Twirl2");
		twirl3 = GameObject.Find ("Twirl3");
		
		twirlscale1 = twirl1.transform.localScale;
		twirlscale2 = twirl2.transform.localScale;
		twirlscale3 = twirl3.transform.localScale;
	
		
		
		ToggleTwirls (false);
		
	
		// Periods of 10, 12 and 8 seconds keep the three tentacles out of step with each other.
		iTween.ScaleTo(tentacle1,iTween.Hash("time",10, "z", -0.062569f, "looptype",iTween.LoopType.pingPong,"easetype",iTween.EaseType.easeInOutCubic));
		iTween.ScaleTo(tentacle2,iTween.Hash("time",12, "z", -0.062569f, "looptype",iTween.LoopType.pingPong,"easetype",iTween.EaseType.easeInOutCubic));
		iTween.ScaleTo(tentacle3,iTween.Hash("time",8, "z", -0.062569f, "looptype",iTween.LoopType.pingPong,"easetype",iTween.EaseType.easeInOutCubic));
	}
	
	
	
	
	
	public void ToggleTwirls(bool togglecontrol){
		
		if(togglecontrol){
		
			twirl1.SetActive (true);
			twirl2.SetActive (true);
			twirl3.SetActive (true);
			
			twirl1.transform.localScale = twirlscale1;
			twirl2.transform.localScale = twirlscale2;
			twirl3.transform.localScale = twirlscale3;
			

			iTween.ScaleTo(twirl1,iTween.Hash("name","twirl1","time",4, "z", -1.1f, "delay", 1.0f, "looptype",iTween.LoopType.pingPong,"easetype",iTween.EaseType.easeInOutCubic));
			iTween.ScaleTo(twirl2,iTween.Hash("name","twirl2","time",4, "z", 0.8f, "delay", 2.0f, "looptype",iTween.LoopType.pingPong,"easetype",iTween.EaseType.easeInOutCubic));
			iTween.ScaleTo(twirl3,iTween.Hash("name","twirl3","time",4, "z", -1.1f, "looptype",iTween.LoopType.pingPong,"easetype",iTween.EaseType.easeInOutCubic));
		}
		
		else{
		
			iTween.StopByName("twirl1");
			iTween.StopByName("twirl2");
			iTween.StopByName("twirl3");
			
			twirl1.SetActive (false);
			twirl2.SetActive (false);
			twirl3.SetActive (false);
		
		
		}
		
	}
	
}
