/*
 * Speaker mode selector: index 0 is STEREO and 1 SURROUND, read from SpeakerConfig. Each click
 * saves the index and switches GameManager's audio mode.
 */
using UnityEngine;

public class audiomenu_speakerconfig : audiomenu_base {
	
	void Start () {
		base.Start();
		options = new string[] {"STEREO", "SURROUND"};
		currentSelection = PlayerPrefs.GetInt("SpeakerConfig");
		textmesh.text = options[PlayerPrefs.GetInt("SpeakerConfig")];
	}

	void OnMouseDown() {
		base.OnMouseDown();
		PlayerPrefs.SetInt("SpeakerConfig", currentSelection);
		if(currentSelection == 0){
            GameManager.SetAudioModeStereo();
		} else {
            GameManager.SetAudioModeSurround();
		}
	}
}
