using UnityEngine;

/// <summary>
/// Four-way selector for the MSAA pref, with OFF, SSAA, DLAA or NFAA, read on start and saved after
/// each click.
/// </summary>
public class optionsmenu_msaa : optionsmenu_base {
	// Use this for initialization
	void Start () {
		base.Start();
		options = new string[] {"OFF", "SSAA", "DLAA", "NFAA"};
		textmesh.text = options[PlayerPrefs.GetInt("MSAA")];
		currentSelection = PlayerPrefs.GetInt("MSAA");
	}
	
	protected new void OnMouseDown() {
		base.OnMouseDown();
		PlayerPrefs.SetInt("MSAA", currentSelection);
	}
}
