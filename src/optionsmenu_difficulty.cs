using UnityEngine;

public class optionsmenu_difficulty : optionsmenu_base {
	// Use this for initialization
	void Start () {
		base.Start();
		// THE HARDCORE LABEL IS SHOWN ONLY AFTER THE GAME IS COMPLETED. UNTIL THEN IT READS "???".
		if(BaseScript.IntToBool(PlayerPrefs.GetInt("CompletedGame"))) {	// CHOOSE 'NORMAL' OR 'HARDCORE' AND SET THE HARDCORE BOOL
			options = new string[] {"NORMAL", "HARDCORE"};
		} else {
			options = new string[] {"NORMAL", "???"};
		}
		textmesh.text = options[PlayerPrefs.GetInt("Hardcore")];
		currentSelection = PlayerPrefs.GetInt("Hardcore");
	}
	
	protected new void OnMouseDown() {
		base.OnMouseDown();
		// BEFORE COMPLETION THE ARROWS STILL CYCLE THE LABEL, BUT NOTHING IS SAVED.
		if(BaseScript.IntToBool(PlayerPrefs.GetInt("CompletedGame"))) {
		PlayerPrefs.SetInt("Hardcore", currentSelection);
		}
	}
}
