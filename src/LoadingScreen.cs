/*
 * Shows a full-screen loading image while a scene loads in the background, fading the image and
 * the game audio around the scene switch. Load picks the image, turns on this component and its
 * camera, and flags the load. OnGUI then raises opacity and lowers volume until opacity reaches 1,
 * starts the asynchronous scene load once, and leaves GetLoadProgress to clear the loading flag
 * when the load ends. The fade then runs backwards, and at zero opacity the component turns itself
 * and its camera off. The object survives scene changes, so the fade-out can finish in the new
 * scene.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class LoadingScreen : MonoBehaviour
{
	public Texture[] loadingTextures;
	public Texture facilityTexture;
	public Texture mountainTexture;
	public Texture forestTexture;
	public Texture loadingTexture;
	public Texture loadText;

  private Texture2D blackTexture;

	public float alphaFadeValue;
	
	private int loadindex;
	private bool loading;
	private bool started;
  
    void Awake()
    {
		DontDestroyOnLoad(gameObject);
		loadingTexture = Resources.Load("Textures/Menu/loading") as Texture2D;

        Color alpha = Color.black;

        alpha.a = 1;


        // A 2x2 fully opaque black texture, used as the FACILITY loading image.
        blackTexture = new Texture2D(2, 2, TextureFormat.ARGB32, false);
        blackTexture.SetPixel(0, 0, alpha);
        blackTexture.SetPixel(1, 0, alpha);
        blackTexture.SetPixel(0, 1, alpha);
        blackTexture.SetPixel(1, 1, alpha);
        blackTexture.Apply();
	}
	
	void OnGUI()
	{
	  if (loading)
      {
        AudioListener.volume -= 0.05f;
        // OnGUI can run several times per frame, so the fade advances once per GUI event: at 0.01
        // a call, it takes 100 calls to go from clear to fully opaque. The increase comes before
        // the zero check below, so the first call after Load does not shut the screen down.
        alphaFadeValue = Mathf.Clamp01(alphaFadeValue + 0.01f);
        
      }
      else if (alphaFadeValue > 0)
      {
        if (AudioListener.volume < PlayerPrefs.GetFloat("Volume"))
          AudioListener.volume += 0.05f;

        alphaFadeValue = Mathf.Clamp01(alphaFadeValue - 0.01f);
      }
	  
	  if (alphaFadeValue > 0) {
		GUI.color = new Color(1f, 1f, 1f, alphaFadeValue);
		GUI.DrawTexture(new Rect(0, 0, Screen.width+5, Screen.height), loadingTexture, ScaleMode.ScaleToFit);
		GUI.DrawTexture(new Rect(Screen.width - 256, Screen.height - 64, 256, 64), loadText);
	  }
	  else
	  {
	    if (Game.values != null && Application.loadedLevel != GameManager.lvl_intro && Application.loadedLevel != GameManager.lvl_facility)
			Game.values.controls.pauseable = true;
		
		camera.enabled = false;
		enabled = false;
		GameManager.loading = false;
	  }
      // The started flag keeps the scene load from starting again on later calls while opacity
      // stays at 1.
      if (!started && alphaFadeValue >= 1f)
      {
        if (Game.values != null)
          Game.values.controls.pauseable = false;
        started = true;

        Application.LoadLevelAsync(loadindex);
    
        StartCoroutine(GetLoadProgress());
      }

	}
	
	public void Load(int index, loadScreens loadScreen = loadScreens.DEFAULT)
	{
	  // Will most likely be used when the textures fit 
	  // the specific loading methods
	  switch(loadScreen)
	  {
	    case loadScreens.DEFAULT:
		  loadingTextures = SpawnController.ShuffleArrayObject(loadingTextures) as Texture[];
	      loadingTexture = loadingTextures[0];
	    break;
	    
	    case loadScreens.FOREST:
	      loadingTexture = forestTexture;
	    break;
	    case loadScreens.FACILITY:
	      loadingTexture = blackTexture;
	    break;
	    case loadScreens.MOUNTAINS:
	      loadingTexture = mountainTexture;
	    break;
	  }
	  
          GameManager.loading = true;
	  enabled = true;
              iTween.Stop();
	  
          GetComponent<Camera>().enabled = true;
          loading = true;
          started = false;
          loadindex = index;
	}

    private IEnumerator GetLoadProgress()
    {
      while(true)
      {
        // Once the scene has loaded and no retry is flagged, loading is cleared so that OnGUI
        // starts fading out. Stopping all coroutines ends this loop.
        if (!Application.isLoadingLevel && !GameManager.retry)
        {
          AudioListener.volume = 0.0f;
          loading = false;
          StopAllCoroutines();
	    }
        yield return null;
      }
    }

    public enum loadScreens
    {
      FOREST,
      FACILITY,
      MOUNTAINS,
	  DEFAULT
	}
}
