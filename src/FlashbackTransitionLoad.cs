/*
 * Ends the flashback by covering the screen with black and loading the mountains level. StartLoad
 * runs either when the player enters this trigger after FlashbackTransitionScript.running is set
 * with enough progress, or when FlashbackTransitionScript.BreakWindow calls it by name. It
 * glitches the screen, waits 0.25 seconds, and then enables this behaviour so OnGUI draws the
 * cover. It plays the smash sound and calls Load three seconds later, which also shows the
 * loadText corner image.
 */
using UnityEngine;
using System.Collections;

public class FlashbackTransitionLoad : MonoBehaviour {
	
	public Texture2D loadText;
	
	Texture2D texture;
	bool loading = false;
	
	void Start () {
		// A 2x2 opaque black texture that OnGUI stretches across the whole screen.
		texture = new Texture2D(2, 2, TextureFormat.ARGB32, false);
		texture.SetPixel(0, 0, new Color(0, 0, 0, 1));
		texture.SetPixel(1, 0, new Color(0, 0, 0, 1));
		texture.SetPixel(0, 1, new Color(0, 0, 0, 1));
		texture.SetPixel(1, 1, new Color(0, 0, 0, 1));
		texture.Apply();
		
		// Kept off until StartLoad, so OnGUI draws no black cover before the transition.
		enabled = false;
	}
	
	void OnTriggerEnter (Collider other) {
		if (other.gameObject == Game.values.player && FlashbackTransitionScript.running &&
			Game.values.view.progress >= Game.values.view.necessaryprogress) {
			
			StartCoroutine(StartLoad());
		}
	}
	
	IEnumerator StartLoad () {
		// Both the trigger and the window break start this; the trigger is turned off so it runs once.
		if (!collider.enabled) yield break;
		collider.enabled = false;
		Game.values.glitch.GlitchEffect(0.25f, 500);
		yield return new WaitForSeconds(0.25f);
		// Enabling the behaviour is what turns the OnGUI black cover on.
		enabled = true;
		Game.values.audioEngine.windowsmash.Play(1, null, "", 500);
		Invoke("Load", 3);
	}
	
	void Load () {
		loading = true;
		Game.values.Load(GameManager.lvl_mountains, LoadingScreen.loadScreens.MOUNTAINS);
	}
	
	void OnGUI () {
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), texture, ScaleMode.StretchToFill);
		
		if (loading)
			GUI.DrawTexture(new Rect(Screen.width - 256, Screen.height - 64, 256, 64),
				loadText, ScaleMode.StretchToFill, true, 0);
	}
}
