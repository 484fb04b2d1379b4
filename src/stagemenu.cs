/*
 * Stage-select buttons that work only when the stage's level number is saved as a preference key
 * with a true value. Each subclass's Awake sets isEnabled, and Start can read it because Awake
 * runs first. A locked button only gets the locked texture and skips the base Start, so every
 * handler checks isEnabled before it touches hover state or the loader.
 */
using UnityEngine;

public class stagemenu_base : menu_base
{
	protected bool isEnabled;
	
	protected void Start () 
	{
		if(isEnabled){
			base.Start ();
			mouseovertex = Resources.Load("Textures/Menu/stagemenuover") as Texture2D;
		}
		//set locked texture
		else{
			transform.renderer.material.SetTexture("_MainTex",Resources.Load("Textures/Menu/stagemenulocked") as Texture2D);
		}
	}
	
	protected void OnMouseOver(){
		if(isEnabled){
			GetComponent<Renderer>().material.mainTexture = mouseovertex;
			GetComponent<Renderer>().material.color = new Color(1.0f,1.0f,1.0f,1.0f);
			hovered=true;
		}
	}
	
	protected void OnMouseExit(){
		if(isEnabled)
			base.OnMouseExit();
	}
	
	/// <summary>
	/// A locked stage ignores the load request.
	/// </summary>
	protected void Load(int i,LoadingScreen.loadScreens loadScreen=LoadingScreen.loadScreens.DEFAULT){
		if(isEnabled)
			loader.Load(i,loadScreen);
	}
}


public class stagemenu_factory : stagemenu_base
{
	protected void Awake(){
		// The key is the level index as text, so for a level index of 3 the key is the string 3.
		if(BaseScript.IntToBool(PlayerPrefs.GetInt(GameManager.lvl_facility.ToString()))){
			isEnabled=true;
		}
	}
	void OnMouseDown(){
		// Ignores clicks while a level is already loading.
		if(GameManager.loading)
			return;
		Load(GameManager.lvl_facility);
	}
}


public class stagemenu_final : stagemenu_base
{
	protected void Awake(){
		if(BaseScript.IntToBool(PlayerPrefs.GetInt(GameManager.lvl_mountains.ToString()))){
			isEnabled=true;
		}
	}
	void OnMouseDown(){
		if(GameManager.loading)
			return;
		Load(GameManager.lvl_mountains, LoadingScreen.loadScreens.MOUNTAINS);
	}
}


public class stagemenu_flashback : stagemenu_base
{
	protected void Awake(){
		if(BaseScript.IntToBool(PlayerPrefs.GetInt(GameManager.lvl_flashback.ToString()))){
			isEnabled=true;
		}
	}
	void OnMouseDown(){
		if(GameManager.loading)
			return;
		Load(GameManager.lvl_flashback);
	}
}


public class stagemenu_forest : stagemenu_base
{
	protected void Awake(){
		if(BaseScript.IntToBool(PlayerPrefs.GetInt(GameManager.lvl_forest.ToString()))){
			isEnabled=true;
		}
	}
	void OnMouseDown(){
		if(GameManager.loading)
			return;
		Load(GameManager.lvl_forest, LoadingScreen.loadScreens.FOREST);
	}
}


public class stagemenu_intro : stagemenu_base
{
	protected void Awake(){
		if(BaseScript.IntToBool(PlayerPrefs.GetInt(GameManager.lvl_intro.ToString()))){
			isEnabled=true;
		}
	}
	void OnMouseDown(){
		if(GameManager.loading)
			return;
		Load(GameManager.lvl_intro);
	}
}
