/*
 * Bloom toggle using the default OFF/ON options, so the saved Bloom value must be 0 or 1 to index
 * them.
 */
using UnityEngine;

public class optionsmenu_bloom : optionsmenu_base {
	// Use this for initialization
	void Start () {
        base.Start();
        textmesh.text = options[PlayerPrefs.GetInt("Bloom")];
        currentSelection = PlayerPrefs.GetInt("Bloom");
	}
	
	protected new void OnMouseDown() {
		base.OnMouseDown();
		PlayerPrefs.SetInt("Bloom", currentSelection);
	}
}
