/*
 * Selector for the Aniso pref with options OFF, PARTIAL and FULL, loaded on start and saved after
 * every click.
 */
using UnityEngine;

public class optionsmenu_aniso : optionsmenu_base {
	
	// Use this for initialization
	void Start () {
		base.Start();
		options = new string[] {"OFF", "PARTIAL", "FULL"};
		currentSelection = PlayerPrefs.GetInt("Aniso");
		textmesh.text = options[PlayerPrefs.GetInt("Aniso")];
	}
	
	protected new void OnMouseDown() {
		base.OnMouseDown();
		PlayerPrefs.SetInt("Aniso", currentSelection);
	}
}
