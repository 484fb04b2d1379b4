/*
 * Small components for tentacle objects. Some move them: spinning, drifting toward the player, or
 * wobbling on sine waves. One counts how many tentacles touch the player and sets the view's
 * caught flag when four do at once. comehither keeps its starting local position for reset, and
 * SlenderMan enables and disables both comehither and oscillator during a chase.
 */
using System;
using UnityEngine;

public class TentacleGotcha : MonoBehaviour {
	
	bool entangled;

	void OnCollisionEnter(Collision other) {
		if (other.gameObject == Game.values.player) {
			if (!entangled) {
				entangled = true;
				// The flag keeps each tentacle counted once until it stops touching the player, so
				// a fourth simultaneous touch exceeds 3.
				Game.values.view.entangled += 1;
			}
			if (Game.values.view.entangled > 3) {
				//You just got caught, man.
				Game.values.view.caught = true;
			}
		}
	}
	
	void OnCollisionExit(Collision other) {
		if (other.gameObject == Game.values.player) {
			if (entangled) {
				entangled = false;
				Game.values.view.entangled -= 1;
			}
		}
	}
}

public class TentacleSpin : MonoBehaviour {
	
	public bool reverse;

	void FixedUpdate() {
		if (!reverse) {
			// This turns 1.5 degrees about y per physics step, which is 75 degrees per second at
			// Unity's default 0.02 s fixed step.
			transform.Rotate(0, 1.5f, 0);
		} else {
			transform.Rotate(0, -1.5f, 0);
		}
	}
}

public class comehither : MonoBehaviour {
	public float speed = 0.001f;
	[NonSerialized] public Vector3 localpos;
	
	void Start() {
		// SlenderMan's cleanup snaps the tentacle back to this position.
		localpos = transform.localPosition;
	}
	
    void LateUpdate() {
        Vector3 flattenedVector = new Vector3(Game.values.player.transform.position.x - transform.position.x, Game.values.player.transform.position.y - transform.position.y, Game.values.player.transform.position.z - transform.position.z);
        float move = speed * Time.deltaTime;
        // The tentacle moves speed units per second straight at the player, vertical offset
        // included.
        transform.position = (transform.position + flattenedVector.normalized * move);
    }
}

public class oscillator : MonoBehaviour {
 
	private float theta2;
	private float theta;
	private float randomAmplitude;
	private float verticalDrift;
	private float sidewaysDrift;
	
 
 	public float offset;
 	public bool invert;
 
	public float amplitude = 5.0f;
	public float speed = 0.03f;
	public float height = 0.05f;
 
	private float axisOffset = 135; 
	private float speed2 = 0.03f;

 	void OnEnable() {
 		if (UnityEngine.Random.value > 0.5f) {
 			sidewaysDrift = height;
 		} else {
 			sidewaysDrift = -height;
 		}
 		verticalDrift = height;
 		
 		// The integer Random.Range gives 0 or 1, so the initial drift lasts at most one second.
 		Invoke ("DisableHeight", UnityEngine.Random.Range(0, 2));
 	}
 
 	void DisableHeight() {
 		verticalDrift = 0;
 		sidewaysDrift = 0;
 	}
 
	void Start() {
		if (invert) {
			theta2 = 360-axisOffset*speed2;
			theta = 360-offset*speed;
			speed = -speed;
		} else {
			theta2 = axisOffset*speed2;
			theta = offset*speed;
		}
		randomAmplitude = UnityEngine.Random.Range(0, amplitude);
	}
 
	void FixedUpdate() { 
		if(theta > 360) {
			theta = 0;
		} else if(theta < 0) {
			theta = 360;
		}
		
		if(theta2 > 360) {
			// A new amplitude is rolled each time theta2 wraps.
			randomAmplitude = UnityEngine.Random.Range(0, amplitude);
			theta2 = 0;
		} else if(theta2 < 0) {
			randomAmplitude = UnityEngine.Random.Range(0, amplitude);
			theta2 = 360;
		}
		
		// Offsets are added to the current world position every step, not set from a fixed rest
		// point.
		transform.position = transform.position + new Vector3( 0, ((randomAmplitude * Mathf.Sin(theta)) + verticalDrift), (((randomAmplitude * Mathf.Sin(theta2)) + (sidewaysDrift * 0.15f)) / 1.5f));
       	theta += speed;
       	theta2 += speed2;
	}
}
public class starttrail : MonoBehaviour {
	private Component[] trails;
	
	void Start() {
		animation.Play("tentacles");
		Invoke("Trails", 0.2f);
	}
	
	void Trails() {
		trails = GetComponentsInChildren(typeof(TrailRenderer));
		foreach (TrailRenderer t in trails) {
			t.time = 50;
		}
	}
}
