/*
 * Controls the player's flashlight: switching it on and off with a 0.4 second weapon-change delay,
 * draining its battery in hardcore mode and dimming it as the charge falls, and swapping between a
 * wide beam and a narrow line mode. ToggleFlashlight starts either transition and sets switching,
 * which blocks new toggles until RaiseFlashlight or LowerFlashlight runs. While the light is on in
 * hardcore mode, DrainLife takes off one percent at a time and turns the light off at zero. The
 * separate volume-light renderer is shown only when the Bloom setting is on and the light is lit.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class inventory_player_flashlight : BaseScript
{
	public Renderer rVolumeLight;
    public bool bFocused = true;
    public float fBatteryLife = 100f;
    public float fTimeToDrainOnePercent = 2f;
    public LayerMask mFocusMask;
    
    private bool bLineMode;
    private bool bFlashlightIsOn = false;
    
    private bool switching;

    void Start()
    {
		rVolumeLight = transform.parent.FindChild("V-Light 0").renderer;
        // Intensity starts at 0 or 1 to match the stored on state.
        light.intensity = BoolToInt(bFlashlightIsOn);
        Invoke("Delay", 0.2f);
    }
	
	void Delay()
	{
		if (IntToBool(PlayerPrefs.GetInt("Bloom")))
		{
		  rVolumeLight.enabled = bFlashlightIsOn; 
		}
		else
		{
		rVolumeLight.enabled = false;
		}
	}

    private void RaiseFlashlight()
    {
      light.shadows = LightShadows.None;
      
      // Above half charge the light is at full strength. At or below half it scales as
      // charge/100*2, so 30 percent gives 0.6.
      if (fBatteryLife > 50)
      {
        if (Application.loadedLevel == GameManager.lvl_flashback)
          light.intensity = 0.5f;
        else
          light.intensity = 1;
      }
      else
      {
        light.intensity = fBatteryLife / 100f * 2f;
      }
      bFlashlightIsOn = true;
      // Draining starts 1 s after raising and repeats every fTimeToDrainOnePercent seconds (2 by
      // default), so a full battery lasts about 200 s of use.
      if (IntToBool(PlayerPrefs.GetInt("Hardcore")))
        InvokeRepeating("DrainLife", 1.0f, fTimeToDrainOnePercent);
      
      audioEngine.flashlight.Play(1f, null, string.Empty, 500f);
	  
	  Invoke("Delay", 0.2f);
      enabled = true;
      
      switching = false;
    }

    private void LowerFlashlight()
    {
      switching = false;
	  
	  Delay();
    }

    public void ToggleFlashlight()
    {
      if (switching)
        return;
        
      switching = true;
        
      if (inventory_player_manager.HasItem("Flashlight"))
      {
        if (!bFlashlightIsOn)
        {
          if (fBatteryLife > 0f)
          {
            controller.SetNextWeapon();
            Invoke("RaiseFlashlight", 0.4f);
          }
          else
          {
            switching = false;
            gamegui.InitializeGUI("flashlightdead", 3f, GUIManager.displayanimations.FADEINOUT);
          }
        }
        else
        {
          audioEngine.flashlight.Play(1f, null, string.Empty, 500f);

          light.intensity = 0f;
          bFlashlightIsOn = false;
          // Cancels every pending Invoke on this component, including the battery drain and any
          // queued Delay.
          CancelInvoke();
          
          
          controller.SetNextWeapon();
          Invoke("LowerFlashlight", 0.4f);

          enabled = false;
        }
      }
      else
      {
        switching = false;
        gamegui.InitializeGUI("noflashlight", 3f, GUIManager.displayanimations.FADEINOUT);
      }
    }

   	public bool isOn()
	{
		return bFlashlightIsOn;
	}
	
	public bool isLined()
	{
		return bLineMode;
	}
	
	public bool isOnAndFocused()
	{
		bool bIsOnAndFocused = true;
		
		if (!bFocused)
			bIsOnAndFocused = false;
			
		if (!bFlashlightIsOn)
			bIsOnAndFocused = false;
			
		return bIsOnAndFocused;
	}
    
    public float GetBatteryLife()
    {
      return fBatteryLife;
    }

    private void DrainLife()
    {
        fBatteryLife--;
        // Below 50 percent, each tick steps the target down; going from 41 to 40 percent moves it
        // from 0.82 to 0.8.
        if (fBatteryLife < 50)
        {
            // A tween toward the previous level is still running while the light is above it.
            if (light.intensity > (fBatteryLife + 1) / 100f * 2f)
            {
                StopAllCoroutines();
                light.intensity = (fBatteryLife + 1) / 100f * 2f;
            }
            StartCoroutine(TweenLightIntensity(fBatteryLife/100f * 2f));
        }
	  if (fBatteryLife <= 0f)
	  {
        ToggleFlashlight();
        fBatteryLife = 0;
        // Only the drain is cancelled, so the lowering that ToggleFlashlight scheduled still runs.
        CancelInvoke("DrainLife");
	  }
    }

    private IEnumerator TweenLightIntensity(float pfLightIntensity)
    {
        // Lowers the intensity by 0.001 per frame, so a 0.02 step takes about 20 frames.
        while (pfLightIntensity < light.intensity)
        {
            light.intensity -= 0.001f;
            yield return null;
        }
    }
    
    public void ToggleMode()
    {
      /*Line mode, where the flashlight is like a line to look at anything that you want.*/
      audioEngine.flashlight.Play(1f, null, string.Empty, 500f);
      // Line mode narrows the beam to 15 degrees with range 250 and intensity 2. Leaving it
      // restores 50 degrees, range 150 and intensity 1.
      if (bLineMode)
      {
        rVolumeLight.renderer.material.SetFloat("_Strength", 1f);
        rVolumeLight.camera.fov = 45.0f;	
        flashlight.light.intensity = 1f;
        flashlight.light.spotAngle = 50f;
        flashlight.light.range = 150f;
        bLineMode = false;
      }
      else
      {
		rVolumeLight.renderer.material.SetFloat("_Strength", .1f);
		rVolumeLight.camera.fov = 15.0f;	
        flashlight.light.intensity = 2f;
        flashlight.light.spotAngle = 15f;
        flashlight.light.range = 250f;
        bLineMode = true;
      }
    }
}
