using UnityEngine;

/// <summary>
/// Lists each supported screen resolution as WIDTHXHEIGHT and saves the chosen size to the
/// ScreenWidth and ScreenHeight prefs.
/// </summary>
public class optionsmenu_resolution : optionsmenu_base {
	// Use this for initialization
	void Start () {
		// Filled before base.Start, which shows options[0]. The indexes match Screen.resolutions,
		// so a click reads the size back by the same index.
		options = new string[Screen.resolutions.Length];
		for(int i = 0; i < options.Length; i++){
			options[i] = Screen.resolutions[i].width + "X" + Screen.resolutions[i].height;
		}
		base.Start();
		textmesh.text = PlayerPrefs.GetInt("ScreenWidth") + "X" + PlayerPrefs.GetInt("ScreenHeight");
		// IndexOf gives -1 when the saved size isn't listed, so the next up-click lands on 0 and a
		// down-click wraps to the last entry.
		currentSelection = System.Array.IndexOf(options, textmesh.text);
	}
	
	protected new void OnMouseDown() {
		base.OnMouseDown();
		PlayerPrefs.SetInt("ScreenWidth", Screen.resolutions[currentSelection].width);
		PlayerPrefs.SetInt("ScreenHeight", Screen.resolutions[currentSelection].height);
	}
}
