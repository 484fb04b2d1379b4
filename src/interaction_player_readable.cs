/*
 * Shows a full-screen page image over a black backdrop when a readable object is clicked, and
 * hides it on the next click or menu key. StartDisplay locks the player and enables the component.
 * OnGUI fades the overlay in and accepts closing only once it is fully opaque, StopDisplay
 * restores the player and reverses the fade, and OnGUI disables the component again at zero
 * opacity. readyb stays false from StartDisplay until the fade-out ends, so a page can't be
 * reopened mid-fade. When there are no controls, the parent scrapbook's sounds play instead.
 */
using System;
using UnityEngine;
using static DebugScript;

public class interaction_player_readable : interaction_player_object
{
    // Public Variables
    	public Texture2D readingMaterial;
		public Vector3 scrapbookScale = new Vector3(16f, 16f, 16f);
		public Vector3 scrapbookRotation = new Vector3(270f, 0f, 0f);
		public Vector3 scrapbookPosition = new Vector3(0f, 0f, 0f);
		public Vector3 scrapbookPositionMenu = new Vector3(0f, 0f, 0f);

	// Private Variables
		private float fadeRate = 0.05f;
		private bool triggered;
    	private bool ready = false;
		private bool direction = true;
		private bool readyb = true;
	
	private float fadeTo;
		
	private Texture2D texture;
		
	private bool highlighted;
	
	private GameObject scrapbookmenu_go;
	private scrapbook_manager scrapBook = null;
	private scrapbook_manager scrapBook2 = null;

    void Awake()
    {
      base.Awake();
      scrapbookmenu_go = GameObject.Find("Scrapbook Menu");
    }
    
	// Use this for initialization
	void Start ()
	{
	  scrapBook = transform.parent.GetComponent<scrapbook_manager>();
	  scrapBook2 = scrapbookmenu_go.GetComponent<scrapbook_manager>();
      Color alpha = Color.black;
      alpha.a = 1;
      texture = new Texture2D(2, 2, TextureFormat.ARGB32, false);
      texture.SetPixel(0, 0, alpha);
      texture.SetPixel(1, 0, alpha);
      texture.SetPixel(0, 1, alpha);
      texture.SetPixel(1, 1, alpha);
      texture.Apply();
      
        cHighlightColor = cStoryColor;
        // Starts disabled, so OnGUI draws nothing until StartDisplay enables it.
        enabled = false;

        _ObjectClicked = new ObjectClickedEvent(OnObjectClicked);
	}
	
	void OnDisable()
	{
		fadeTo = 0;
	}

    public void OnMouseDown()
    {
        // Direct clicks count only while the scrapbook menu is open. The clicked event from the
        // base class reaches StartDisplay through OnObjectClicked without that check.
        if (!triggered && scrapbookmenu_go.activeInHierarchy)
        {
            StartDisplay();
        }
    }

    void OnMouseOver()
    {
        if (!highlighted && scrapbookmenu_go.activeInHierarchy)
        {
            highlighted = true;
            renderer.material.SetColor("_Color", new Color(1, 1, 1, 1));
            
        }
    }

    void OnMouseExit()
    {
        if (highlighted && scrapbookmenu_go.activeInHierarchy)
        {
            highlighted = false;
            renderer.material.SetColor("_Color", new Color(.2f, .2f, .2f, 1));
        }
    }

    private void OnObjectClicked(bool pbClicked)
    {
        if (pbClicked)
        {
            if (!triggered)
            {
                StartDisplay();
            }
        }
    }
    
    private void StartDisplay()
    {
    	if(readyb)
    	{
    	
      DebugConsole.Print("Displaying");
      if (controls != null)
      {
       		if (scrapbookmenu_go.activeInHierarchy == false)
			{
	      		// Outside the scrapbook menu, the world object is moved 500 units down while its
	      		// page is shown.
	      		transform.position -= new Vector3(0, 500, 0);
			}
        audioEngine.pagePickup.Play(1f, null, string.Empty, 500f);
        controls.pauseable = false;
        controls.TogglePlayerControls(false);
      }
      else if (scrapBook != null)
      {
        scrapBook.audio.PlayOneShot((AudioClip)scrapBook.disp[UnityEngine.Random.Range(0, scrapBook.disp.Length)]);
      }
      
      fadeTo = 0.01f;

      direction = true;
      triggered = true;
      ready = false;
      readyb = false;
      enabled = true;
    	}
    }
    
    private void StopDisplay()
    {
      if (triggered)
      {
        DebugConsole.Print("Stopped Displaying");
        if (controls != null)
        {
          // The object name serves as a PlayerPrefs key, so the item notice shows only the first
          // time a given page is closed.
          if (!PlayerPrefs.HasKey(gameObject.name))
          {
            PlayerPrefs.SetInt(gameObject.name, 1);
            gamegui.InitializeGUI("item", 3f, GUIManager.displayanimations.FADEINOUT);
          }
          controls.pauseable = true;
   			 
   			if (scrapbookmenu_go.activeInHierarchy == false)
			{
				// When the page was read outside the menu, the scrapbook menu's manager is re-run
				// through Awake and player control is handed back.
				scrapBook2.Awake();
          	 	controls.TogglePlayerControls(true);
			}
        }
        else if (scrapBook != null)
        {
          scrapBook.audio.PlayOneShot((AudioClip)scrapBook.disp[UnityEngine.Random.Range(0, scrapBook.disp.Length)]);
        }
        
        direction = false;
        triggered = false; 

      }
    }
    
    
    void OnGUI()
    {
      // Closing needs ready, which is set only at full opacity. By operator precedence, the menu
      // key counts only on key-down events, while either mouse button counts on any GUI event.
      if ((Event.current.type == EventType.keyDown && input_manager.MenuKeyDown() || input_manager.LeftMouseDown() || input_manager.RightMouseDown()) && ready)
        StopDisplay();
        
      // Fading in adds 0.05 per call, so it takes 20 calls from 0 to 1. Fading out subtracts 0.1
      // per call, so it takes 10.
      if (direction)
        fadeTo = Mathf.Clamp01(fadeTo + fadeRate);
      else
        fadeTo = Mathf.Clamp01(fadeTo - (fadeRate*2));
      
      if (fadeTo >= 1)
        ready = true;
        
		// At zero the overlay is gone, so the page may be shown again and OnGUI stops running.
		if(fadeTo <= 0)
			{
			readyb = true;
			enabled = false;
			}
    
      GUI.color = new Color(1, 1, 1, fadeTo);
      GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), texture, ScaleMode.StretchToFill);
      GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), readingMaterial, ScaleMode.ScaleAndCrop);
    }

}
