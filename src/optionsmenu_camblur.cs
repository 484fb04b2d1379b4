/*
 * Selector for the CamBlur pref, with OFF, LOW or HIGH, loaded on start and saved after each
 * click.
 */
using UnityEngine;

public class optionsmenu_camblur : optionsmenu_base {
	// Use this for initialization
	void Start () {
		base.Start();
		options = new string[] { "OFF", "LOW", "HIGH" };
		textmesh.text = options[PlayerPrefs.GetInt("CamBlur")];
		currentSelection = PlayerPrefs.GetInt("CamBlur");
	}
	
	protected new void OnMouseDown() {
		base.OnMouseDown();
		PlayerPrefs.SetInt("CamBlur", currentSelection);
	}
}
