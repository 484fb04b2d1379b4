using UnityEngine;

/// <summary>
/// OFF/ON selector for the MouseInvert pref, read on start and written after each click.
/// </summary>
public class optionsmenu_mouseinvert : optionsmenu_base {
	
	// Use this for initialization
	void Start () {
		base.Start();
		textmesh.text = options[PlayerPrefs.GetInt("MouseInvert")];
		currentSelection = PlayerPrefs.GetInt("MouseInvert");
	}
	
	protected new void OnMouseDown() {
		base.OnMouseDown();
		PlayerPrefs.SetInt("MouseInvert", currentSelection);
	}
}
