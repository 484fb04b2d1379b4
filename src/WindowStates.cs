/*
 * Init shuffles the "Window"-tagged objects, marks each one as an objective, and opens a random
 * share of them. Special windows are always opened, and unopened windows are made
 * non-highlightable. OpenWindow raises a window to a random height in its upper half and plays
 * rain at a volume that scales with that height. WindowsOpen recounts open windows live through
 * isClosed.
 */
using UnityEngine;

public class WindowStates : BaseScript {
	
	interaction_player_window[] windows;
	int windowsOpen = 0;
	public float windowOpenChance = 0.5f;
	
	public void Init () {
		GameObject[] objects = SpawnController.ShuffleArrayGameObject(GameObject.FindGameObjectsWithTag("Window"));
		windows = new interaction_player_window[objects.Length];
		
		for (int i = 0; i < objects.Length; i++) {
			windows[i] = objects[i].GetComponent<interaction_player_window>();
			windows[i].bObjective = true;
			
			// Non-special openings are capped at necessaryprogress - 4; for example, a value of 10
			// allows at most 6.
			if (!windows[i].bSpecial && Random.value < windowOpenChance && windowsOpen < view.necessaryprogress-4) {
				OpenWindow(windows[i]);
			} else if (windows[i].bSpecial) {
				OpenWindow(windows[i]);
				// Undoes OpenWindow's increment, so special windows do not count toward the cap.
				windowsOpen--;
			} else  windows[i].bHighlightable = false;
		}
	}
	
	void OpenWindow (interaction_player_window window) {
		windowsOpen++;
		// With fMinClosed 0 and fMaxOpen 2, the height falls between 1 and 2.
		window.transform.localPosition = new Vector3(window.transform.localPosition.x, Random.Range(window.fMinClosed + window.fMaxOpen / 2, window.fMinClosed + window.fMaxOpen), window.transform.localPosition.z);
		window.closedSoundID = "weatherw" + windowsOpen;
		// Volume is height / (fMinClosed + fMaxOpen); in that example it is 0.5 to 1.
		audioEngine.rainOutside.Play(1 * (window.transform.localPosition.y / (window.fMinClosed + window.fMaxOpen)), window.gameObject, window.closedSoundID, 500);
	}
	
	public int WindowsOpen () {
		int count = 0;
		foreach (interaction_player_window i in windows) {
			if (!i.isClosed()) count++;
		}
		return count;
	}
}
