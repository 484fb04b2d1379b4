using UnityEngine;
using System.Collections;

public class FactoryPerformance_InsideOutside : MonoBehaviour 
{
	//Attach this script to a trigger collider (set in inspector, not code)
	//and it will disable terrain patches and set other options (such as directional light).
	public FactoryPerformance_InsideOutside pair;
	public Terrain terrain1, terrain2, terrain3;
	public Light directionalLight;

	public bool onEnterSetTo = false;
	public Behaviour script;
	public bool activateFlashlight = true;

	public bool togglePlayerlighting = false;
	public bool toggleAmbience = false;
	public bool toggleSkybox = false;

	private AmbientScript ambiance;
	
	// Use this for initialization
	void OnEnable()
	{
		// A trigger with no script of its own borrows its pair's, so one assignment serves both
		// ends.
		if (script == null && pair != null)
		{
			script = pair.script;
		}

		ambiance = GameObject.Find("FPS/AmbientSounds").GetComponent<AmbientScript>();

		if (toggleSkybox)
			RenderSettings.skybox.SetFloat("_Blend", 0);
	}
	
	void OnTriggerEnter(Collider other)
	{
		if (other.name == "FPS")
		{
			if (Game.values != null && !onEnterSetTo && activateFlashlight && !Game.values.flashlight.isOn())
				Game.values.flashlight.ToggleFlashlight();

			// Entering one trigger disables it and arms its pair, so the player must cross the
			// other before this one fires again.
			if (pair != null)
				pair.collider.enabled = true;
			
			collider.enabled = false;
			
			StartCoroutine(SetToBool(onEnterSetTo));

			if (toggleAmbience)
			{
				if (ambiance == null && pair != null)
					ambiance = pair.ambiance;

				// Ambience flips rather than being set, so it stays correct only while triggers
				// alternate as paired.
				ambiance.ToggleOutside(!ambiance.outside);
			}

			if (togglePlayerlighting && !onEnterSetTo)
			{
				// Going inside the sun stops lighting layers 12, 13, 16 and 27; going outside
				// restores 27 while still excluding 12, 13 and 16.
				Game.values.sun.cullingMask = ~((1 << 12) | (1 << 13) | (1 << 16) | (1 << 27));
			}
			else if (togglePlayerlighting)
			{
				Game.values.sun.cullingMask = ~((1 << 12) | (1 << 13) | (1 << 16));
			}
		}
	}
	
	//Waiting a second then disabling is also a nice drawn out! (and looks less awkward while you're in the middle of leaving).
	IEnumerator SetToBool(bool theBool)
	{
		while (true)
		{
			// Changes apply after a one-second delay; StopAllCoroutines then ends this loop, so it
			// runs only once.
			yield return new WaitForSeconds(1);

			if (terrain1 != null)
				terrain1.gameObject.SetActive(theBool);
			
			if (terrain2 != null)
				terrain2.gameObject.SetActive(theBool);
			
			if (terrain3 != null)
				terrain3.gameObject.SetActive(theBool);
			
			if (directionalLight != null)
				directionalLight.gameObject.SetActive(theBool);

			if (script != null)
				script.enabled = theBool;

			if (toggleSkybox)
				RenderSettings.skybox.SetFloat("_Blend", BaseScript.BoolToInt(!theBool));
			
			StopAllCoroutines();
			yield return null;
		}
	}
}
