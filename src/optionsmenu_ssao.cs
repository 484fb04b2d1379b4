/*
 * Shows the saved SSAO index on start and saves the selection again after each click that the base
 * class handles.
 */
using UnityEngine;

public class optionsmenu_ssao : optionsmenu_base 
{
	void Start(){
		base.Start();
		textmesh.text=options[PlayerPrefs.GetInt("SSAO")];
		currentSelection=PlayerPrefs.GetInt("SSAO");
	}



	void OnMouseDown(){
		base.OnMouseDown();
		PlayerPrefs.SetInt("SSAO",currentSelection);
	}
}
