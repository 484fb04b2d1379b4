using UnityEngine;

/// <summary>
/// Shadow selector with HIGH, MEDIUM, LOW or OFF, so index 0 is the highest setting; it reads and
/// saves the ShadowQuality pref.
/// </summary>
public class optionsmenu_detail_shadows : optionsmenu_detail_base {
	// Use this for initialization
	void Start () {
		base.Start();
		options = new string[] {"HIGH", "MEDIUM", "LOW", "OFF"};
		textmesh.text = options[PlayerPrefs.GetInt("ShadowQuality")];
		currentSelection = PlayerPrefs.GetInt("ShadowQuality");
	}
	
	protected new void OnMouseDown() {
		base.OnMouseDown();
		PlayerPrefs.SetInt("ShadowQuality", currentSelection);
	}
}
