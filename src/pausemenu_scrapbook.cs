/*
 * Clears the hover look, then opens the scrapbook page.
 */
using UnityEngine;

public class pausemenu_scrapbook : pausemenu_base 
{
	void OnMouseDown(){
		OnMouseExit();
		menuManager.SwitchMenu(menu_manager.menus.EXTRAS_SCRAPBOOK);
	}
}
