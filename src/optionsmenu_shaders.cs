using UnityEngine;

/// <summary>
/// LOW/HIGH selector for the ShaderQuality pref, read on start and saved after each click.
/// </summary>
public class optionsmenu_shaders : optionsmenu_base {
	
	// Use this for initialization
	void Start () {
		base.Start();
		options = new string[] {"LOW", "HIGH"};
		textmesh.text = options[PlayerPrefs.GetInt("ShaderQuality")];
		currentSelection = PlayerPrefs.GetInt("ShaderQuality");
	}
	
	protected new void OnMouseDown() {
		base.OnMouseDown();
		PlayerPrefs.SetInt("ShaderQuality", currentSelection);
	}
}
