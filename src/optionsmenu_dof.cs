using UnityEngine;

/// <summary>
/// OFF/ON selector for the DOF pref, read on start and written after each click.
/// </summary>
public class optionsmenu_dof : optionsmenu_base {
	
	// Use this for initialization
	void Start () {
		base.Start();
		textmesh.text = options[PlayerPrefs.GetInt("DOF")];
		currentSelection = PlayerPrefs.GetInt("DOF");
	}
	
	protected new void OnMouseDown() {
		base.OnMouseDown();
		PlayerPrefs.SetInt("DOF", currentSelection);
	}
}
