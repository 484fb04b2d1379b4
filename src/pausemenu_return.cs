/*
 * Clicking resumes the game by calling the pause toggle with false.
 */
using UnityEngine;


public class pausemenu_return : pausemenu_base {
	void OnMouseDown(){
		controls.TogglePauseGame(false);
	}
}
