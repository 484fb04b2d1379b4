using UnityEngine;

/// <summary>
/// The stage is unlocked when the PlayerPrefs key named after its level index is nonzero. Locked
/// stages have no hover effect and refuse to load.
/// </summary>
public class stagemenu_base : menu_base
{
	protected bool isEnabled;
	
	protected void Start () 
	{
		// Locked stages skip base.Start, so menuManager, loader and the textures stay unset on
		// them.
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
	
	protected void Load(int i,LoadingScreen.loadScreens loadScreen=LoadingScreen.loadScreens.DEFAULT){
		if(isEnabled)
			loader.Load(i,loadScreen);
	}
}


public class stagemenu_factory : stagemenu_base
{
	protected void Awake(){
		if(BaseScript.IntToBool(PlayerPrefs.GetInt(((int)GameManager.levels.FACTORY).ToString()))){
			isEnabled=true;
		}
	}
	void OnMouseDown(){
		if(GameManager.loading)
			return;
		Load((int)GameManager.levels.FACTORY);
	}
}


public class stagemenu_final : stagemenu_base
{
	protected void Awake(){
		if(BaseScript.IntToBool(PlayerPrefs.GetInt(((int)GameManager.levels.MOUNTAIN).ToString()))){
			isEnabled=true;
		}
	}
	void OnMouseDown(){
		if(GameManager.loading)
			return;
		Load((int)GameManager.levels.MOUNTAIN, LoadingScreen.loadScreens.MOUNTAINS);
	}
}


public class stagemenu_flashback : stagemenu_base
{
	protected void Awake(){
		if(BaseScript.IntToBool(PlayerPrefs.GetInt(((int)GameManager.levels.FLASHBACK).ToString()))){
			isEnabled=true;
		}
	}
	void OnMouseDown(){
		if(GameManager.loading)
			return;
		Load((int)GameManager.levels.FLASHBACK);
	}
}


public class stagemenu_forest : stagemenu_base
{
	protected void Awake(){
		if(BaseScript.IntToBool(PlayerPrefs.GetInt(((int)GameManager.levels.FOREST).ToString()))){
			isEnabled=true;
		}
	}
	void OnMouseDown(){
		if(GameManager.loading)
			return;
		Load((int)GameManager.levels.FOREST, LoadingScreen.loadScreens.FOREST);
	}
}


public class stagemenu_intro : stagemenu_base
{
	protected void Awake(){
		if(BaseScript.IntToBool(PlayerPrefs.GetInt(((int)GameManager.levels.INTRO).ToString()))){
			isEnabled=true;
		}
	}
	void OnMouseDown(){
		if(GameManager.loading)
			return;
		Load((int)GameManager.levels.INTRO);
	}
}
