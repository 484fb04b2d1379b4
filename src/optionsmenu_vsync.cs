/*
 * Shows the saved VSync index on start and saves the selection again after each click that the
 * base class handles.
 */
using UnityEngine;

public class optionsmenu_vsync : optionsmenu_base 
{
	void Start(){
		base.Start();
		textmesh.text=options[PlayerPrefs.GetInt("VSync")];
		currentSelection=PlayerPrefs.GetInt("VSync");
	}



	void OnMouseDown(){
		base.OnMouseDown();
		PlayerPrefs.SetInt("VSync",currentSelection);
	}
}
