using UnityEngine;

public class interaction_player_flashback : interaction_player_object 
{
	ToggleVisiblePlayRegion regionCtrl;
	DontLeaveHouse dontleave;
	camera_effects_tween tweener;
	DoorStates doorstates;
	WindowStates windowstates;

	GameObject flashback; //gameobject that contains the path for the camera to go through
	GameObject rain; //grab the rain gameobject to enable in the middle of the cutscene.
	Transform tvcam; //the cameratransform when clicked
	Transform girlcam; //the cameratransform for the camera to go through
	Animation girlanim; //ANIMATION
	Texture GUIplay;	 //To show the play texture instead of the rec
	Light girllight; //"suspect"light
	light_effects_flicker girllightflicker;
	
	private void OnEnable()
	{
		girllight = GameObject.Find("GirlLight").light;
		girllightflicker = girllight.GetComponent<light_effects_flicker>();
		
		GUIplay = Resources.Load("Textures/Camera/play", typeof(Texture)) as Texture;
		girlanim = GameObject.Find("Kate_Sequence").animation;
		tvcam = GameObject.Find("TVCam").transform;
		girlcam = GameObject.Find("GirlCam").transform;
		rain = GameObject.Find("FPS/RainFallSystem");
		flashback = GameObject.Find("Transition");
		tweener = flashback.GetComponentInChildren<camera_effects_tween>();
		dontleave = gamelogic.GetComponent<DontLeaveHouse>();
		doorstates = gamelogic.GetComponent<DoorStates>();
		windowstates = gamelogic.GetComponent<WindowStates>();
		regionCtrl = dontleave.GetComponent<ToggleVisiblePlayRegion>();
		cHighlightColor = cObjectiveColor;
		_ObjectClicked = new ObjectClickedEvent( OnObjectClicked );
		// Rain stays off until StartTransition, so it only starts mid-cutscene.
		rain.SetActive(false);
	}
	
	/// <summary>
	/// Click moves the detached camera to the TV over 5 seconds and then calls StartTransition on
	/// this object.
	/// </summary>
	private void OnObjectClicked( bool pbClicked )
	{
		if (pbClicked && isHighlightable())
		{
			if (flashlight.isOn())
				flashlight.ToggleFlashlight();
			controls.pauseable = false;
			controls.TogglePlayerControls(false); //flashback cutscene time
			
			// The camera is unparented so player movement during the tween does not pull it off
			// its path.
			cam.transform.parent = null;
			iTween.MoveTo(cam,iTween.Hash("position", tvcam.transform.position, "looktarget", tvcam.transform.GetChild(0).position, "time", 5, "smoothtype",iTween.EaseType.linear, "oncomplete", "StartTransition", "oncompletetarget", this.gameObject));
			
		}
	}
	
	public void StartTransition()
	{
		audioEngine.thunder.Play(1);
		audioEngine.Openings.Volume(0f); //first fade out the music
		girlcam.camera.enabled = false;
		controls.pauseable = false;
		// The intro clip plays 0.3 seconds later so it does not collide with the music fade.
		Invoke("Audio", 0.3f); //the music would disturb the audio, so delay it slightly

		// Hides every GUI renderer except GUI_Rec, which is switched to the play texture.
		Renderer[] renders = guicam.GetComponentsInChildren<Renderer>();
		foreach (Renderer r in renders)
			if (r.name == "GUI_Rec")
				guicam.transform.FindChild("GUI_Rec").renderer.material.SetTexture("_MainTex",GUIplay);
			else
				r.enabled = false;
		
		// Close near clip for the close-up girl camera; FinishTransition sets it back to 0.2.
		cam.camera.nearClipPlane = 0.01f;
		regionCtrl.ToggleRegion(true);
		GameManager.checkpoint = true;
		tweener.twoWay = false; //this is to prevent the player to catch a glimpse of the normal house.
		// Stops the tweener from blending back toward the normal house view.
		tweener.currentDistance = -1f;
		rain.SetActive(true); //crash sound always plays first.
		rain.layer = 0;
		controls.TogglePlayerControls(false);
		cam.transform.parent = null;
		girlanim.CrossFade("idle");
		cam.transform.position = girlcam.transform.position;
		cam.transform.rotation = girlcam.transform.rotation;
		ambiance.Lightning();
		player.transform.position = flashback.transform.position;
		ambiance.storm = true;
		ambiance.PlaySound();
		audioEngine.suspended.Play(1); //brainfart music
		sun.enabled = false;
		view.Stamina = 100f;
		doorstates.Init();
		windowstates.Init();
	}
	
	public void Transition() 
	{ //first go through that path!
		// The oncomplete target is the girl animation's object, so FinishTransition has to be
		// reachable from that object for it to run.
		iTween.MoveTo(cam,iTween.Hash("path", iTweenPath.GetPath("GirlCamPath"), "time", 3, "smoothtype",iTween.EaseType.easeInOutElastic, "oncomplete", "FinishTransition", "oncompletetarget", girlanim.gameObject));
	}
	
	public void FinishTransition()
	{
		audioEngine.Openings.Volume(0.8f); //fade back in the music
		girllightflicker.enabled = true;
		Invoke("DisableFlickerLight", 0.2f);
		
		cam.transform.position = player.transform.position + new Vector3(0f,0.3f,0f);
		cam.camera.nearClipPlane = 0.2f;
		
		girlanim.Stop(); //dont want that accidently!
		girlanim.gameObject.SetActive(false); //destroy
		
		// The camera is reparented 0.3 above the player before control returns, so look and
		// movement line up again.
		cam.transform.parent = player.transform;
		controls.TogglePlayerControls(true);
		flashlight.ToggleFlashlight();
		
		dontleave.enabled = true;
		controls.pauseable = true;
		Invoke("Instructions", Random.Range(2,5)); //now you have control again, blah blah blah
	}
	
	void DisableFlickerLight()
	{
		girllight.enabled = false;
	}
	
	/// <summary>
	/// The flashback is clickable only in scene 7.
	/// </summary>
	public override bool isHighlightable()
	{
		if (Application.loadedLevel == GameManager.lvl_flashback) //first subway level
			return true;
		return false;
	}
	
	public void Audio()
	{
		Game.values.audioEngine.flashbackintro.Play(1);	
	}
	
	public void Instructions()
	{
		ObjectiveManager.SetObjective(ObjectiveManager.objectives.SECUREHOUSE,true);
		Game.values.audioEngine.flashbackinstruct.Play(1);
	}
}
