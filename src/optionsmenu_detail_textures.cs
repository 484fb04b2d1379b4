using UnityEngine;

/// <summary>
/// Texture selector on the ULTRA-to-LOW levels from its base, loaded from and saved to
/// TextureQuality.
/// </summary>
public class optionsmenu_detail_textures : optionsmenu_detail_base {
	// Use this for initialization
	void Start () {
		base.Start();
		textmesh.text = options[PlayerPrefs.GetInt("TextureQuality")];
		currentSelection = PlayerPrefs.GetInt("TextureQuality");
	}
	
	protected new void OnMouseDown() {
		base.OnMouseDown();
		PlayerPrefs.SetInt("TextureQuality", currentSelection);
	}
}
