using UnityEngine;
using System.Diagnostics;

public class pausemenu_exit : pausemenu_base 
{
	/// <summary>
	/// Ends the process immediately, so PlayerPrefs that have not been saved are not written out
	/// here.
	/// </summary>
	void OnMouseDown(){
		Process.GetCurrentProcess().Kill();
	}
}
