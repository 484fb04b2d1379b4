/*
 * Replaces the forest loss with an escape once progress is enough. The escape is allowed the first
 * time, or on any catch outside hardcore mode. RunPath teleports the auto-running player through
 * every EndSpawn point in random order, with glitches and pauses between them. After the last
 * point it enables OnGUI's black cover, mutes audio and loads the facility. Otherwise PlayerLost
 * stops the run and falls back to the base loss.
 */
using UnityEngine;
using System.Collections;

public class LoseScriptForest : LoseScript {
	
	GameObject[] endSpawn;
	int[] spawnedLocations;
	int pathsRun = 0;
	bool initiated = false;
	
	Texture2D texture;
	public Texture2D loadText;
	
	bool loading = false;
	
	void Start () {
		base.Start();
		endSpawn = GameObject.FindGameObjectsWithTag("EndSpawn");
		spawnedLocations = new int [endSpawn.Length];
		// -1 marks an empty slot, so RanPath never matches a real index such as 0.
		for (int i = 0; i < spawnedLocations.Length; i++) spawnedLocations[i] = -1;
		
		texture = new Texture2D(2, 2, TextureFormat.ARGB32, false);
		texture.SetPixel(0, 0, new Color(0, 0, 0, 1));
		texture.SetPixel(1, 0, new Color(0, 0, 0, 1));
		texture.SetPixel(0, 1, new Color(0, 0, 0, 1));
		texture.SetPixel(1, 1, new Color(0, 0, 0, 1));
		texture.Apply();
		
		enabled = false;
	}
	
	public override void PlayerLost (bool effect = true) {
		// initiated turns true after the first path, so in hardcore a later catch takes the else
		// branch and loses.
		if (view.progress >= view.necessaryprogress && (!initiated || !GameManager.isHardcore())) {
			controls.pauseable = false;
			view.minrange = 18;
			view.maxrange = 20;
			view.caught = false;
			controls.TogglePlayerControls(true);
			controller.AutoRun();
			// A catch while the escape runs leaves that run going.
			if (pathsRun == 0) StartCoroutine(RunPath());
		}
		else {
			StopAllCoroutines();
			base.PlayerLost(true);
			enabled = false;
		}
	}
	
	IEnumerator RunPath () {
		while (pathsRun < endSpawn.Length) {
			// Caps the search for an unused spawn: after the 16th try, the last random index is
			// used as it stands.
			int breaker = 0;
			
			view.Stamina = 100;
			view.Scared = 500;
			
			glitch.GlitchEffect(0.5f, 500);
			
			int index;
			do {
				breaker++;
				index = Random.Range(0, endSpawn.Length);
				if (breaker > 15) break;
			} while (RanPath(index));
			
			// Recorded so RanPath excludes this spawn from later picks.
			spawnedLocations[pathsRun] = index;
			pathsRun++;
			
			player.transform.position = endSpawn[index].transform.position;
			camscript.SetAngle(endSpawn[index].transform.localEulerAngles.y, camscript.Angle.y);
		
			// Waits one frame after the teleport before Slender recalculates its move.
			yield return null;
			
			slender.CalculateMove(2);
			
			// With three EndSpawn points, this runs after the third teleport.
			if (pathsRun >= endSpawn.Length) {
				enabled = true;
				glitch.GlitchEffect(0.5f, 500);
				yield return new WaitForSeconds(0.5f);
				// Mutes all audio before the level load.
				AudioListener.volume = 0;
				// Integer Random.Range excludes its upper bound, so this waits 2 seconds; the wait
				// at the end of the loop is 3 or 4 seconds.
				yield return new WaitForSeconds(Random.Range(2, 3));
				loading = true;
				Load(GameManager.lvl_facility, LoadingScreen.loadScreens.FACILITY);
			}
			
			yield return new WaitForSeconds(0.5f);
			
			initiated = true;
			
			glitch.GlitchEffect(7, 10);
			
			yield return new WaitForSeconds(Random.Range(3, 5));
		}
	}
	
	bool RanPath (int i) {
		foreach (int loc in spawnedLocations) {
			if (i == loc) return true;
		}
		return false;
	}
	
	void OnGUI () {
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), texture, ScaleMode.StretchToFill);
		
		if (loading)
			GUI.DrawTexture(new Rect(Screen.width - 256, Screen.height - 64, 256, 64),
				loadText, ScaleMode.StretchToFill, true, 0);
	}
}
