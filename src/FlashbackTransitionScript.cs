/*
 * Runs the flashback's closing scene. When the player enters this trigger with enough progress,
 * StartSequence freezes the door, pausing and Slender's behaviour, moves Slender to node, detaches
 * the camera and starts Face turning it toward Slender. Thunder follows at 0.4 s and Run at 1 s,
 * unless Face sees Slender first and calls Run early. Run gives control back, auto-runs the player
 * toward the window, and 1.25 s later BreakWindow starts FlashbackTransitionLoad.StartLoad. The
 * static running flag lets FlashbackTransitionLoad check that this stage has been reached.
 */
using UnityEngine;
using System.Collections;

public class FlashbackTransitionScript : MonoBehaviour {
	
	/// <summary>
	/// Static, so FlashbackTransitionLoad can check that the run has started; cleared at Start for
	/// each new load of the level.
	/// </summary>
	public static bool running = false;
	
	public GameObject node;
	public GameObject window;
	public interaction_player_door door;
	public FlashbackTransitionLoad flashbackload;
	
	interaction_player_window winscript;
	
	void Start () {
		running = false;
		winscript = window.GetComponent<interaction_player_window>();
	}
	
	void OnTriggerEnter (Collider other) {
		// The progress gate is checked first, so entries made before enough progress do nothing.
		if (Game.values.view.progress < Game.values.view.necessaryprogress) return;
		if (other.gameObject == Game.values.player) {
			StartSequence();
		}
	}
	
	public void StartSequence () {
		door.bPlayerControllingObject = false;
		door.bHighlightable = false;
		Game.values.controls.ToggleMouse(true);
		door.StopAllCoroutines();
		Game.values.audioEngine.suspended2.Stop("");
		Game.values.controls.pauseable = false;
		Game.values.slender.enabled = false;
		Game.values.view.caught = false;
		// Turns this trigger off so that later entries do not restart the sequence.
		collider.enabled = false;
		
		Game.values.slender.transform.position = node.transform.position;
		Game.values.slender.lookAtPlayer();
		
		Game.values.controls.TogglePlayerControls(false);
		// Detaching lets Face rotate the camera on its own while player controls are off; Run
		// parents it back to the player.
		Game.values.cam.transform.parent = null;
		StartCoroutine(Face(Game.values.slender.transform, 2));
		Invoke("Thunder", 0.4f);
		Invoke("Run", 1);
	}
	
	public IEnumerator Face (Transform target, float speed) {
		while (true) {
			if (!running) {
				RaycastHit hit;
				
				// The direction is camera forward nudged by +0.025 on x and -0.4 on y, which aims
				// the ray below centre, and the hit is limited to 50 units.
				if (Physics.Raycast(Game.values.cam.transform.position,
						new Vector3(Game.values.cam.transform.forward.x + 0.025f, Game.values.cam.transform.forward.y - 0.4f, Game.values.cam.transform.forward.z), out hit, 50)) {
					if (hit.collider.gameObject == Game.values.slender.gameObject) {
						running = true;
						// Snaps the window down to its closed height, fMinClosed.
						window.transform.localPosition = new Vector3(window.transform.localPosition.x, winscript.fMinClosed, window.transform.localPosition.z);
						Game.values.glitch.GlitchEffect(0.4f, 500);
						StopAllCoroutines();
						// Run now takes the place of the pending one.
						CancelInvoke("Run");
						Run();
					}
				}
				// Sanity drains by one per frame while waiting, but stops at 20; for example, 21
				// becomes 20 and then stays there.
				if (Game.values.view.Sanity > 20) Game.values.view.Sanity -= 1;
			}
			// The aim point works out to target.position + (0, 3.5, 0), because target - (cam -
			// (0,3.5,0)) = target - cam + (0,3.5,0). Using speed*deltaTime as the slerp fraction
			// gives, for example, 2*0.02 = 0.04 of the remaining turn per frame.
			Game.values.cam.transform.rotation = Quaternion.Slerp(Game.values.cam.transform.rotation, Quaternion.LookRotation(target.position - (Game.values.cam.transform.position - new Vector3(0, 3.5f, 0))), speed * Time.deltaTime);
			yield return null;
		}
	}
	
	public void Thunder () {
		Game.values.ambiance.Lightning();
		Game.values.slender.anim.Play("dramatic1");
		Game.values.audioEngine.thunder.Play(1, null, "", 500);
		Game.values.audioEngine.slendersight3.Play(1, null, "", 500);
	}
	
	public void Run () {
		// Stops the Face coroutine aimed at Slender before a new one is started toward the window.
		StopAllCoroutines();
		Game.values.view.Sanity = 100;
		Game.values.glitch.sound = false;
		Game.values.glitch.GlitchEffect(4, 25);
		
		Game.values.player.transform.rotation = Quaternion.LookRotation(window.transform.position - Game.values.player.transform.position);
		StartCoroutine(Face(window.transform, 8));
		
		// The camera is reparented so that it moves with the auto-running player again.
		Game.values.cam.transform.parent = Game.values.player.transform;
		
		Game.values.controls.TogglePlayerControls(true);
		Game.values.controls.ToggleMouse(false);
		Game.values.controller.AutoRun();
		
		Invoke("BreakWindow", 1.25f);
	}
	
	public void BreakWindow () {
		// Started by name, so the coroutine runs on the FlashbackTransitionLoad object.
		flashbackload.StartCoroutine("StartLoad");
	}
}
