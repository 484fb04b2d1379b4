/*
 * Sound and camera callbacks for a chaser's grab sequence, apparently fired by animation events.
 * SwivelPlayer saves the camera's local offset, switches off the flashlight and player controls,
 * and turns the player to face this object. SyncPlayer parents the camera to the chaser's head
 * joint and schedules AttackPlayer, which starts the camera-shake coroutine. RunAway either ends
 * the game or tweens the camera back to the saved offset, and GetUp runs when that tween
 * completes. Because playerposition is only set in SwivelPlayer, SwivelPlayer must run before
 * RunAway.
 */
using UnityEngine;
using System.Collections;

public class AIAnimationEvents : BaseScript{

	private Vector3 playerposition;
	private Transform chaserhead;
	private bool attacked;
	
	// Use this for initialization
	void Start () {
		// The joint path is relative to this object, and SyncPlayer and AttackPlayer dereference
		// the result, so it has to resolve.
		chaserhead = transform.FindChild("Chaser_Rig:Neck_Joint/Chaser_Rig:Head_Joint");
	}
	
	public void Footstep(){
		audioEngine.PhysMat(chaser.gameObject, true);
		audioEngine.npproceduralFoley.Play(0.2f, chaser.gameObject, "",500f);
	}
	
	public void Punch(){
		audioEngine.chaserpunch.Play(0.2f, chaser.gameObject, "",500f);
	}
	
	public void SwivelPlayer(){
		view.camera.nearClipPlane = 0.01f;
		if(flashlight.isOn())
			flashlight.ToggleFlashlight();
		// RunAway tweens the camera back to this offset once it is reparented to the player.
		playerposition = view.transform.localPosition;
		if(controls.hasControl())
			controls.TogglePlayerControls(false);
		iTween.LookUpdate(player, transform.position, 0.4f);
		// The destination is the player's position plus the vector from this object to the player,
		// so it lies one gap beyond the player; e.g. this at (0,0,0) and player at (2,0,0) gives
		// (4,0,0).
		chaser.nav.SetDestination(player.transform.position + (player.transform.position - transform.position)* 1f);
		audioEngine.wrestle.Play(1f,null,"",500f);
	}
	
	public void SyncPlayer(){
		chaser.nav.OnTargetReached();
		view.transform.parent = null;
		view.transform.position = chaser.transform.position;
		view.transform.parent = chaserhead;
		// This is set after parenting, so the offset is read in the head joint's local space.
		view.transform.localPosition = chaserhead.localPosition + new Vector3(0f, -0.5f, 0f);
		audioEngine.fallImpact.Play(1f,null,"",500f);
		Invoke("AttackPlayer", 0.5f);
	}
	
	public void AttackPlayer(){
		// The flag turns repeat calls into no-ops until RunAway clears it, so the shake coroutine
		// starts once per grab.
		if(!attacked){
			attacked = true;
			iTween.MoveTo(view.gameObject, iTween.Hash("position", chaserhead.localPosition + new Vector3(0f, -0.7f, 0f), "looktarget", chaserhead, "islocal", true, "time", 0.5f, "easetype", iTween.EaseType.easeInOutBounce));
			chaser.nav.anim.Play("pounce_attack_loop");
			audioEngine.chasercaught.Play(1f,null,"",500f);
			StartCoroutine("PerlinNoise");
			
		}
	}
	
	public void RunAway(){
		// The game ends only when the coin flip exceeds 0.5 and the view has been hurt more than
		// once; otherwise the camera returns and the chaser starts running.
		if(Random.value > 0.5f && view.timeshurt > 1){
			endgame.PlayerLost(false);
			chaser.isEnabled(false);
			return;
		}else{
			attacked = false;
			view.transform.parent = player.transform;
			chaser.SetState(Chaser.aistates.RUNNING);
			// When the tween completes, iTween calls GetUp on this object, which restores control
			// and stops the shake.
			iTween.MoveTo(view.gameObject, iTween.Hash("position", playerposition, "islocal", true, "time", 2f, "looktarget", (player.transform.position-chaser.transform.position).normalized, "oncomplete", "GetUp", "oncompletetarget", gameObject, "easetype", iTween.EaseType.easeOutBounce));
		}
	}
	
	public void GetUp(){
		view.camera.nearClipPlane = 0.1f;
		controls.TogglePlayerControls(true);
		flashlight.ToggleFlashlight();
		controller.ToggleLimp(true);
		audioEngine.proceduralFoley.Play(1f,null,"",500f);
		StopCoroutine("PerlinNoise");
		view.Sanity = 100;
		if(flashlight.isLined())
			flashlight.ToggleMode();
	}
	
	/// <summary>
	/// It is started and stopped by name, which lets GetUp's StopCoroutine find it. Each frame adds
	/// a random offset of up to 0.01 units, so the displacement accumulates rather than resetting.
	/// </summary>
	private IEnumerator PerlinNoise(){
		while(true){
		cam.transform.position += Random.insideUnitSphere * 0.01f;
		yield return null;
		}
	}
}
