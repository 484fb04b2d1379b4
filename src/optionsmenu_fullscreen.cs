using UnityEngine;

/// <summary>
/// OFF/ON selector for the Fullscreen pref, read on start and written after each click.
/// </summary>
public class optionsmenu_fullscreen : optionsmenu_base {
	
	// Use this for initialization
	void Start () {
		base.Start();
		textmesh.text = options[PlayerPrefs.GetInt("Fullscreen")];
		currentSelection = PlayerPrefs.GetInt("Fullscreen");
	}
	
	protected new void OnMouseDown() {
		base.OnMouseDown();
		PlayerPrefs.SetInt("Fullscreen", currentSelection);
	}
}
