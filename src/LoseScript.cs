using UnityEngine;
using System.Collections;

/// <summary>
/// Shows the lose view, flickers light and sanity sounds, then offers retry. The menu key returns
/// to scene 3.
/// </summary>
public class LoseScript : BaseScript {
 	
	public float duration = 2f;
	private float starttime;
	private bool noisetoggle;
	
	private GameObject retryMenu;
	private Light spotlight;
   
	// Use this for initialization
	protected void Start () 
	{
		retryMenu = transform.FindChild("RetryMenu").gameObject;
		spotlight = transform.FindChild("Spotlight").light;
		spotlight.intensity = 0;
		
		// The lose camera stays off until PlayerLost.
		camera.enabled = false;
		ToggleRetryMenu(false);
	}

	private void ToggleRetryMenu(bool toggle)
	{
		retryMenu.SetActive(toggle);
	}
	
	//Return to the menu when the menu key is pressed as well as fade out sounds
	IEnumerator Quit()
	{
		// Runs until the scene changes. It lowers global volume by 0.05 a frame, so it reaches
		// silence in about 20 frames. It does not restore volume, so the loader must do that.
		while (true) 
		{
			if(input_manager.MenuKeyDown())
				Load(GameManager.lvl_mainMenu, LoadingScreen.loadScreens.DEFAULT);
			
			if(AudioListener.volume > 0)
				AudioListener.volume -= 0.05f;
			
			yield return null;
		}
	}

	/// <summary>
	/// Every other camera is turned off, so only this object's camera renders the lost view.
	/// </summary>
	public virtual void PlayerLost(bool effect = true)
	{
		RenderSettings.ambientLight = new Color(0f,0f,0f,0f);
		view.Sanity = 100;
		audioEngine.Music.Volume (0);
		audioEngine.slenderRoam.Stop ();
		view.lost = true;
		
		crosscam.camera.enabled = false; //Disable the cross hair camera
		camera.enabled = true; //Enable the slender camera
		guicam.camera.enabled = false; //Disable the gui camera so slender can be seen
		wepcam.camera.enabled = false; //Disable the weapons camera to see slender
		cam.camera.enabled = false; //Disable the FPS camera
		
		glitch.sound = false;
		view.enabled = false;
		
		controls.TogglePlayerControls(false);
		
		if(slender != null)
			slender.isEnabled(false);
		
		glitch.SetCamera(gameObject);
		
		if(effect)
			Invoke ("StartLostEffect", Random.Range(0f,2f));
		else
			LostNoEffect();

		if(sun != null)
			sun.enabled = false;
	}
	
	public void StartLostEffect()
	{
		starttime = Time.time;
		// Ticks every 0.02 seconds, about 50 times a second.
		InvokeRepeating("LostEffect", 0f, 0.02f);
		glitch.GlitchEffect(duration, 75);
	}
	
	public void LostEffect()
	{
		// Noise flickers on about 70% of ticks for duration seconds, then stays off. With duration
		// 2, the menu appears after 3 seconds.
		if(Time.time > starttime + duration)
		{
			view.Sanity = 95;
			noisetoggle = false;
		}
		else if(Random.value < 0.7)
			noisetoggle = true;
		else
			noisetoggle = false;
		
		spotlight.intensity = BoolToInt(noisetoggle);
		audioEngine.san1.Volume(BoolToInt(noisetoggle));
		audioEngine.san2.Volume(BoolToInt(noisetoggle));
		audioEngine.san3.Volume(BoolToInt(noisetoggle));
			
		if(Time.time > starttime + (duration + (duration/2)))
		{
			Screen.lockCursor = false;
			ToggleRetryMenu(true);
			StartCoroutine("Quit");
			// Stops the repeating tick once the menu is up.
			CancelInvoke();
		}
	}
	
	public void LostNoEffect()
	{
		view.Sanity = 95;
		glitch.GlitchEffect(0.2f, 500);
		Screen.lockCursor = false;
		ToggleRetryMenu(true);
		StartCoroutine("Quit");
	}
}
