/*
 * With checkFirstPlay set, launches after the first go straight to the main menu, and any key
 * press loads the next scene index.
 */
using UnityEngine;

public class FirstPlay : MonoBehaviour {
	public bool checkFirstPlay;
	void Start () {
		if (checkFirstPlay) {
			if(!PlayerPrefs.HasKey("FirstPlay")) {
				PlayerPrefs.SetInt("FirstPlay", 0);
			} else
				Application.LoadLevel(GameManager.lvl_mainMenu);
		}
	}
	void OnGUI(){
        if (Event.current.type == EventType.KeyDown) {
            Application.LoadLevel(Application.loadedLevel + 1);
        }
	}
}
