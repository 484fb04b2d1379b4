/*
 * Two retry-menu buttons that swap in their own hover texture. On click, each plays a 0.16-second
 * glitch and loads a level once the glitch ends.
 */
using UnityEngine;

public class retrymenu_quit : pausemenu_base 
{
	protected void Awake()
	{
		base.Awake();
		mouseovertex = Resources.Load("Textures/Menu/retrymenuover") as Texture2D;
	}
	void OnMouseDown(){
		OnMouseExit();
		glitch.GlitchEffect(0.16f,100);
		Invoke("Quit",0.16f);
	}
	void Quit(){
		Load(GameManager.lvl_mainMenu,LoadingScreen.loadScreens.DEFAULT);
	}
}

public class retrymenu_retry : pausemenu_base 
{
	
	protected void Awake()
	{
		base.Awake();
		mouseovertex = Resources.Load("Textures/Menu/retrymenuover") as Texture2D;
	}	void OnMouseDown(){
		
		// Forcing hovered to true makes the next OnMouseExit restore the dim look, even if no
		// hover was registered.
		hovered=true;
		
		OnMouseExit();
		
		GameManager.retry = true;
		glitch.GlitchEffect(0.16f,100);
		Invoke("DelayedLoad",0.16f);
	}
	void DelayedLoad()
	{
		Load(Application.loadedLevel, LoadingScreen.loadScreens.DEFAULT);
	}
}
