using UnityEngine;

/// <summary>
/// OFF/ON selector for the Reflections pref, read on start and written after each click.
/// </summary>
public class optionsmenu_reflections : optionsmenu_base {
	
	// Use this for initialization
	void Start () {
		base.Start();
		textmesh.text = options[PlayerPrefs.GetInt("Reflections")];
		currentSelection = PlayerPrefs.GetInt("Reflections");
	}
	
	protected new void OnMouseDown() {
		base.OnMouseDown();
		PlayerPrefs.SetInt("Reflections", currentSelection);
	}
}
