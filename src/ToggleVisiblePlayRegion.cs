/*
 * ToggleRegion(true) enables terrains whose name contains "House", and the House object, while
 * disabling every other terrain. ToggleRegion(false) does the reverse, and Start applies false.
 */
using UnityEngine;

public class ToggleVisiblePlayRegion : MonoBehaviour {
	
	Terrain[] terrains;
	GameObject house;
	
	void Start () {
		// The terrain list is captured once here and reused by every later toggle.
		terrains = GameObject.FindObjectsOfType(typeof(Terrain)) as Terrain[];
		house = GameObject.Find("House");
		ToggleRegion(false);
	}
	
	public void ToggleRegion (bool toggle) {
		foreach (Terrain t in terrains) {
			if (t.name.IndexOf("House") != -1) 
				t.gameObject.SetActive(toggle);
			else
				t.gameObject.SetActive(!toggle);
		}
		
		house.SetActive(toggle);
	}
}
