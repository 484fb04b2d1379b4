/*
 * Title-screen buttons built on menu_base. In Start, menu_base finds the menu manager and the
 * loader, dims the button to 30% alpha, and sets up a swap to full alpha and a hover texture while
 * the pointer is over the button. Each subclass acts on click: it switches the menu page, loads a
 * level, or ends the process.
 */
using UnityEngine;

public class menu_credits : menu_base 
{
	void OnMouseDown(){
		// Loads the credits level directly, without going through the loader object.
		Application.LoadLevel(GameManager.lvl_credits);
	}
}

public class menu_exit : menu_base 
{
	void OnMouseDown(){
		// Killing skips the engine's quit, which writes the preferences, so they are saved first.
		PlayerPrefs.Save();
		System.Diagnostics.Process.GetCurrentProcess().Kill();
	}
}

public class menu_extras : menu_base 
{
	void OnMouseDown(){
		menuManager.SwitchMenu(menu_manager.menus.EXTRAS_STATS);
		OnMouseExit();
	}
}

public class menu_options : menu_base 
{
	void OnMouseDown(){
		OnMouseExit();
		menuManager.SwitchMenu(menu_manager.menus.OPTIONS_GAMEPLAY);
	}
}

public class menu_stage : menu_base 
{
	void OnMouseDown(){
		OnMouseExit();
		menuManager.SwitchMenu(menu_manager.menus.STAGE);
	}
}

public class menu_start : menu_base 
{
	void OnMouseDown(){
		// Ignores clicks while a level is already loading.
		if(GameManager.loading)
			return;
		PlayerPrefs.SetInt("1",1); //save file
		loader.Load(GameManager.lvl_intro);
	}
}

public class menu_back : menu_base 
{
	protected void Start () 
	{
		base.Start();
		// Runs after the base Start, so this back-button texture replaces the shared hover
		// texture.
		mouseovertex = Resources.Load("Textures/Menu/backover") as Texture2D;
	}

	void OnMouseDown(){
		OnMouseExit();
		menuManager.SwitchMenu(menu_manager.menus.MAIN);
	}
}

public class menu_base : MonoBehaviour 
{
	protected bool hovered=false;
	protected Texture2D mouseovertex;
	protected Texture2D mouseexittex;
	protected menu_manager menuManager;
	protected LoadingScreen loader;
	//to prevent trigger start menu after closing options menu
	protected bool clicked=true;
	
	protected void Start () {
		menuManager=GameObject.Find("Intro").GetComponent<menu_manager>();
		loader=GameObject.Find("Loader").GetComponent<LoadingScreen>();
		mouseovertex = Resources.Load("Textures/Menu/titlemenuover") as Texture2D;
		// Stored as the texture to restore on exit, so it must be read before any hover swaps the
		// texture.
		mouseexittex=GetComponent<Renderer>().material.mainTexture as Texture2D;
		GetComponent<Renderer>().material.color = new Color(1.0f,1.0f,1.0f,0.3f);
	}
	
	protected void OnMouseOver(){
		if(!hovered){
			GetComponent<Renderer>().material.mainTexture = mouseovertex;
			GetComponent<Renderer>().material.color = new Color(1.0f,1.0f,1.0f,1.0f);
			hovered=true;
		}
	}
	
	protected void OnMouseExit(){
		if(hovered){
			GetComponent<Renderer>().material.mainTexture = mouseexittex;
			GetComponent<Renderer>().material.color = new Color(1.0f,1.0f,1.0f,0.3f);
			hovered=false;
		}
	}
}
