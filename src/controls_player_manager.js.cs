/*
 * Reads the player's action keys each frame in a coroutine and handles pausing. Controls starts
 * 0.2 s after Start and handles at most one action per frame, in a fixed order. The loop runs
 * until TogglePauseGame stops all coroutines, and unpausing starts a new one. Pause and control
 * toggles enable or disable the cameras, menu, GUI and movement scripts together.
 */
using System.Collections;
using static DebugScript;
using UnityEngine;

public class controls_player_manager : BaseScript
{
	public bool debug = true;
	private bool paused;
	private bool playerHasControl;
	private Camera pausecam;
	private Vector3 cambackup;
	private menu_manager menuManager;
	public bool pauseable = true;
	private TiltShift tilt;
	private void Awake()
	{
		base.Awake();
		tilt = crosscam.GetComponent<TiltShift>();
		pausecam = GameObject.Find("GUIPauseCam").camera;
		menuManager = intro.GetComponent<menu_manager>();
	}
	private void Start()
	{
		Invoke("StartControls", 0.2f);
	}
	private void StartControls()
	{
		StartCoroutine(Controls());
	}
	private IEnumerator Controls()
	{
		while (true)
		{
			// While paused, each pass waits 0.1 s and skips input.
			if (paused)
			{
				yield return new WaitForSeconds(0.1f);
			}
			if (!view.lost && !paused)
			{
				if (input_manager.FlashlightKeyDown())
				{
					flashlight.ToggleFlashlight();
				}
				else if (input_manager.ZoomInKeyDown() && flashlight.isOn() && !flashlight.isLined())
				{
					// Zoom in switches to lined mode and zoom out switches back, each key acting
					// only from the other mode while the light is on.
					flashlight.ToggleMode();
				}
				else if (input_manager.ZoomOutKeyDown() && flashlight.isOn() && flashlight.isLined())
				{
					flashlight.ToggleMode();
				}
				else if (input_manager.CameraOverlayKeyDown())
				{
					guicam.camera.enabled = !guicam.camera.enabled;
				}
				else if (input_manager.MenuKeyDown())
				{
					// Pausing needs full sanity; otherwise the attempt triggers a 0.12 s glitch at
					// intensity 500 and is counted as a failed pause.
					if (view.Sanity == 100f && pauseable && !GameManager.loading)
					{
						TogglePauseGame(true);
					}
					else if (pauseable && !GameManager.loading)
					{
						glitch.GlitchEffect(0.12f, 500f);
						GameManager.AddFailedPause();
					}
				}
				else
				{
					CheckDebug();
				}
			}
			yield return null;
		}
	}
	public void TogglePauseGame(bool pausetoggle)
	{
		// Stops the running Controls loop first, so unpausing can start a fresh one without
		// running two at once.
		StopAllCoroutines();
		menuManager.enabled = pausetoggle;
		gamegui.enabled = !pausetoggle;
		pausecam.enabled = pausetoggle;
		tilt.enabled = pausetoggle;
		Screen.lockCursor = !pausetoggle;
		TogglePlayerControls(!pausetoggle);
		if (pausetoggle)
		{
			gamegui.InitializeGUI("minorobjective", 3f, GUIManager.displayanimations.NONE);
			Time.timeScale = 0.0001f;
		}
		else
		{
			gamegui.Reset();
			Time.timeScale = 1f;
			StartCoroutine(Controls());
		}
		paused = pausetoggle;
	}
	public bool isPaused()
	{
		return paused;
	}
	public bool hasControl()
	{
		return playerHasControl;
	}
	public void TogglePlayerControls(bool toggle)
	{
		DebugConsole.Print("Toggling player controls: " + toggle);
		mover.Stop();
		playerHasControl = toggle;
		controller.enabled = toggle;
		camscript.enabled = toggle;
		interaction.enabled = toggle;
	}
	/// <summary>
	/// Toggles only mouse look and the control flag, leaving movement and interaction as they are.
	/// </summary>
	public void ToggleMouse(bool toggle)
	{
		DebugConsole.Print("Toggling mouse: " + toggle);
		camscript.enabled = toggle;
		playerHasControl = toggle;
	}
	private void CheckDebug()
	{
	}
}
