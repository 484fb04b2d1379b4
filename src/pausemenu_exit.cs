using UnityEngine;
using System.Diagnostics;

public class pausemenu_exit : pausemenu_base 
{
	/// <summary>
	/// Ends the process immediately, after writing out the PlayerPrefs that a normal quit would
	/// save.
	/// </summary>
	void OnMouseDown(){
		PlayerPrefs.Save();
		Process.GetCurrentProcess().Kill();
	}
}
