using UnityEngine;

/// <summary>
/// Gives detail selectors the four levels ULTRA to LOW, with index 0 as ULTRA.
/// </summary>
public class optionsmenu_detail_base : optionsmenu_base {

	protected new void Start () {
		base.Start();
		options = new string[] {"ULTRA", "HIGH", "MEDIUM", "LOW"};
	}
}
