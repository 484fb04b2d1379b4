/*
 * Unless the level is a retry, picks a random PlayerSpawn and places the player 0.5 units above
 * it, facing its yaw, then destroys every other spawn. The opening sequence detaches the camera,
 * lays it at the spawn rolled 90 degrees and plays wind and wrestle sounds. Six seconds later
 * PickupCam tweens the camera back to its saved pose with a bounce, while two endless coroutines
 * steer its rotation and shake it. When the tween completes, GiveControl stops those coroutines,
 * reattaches the camera and returns control and pausing.
 */
using UnityEngine;
using System.Collections;

public class PlayerSpawn : BaseScript {
	
	Vector3 campos;
	Quaternion camrot;
	
	void Start () {
		if (GameManager.retry) return;
		
		bool doneit = false;
		
		// The shuffle makes the first spawn, which is the one used, a random one.
		foreach (GameObject Spawn in SpawnController.ShuffleArrayGameObject(GameObject.FindGameObjectsWithTag("PlayerSpawn"))) {
			if (!doneit) {
				player.transform.position = Spawn.transform.position + new Vector3(0, 0.5f, 0);
				camscript.SetAngle(Spawn.transform.localEulerAngles.y, camscript.Angle.y);
				doneit = true;
				StartCoroutine(OpeningSequence(Spawn));
			} else 
				Destroy(Spawn);
		}
	}
	
	IEnumerator OpeningSequence (GameObject Spawn) {
		yield return null;
		controls.TogglePlayerControls(false);
		cam.transform.parent = null;
		// The saved pose is the target that PickupCam and RotateTo return the camera to.
		campos = cam.transform.position;
		camrot = cam.transform.rotation;
		
		cam.transform.position = Spawn.transform.position;
		// Rolls the camera -90 degrees about z, so the view lies on its side.
		cam.transform.rotation = Quaternion.Euler(new Vector3(cam.transform.eulerAngles.x,
			cam.transform.eulerAngles.y,
			cam.transform.eulerAngles.z - 90));
		
		audioEngine.camwind.Play(0.4f, null, "", 500);
		audioEngine.wrestle.Play(1, null, "", 500);
		
		Invoke("PickupCam", 6);
		
		yield return null;
	}
	
	public void PickupCam () {
		
		audioEngine.camfoley.Play(1, null, "", 500);
		StartCoroutine(RotateTo());
		StartCoroutine(PerlinNoise());
		// When the tween completes, GiveControl is called on this object.
		iTween.MoveTo(cam, iTween.Hash("position", campos, "time", 2, "easetype", iTween.EaseType.easeInBounce, "oncomplete", "GiveControl", "oncompletetarget", gameObject));
	}
	
	public IEnumerator RotateTo () {
		while (true) {
			// Each frame the camera closes 1.5*deltaTime of the remaining angle, for example about
			// 3% at 50 frames per second.
			cam.transform.rotation = Quaternion.Slerp(cam.transform.rotation, camrot, 1.5f * Time.deltaTime);
			yield return null;
		}
	}
	
	public void GiveControl () {
		// RotateTo and PerlinNoise loop forever, so they end only here.
		StopAllCoroutines();
		audioEngine.camwind.Stop("");
		cam.transform.parent = player.transform;
		controls.TogglePlayerControls(true);
		controls.pauseable = true;
	}
	
	IEnumerator PerlinNoise () {
		while (true) {
			// Moves the camera by up to 0.1 units at random each frame, on top of the iTween move.
			cam.transform.position = cam.transform.position + Random.insideUnitSphere * 0.1f;
			yield return null;
		}
	}
}
