/*
 * Clicking this pause button loads the main menu with the default loading screen.
 */
using UnityEngine;

public class pausemenu_mainmenu : pausemenu_base
{
	void OnMouseDown(){
		Load(GameManager.lvl_mainMenu,LoadingScreen.loadScreens.DEFAULT);
	}
}
