using UnityEngine;

public class pausemenu_mainmenu : pausemenu_base
{
	/// <summary>
	/// Loads scene index 3 using the default loading screen.
	/// </summary>
	void OnMouseDown(){
		Load(3,LoadingScreen.loadScreens.DEFAULT);
	}
}
