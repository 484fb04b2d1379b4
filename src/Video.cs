/*
 * Plays a MovieTexture full screen through OnGUI, with an optional audio track. Playback starts
 * half a second after the component is enabled. Any key press or the end of the movie leads to
 * Stop, which runs only once. Inside a gameplay level, Stop restores the cameras and ambience and
 * schedules the car-door sound and the first objective. Elsewhere, Stop loads the next scene, or
 * the main menu after the credits. When the movie ends, a black overlay fades out.
 */
using UnityEngine;

// Universal Video Script Processor that is implemented into GameObject Keep Intro/Outro/Movies and provides variables for public customized adjustment

public class Video : MonoBehaviour
{
	public MovieTexture video;
	
	public bool loadNext = true;
	
	public AudioSource audio;
	
	Texture2D texture;
	
	float alphaFadeValue = 1.0f;
	
	float startTime;

	bool played = false;

	bool stopped = false;

	protected void Awake()
	{
		Time.timeScale = 1f;
		// A 2x2 opaque black texture that is stretched over the screen as the fade overlay.
		texture = new Texture2D(2, 2, TextureFormat.ARGB32, false);
		texture.SetPixel(0, 0, new Color(0, 0, 0, 1));
		texture.SetPixel(1, 0, new Color(0, 0, 0, 1));
		texture.SetPixel(0, 1, new Color(0, 0, 0, 1));
		texture.SetPixel(1, 1, new Color(0, 0, 0, 1));
		texture.Apply();
	}

	protected void OnEnable()
	{
		startTime = Time.time;
	}

	public void Play()
	{
		enabled = true;
		played = false;
	}
	
	public void Stop()
	{
		if (!stopped)
		{
			stopped = true;
			if (audio != null)
				audio.Stop();
			
			video.Stop();
			
			if (Game.values != null)
			{
				Game.values.ambiance.enabled = true;
				Game.values.wepcam.camera.enabled = true;
				Game.values.guicam.camera.enabled = true;
				// int.MaxValue sets bits 0 to 30, so the camera renders every layer except layer
				// 31.
				Game.values.cam.camera.cullingMask = int.MaxValue;
				Game.values.cam.camera.clearFlags = CameraClearFlags.Skybox;
				// The car-door sound at 0.5 s returns player control, and at 5.5 s pausing is
				// allowed again and the FINDHOUSE objective is set.
				Invoke("CarDoorSound", 0.5f);
				Invoke("PickupCam", 5.5f);
			}
			else
			{
				if (loadNext)
				{
					// From level 9 (the credits) this returns to the title menu; elsewhere it loads the
					// next level.
					if (Application.loadedLevel == GameManager.lvl_credits)
					{
						Application.LoadLevel(GameManager.lvl_mainMenu);
					}
					
					else if (loadNext)
						Application.LoadLevel(Application.loadedLevel + 1);
				}

				enabled = false;
			}
		}
	}
	
	public bool isPlaying()
	{
		return video.isPlaying;
	}
	
	void OnGUI()
	{
		if (Event.current.type == EventType.KeyDown)
			Stop();
		
		// The played flag makes the movie start only once, and only after the 0.5 s wait measured
		// from OnEnable.
		if (video.isReadyToPlay && !played && startTime + 0.5f < Time.time)
		{
			if (audio != null)
				audio.Play();

			video.Play();
			played = true;
		}

		if (video.isPlaying)
		{
			GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), 
				video, ScaleMode.StretchToFill);
		}
		else if (played && alphaFadeValue > 0f)
		{
			// Alpha drops 0.01 per OnGUI pass, so it takes 100 passes to go from 1 to 0; speed
			// follows the number of GUI events, not time.
			alphaFadeValue = Mathf.Clamp01(alphaFadeValue - 0.01f);
			GUI.color = new Color(1, 1, 1, alphaFadeValue);
			GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), 
				texture, ScaleMode.StretchToFill);
			// Stop is guarded by stopped, so repeating it on each fade pass has effect only the
			// first time.
			Stop();
		}
		else if (played)
		{
			// Once the fade is done, disabling the component stops further OnGUI drawing.
			enabled = false;
		}
	}
	
	private void CarDoorSound()
	{
		Game.values.controls.TogglePlayerControls(true);
		Game.values.audioEngine.cardoor.Play(1f, null, string.Empty, 500f);
	}
	
	private void PickupCam()
	{
		Game.values.controls.pauseable = true;
		ObjectiveManager.SetObjective(ObjectiveManager.objectives.FINDHOUSE);
	}
}
