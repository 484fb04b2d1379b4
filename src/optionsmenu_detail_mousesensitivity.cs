/*
 * Maps the MouseSensitivity float to four labels: the index is the value minus 2, clamped to 0
 * through 3, and each click saves index plus 2.
 */
using UnityEngine;

public class optionsmenu_detail_mousesensitivity : optionsmenu_detail_base {
	
	void Start () {
		base.Start();
		options = new string[] {"LOW", "MEDIUM", "HIGH", "VERY HIGH"};
		// Example: a saved 3.5 gives 1.5, which casts to 1, MEDIUM; a missing pref reads 0 and
		// clamps to LOW.
		textmesh.text = options[(int)Mathf.Clamp(PlayerPrefs.GetFloat("MouseSensitivity")-2, 0, 3)];
		currentSelection = (int)Mathf.Clamp(PlayerPrefs.GetFloat("MouseSensitivity")-2, 0, 3);
	}
	
	protected new void OnMouseDown() {
        base.OnMouseDown();
		PlayerPrefs.SetFloat("MouseSensitivity", Mathf.Clamp(currentSelection+2, 1, 5));
	}
}
