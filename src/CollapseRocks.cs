/*
 * Sets off the rock collapse when the player enters this trigger. At start the tower light and
 * barricade are hidden and the three fire emitters are found. On entry the light and barricade
 * appear, each emitter spawns its fires, fire ambiance starts, and the camera shakes to a quake
 * sound.
 */
using UnityEngine;

public class CollapseRocks : MonoBehaviour {

	public GameObject towerfirelight;
	private GameObject barricade;
	private FirePoints firepoints1;
	private FirePoints firepoints2;
	private FirePoints firepoints3;

	void Start()
	{
		towerfirelight.SetActive(false);
		
		firepoints1 = GameObject.Find("Fire Emitter Large").GetComponent<FirePoints>();
		firepoints2 = GameObject.Find("Fire Emitter Medium").GetComponent<FirePoints>();
		firepoints3 = GameObject.Find("Fire Emitter Small").GetComponent<FirePoints>();
		barricade = GameObject.Find("Barricade");
		barricade.SetActive(false);
	}
	
	void OnTriggerEnter (Collider other)
	{
		if(other.collider.gameObject == Game.values.player)
		{
			towerfirelight.SetActive(true);
			
			firepoints1.SpawnFire();
			firepoints2.SpawnFire();
			firepoints3.SpawnFire();
			barricade.SetActive(true);
			Game.values.ambiance.fire = true;
			Game.values.ambiance.PlaySound();
			Game.values.camscript.DoEarthQuake(0.05f, 0.1f, 3f, 0.25f, 0.25f);
            Game.values.audioEngine.earthQuake.Play(1f, null, "", 500f);

			// Disabling this object's collider stops further trigger events, so the collapse runs
			// only once.
			collider.enabled = false;
		}
	}
}
