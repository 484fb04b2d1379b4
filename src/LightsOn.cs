using UnityEngine;
using System.Collections;

/// <summary>
/// Darkens the scene's lights at start and brings back a share of them that follows objective
/// progress.
/// </summary>
public class LightsOn : BaseScript {
	
	public Light[] exceptions;
	
	Light[] lights;
	float[] intensities;
	public float delay = 0.5f;
	
	void Start () {
		// Shuffled so that each share of progress lights a random set of rooms.
		lights = SpawnController.ShuffleArrayObject(GameObject.FindObjectsOfType(typeof(Light))) as Light[];
		intensities = new float[lights.Length];
		
		for (int i = 0; i < lights.Length; i++) {
			// Lights in the exception list, under "ElevatorLights" or under a "Switch"-tagged
			// parent are set to null and never touched again; a light with no parent is darkened.
			if (!isException(lights[i]) && (lights[i].transform.parent == null || lights[i].transform.parent.name != "ElevatorLights" && lights[i].transform.parent.tag != "Switch")) {
				intensities[i] = lights[i].intensity;
				lights[i].intensity = 0;
			}
			else lights[i] = null;
		}
	}
	
	public void TurnLightsOn () {
		// The count is lights.Length times progress over necessaryprogress: 40 lights at 3 of 12
		// lights the first 10.
		for (int i = 0; i < Mathf.Clamp((int)(lights.Length * ((float)view.progress/view.necessaryprogress)), 0, lights.Length); i++) {
			if (lights[i] != null && lights[i].intensity != intensities[i])  {
				StartCoroutine(TurnLightOn(lights[i], intensities[i], delay));
				// Staggers the lights half a second apart, and delay goes back to 0.5 after the
				// loop so the next call starts fresh.
				delay += 0.5f;
			}
		}
		delay = 0.5f;
	}
	
	IEnumerator TurnLightOn (Light light, float intensity, float delay) {
 		// Loops until the intensity matches, and the sound plays on each pass.
 		while (light.intensity != intensity) {
			Transform child = null;
			yield return new WaitForSeconds(delay);
			
			light.intensity = intensity;
			if (light.transform.GetChildCount() > 0) {
				child = light.transform.GetChild(0);
			}
			
			if (child != null) child.light.intensity = intensity;
			
			// A ShadowQuality setting of 3 (off) switches shadows off on the light and its first child.
			if (PlayerPrefs.GetInt("ShadowQuality") == 3) {
				light.shadows = LightShadows.None;
				if (child != null) child.light.shadows = LightShadows.None;
			}
			
			audioEngine.lightson.Play(1, light.gameObject, "", 500);
			
			yield return null;
		}
	}
	
	bool isException (Light light) {
		for (int i = 0; i < exceptions.Length; i++) {
			if (light == exceptions[i]) return true;
		}
		return false;
	}
}
