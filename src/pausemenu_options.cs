/*
 * Clears the hover look, then opens the gameplay options page.
 */
using UnityEngine;

public class pausemenu_options : pausemenu_base 
{	
	void OnMouseDown(){
		OnMouseExit();
		menuManager.SwitchMenu(menu_manager.menus.OPTIONS_GAMEPLAY);
	}
}
