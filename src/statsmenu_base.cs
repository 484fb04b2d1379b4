/*
 * Fills stats-page text meshes from saved preferences and defines the tab buttons of the options
 * and extras pages. Each stats class reads its value when enabled. It writes to the label on its
 * own object and to the value mesh on its first child. The tab classes share a hover texture swap
 * and switch the menu manager's page.
 */
using UnityEngine;

public class statsmenu_base : MonoBehaviour 
{
	protected TextMesh label;
	protected TextMesh val;
	
	protected void Awake(){
		label=GetComponent<TextMesh>();
		val=transform.GetChild(0).GetComponent<TextMesh>();
	}
	
	/// <summary>
	/// Zero or less means not completed. Otherwise 3725 seconds gives 62 minutes and 1 hour, then 5
	/// seconds and 2 minutes after the remainders, showing 1H 2M 5S; 125 seconds shows 2M 5S. The
	/// label only changes in the not-completed case.
	/// </summary>
	protected void GetTime(int seconds){
		if(seconds<=0){
			label.text="NOT COMPLETED";
			val.text="???";
			return;
		}
		int minutes=seconds/60;
		int hours=minutes/60;
		seconds=seconds%60;
		minutes=minutes%60;
		if(hours>0){
			val.text=hours + "H " + minutes + "M " + seconds + "S";
		}
		else{
			val.text=minutes + "M " + seconds + "S";
		}
	}
}

public class statsmenu_facility : statsmenu_base 
{
	void OnEnable(){
		GetTime(PlayerPrefs.GetInt("FactoryTime"));
	}
}

public class statsmenu_failedpause : statsmenu_base 
{	
	void OnEnable(){
		val.text=PlayerPrefs.GetInt("FailedPause").ToString();
	}
}


public class statsmenu_flashback : statsmenu_base 
{
	void OnEnable(){
		GetTime(PlayerPrefs.GetInt("FlashbackTime"));
	}
}


public class statsmenu_forest : statsmenu_base 
{
	void OnEnable(){
		GetTime(PlayerPrefs.GetInt("ForestTime"));
	}
}


public class statsmenu_gametime : statsmenu_base 
{
	void OnEnable(){
		// The total stays 0 unless the game is marked completed, in which case GetTime takes its
		// zero branch.
		int seconds=0;
		if(BaseScript.IntToBool(PlayerPrefs.GetInt("CompletedGame"))){
			seconds+=PlayerPrefs.GetInt("IntroTime");
			seconds+=PlayerPrefs.GetInt("ForestTime");
			seconds+=PlayerPrefs.GetInt("FactoryTime");
			seconds+=PlayerPrefs.GetInt("FlashbackTime");
			seconds+=PlayerPrefs.GetInt("MountainsTime");
		}
		GetTime(seconds);
	}
	
	/// <summary>
	/// Hides the base version so that OnEnable uses this one. After the base call, a total of zero
	/// or less gets the label GAME COMPLETED in place of NOT COMPLETED.
	/// </summary>
	private new void GetTime(int seconds){
		base.GetTime(seconds);
		if(seconds<=0){
			label.text="GAME COMPLETED";
		}
	}
}


public class statsmenu_mountains : statsmenu_base 
{
	void OnEnable(){
		GetTime(PlayerPrefs.GetInt("MountainsTime"));
	}
}


public class statsmenu_prologue : statsmenu_base 
{
	void OnEnable(){
		GetTime(PlayerPrefs.GetInt("IntroTime"));
	}
}

public class tab_audio : tab_base 
{
	void OnMouseDown(){
		OnMouseExit();
		menuManager.SwitchMenu(menu_manager.menus.OPTIONS_AUDIO);
	}
}

public class tab_base : MonoBehaviour 
{
	protected Texture hoverer;
	protected Texture reverted;
	protected menu_manager menuManager;
	protected bool hovered=false;
	
	protected void Awake(){
		hoverer = Resources.Load("Textures/Menu/button_over", typeof(Texture)) as Texture; 
		// The starting texture, put back on mouse exit. The hovered flag makes each swap happen
		// once per enter and once per exit.
		reverted = renderer.material.GetTexture("_MainTex");
		menuManager=GameObject.Find("Intro").GetComponent<menu_manager>();
	}
	
	protected void OnMouseOver(){
		if(!hovered){
			hovered=true;
			renderer.material.SetTexture("_MainTex",hoverer); 
		}
	}
	
	protected void OnMouseExit(){
		if(hovered){
			hovered=false;
			renderer.material.SetTexture("_MainTex",reverted);
		}
	}
}


public class tab_bindings : tab_base 
{
	void OnMouseDown(){
		OnMouseExit();
		menuManager.SwitchMenu(menu_manager.menus.OPTIONS_BINDINGS);
	}
}


public class tab_gameplay : tab_base 
{
	void OnMouseDown(){
		OnMouseExit();
		menuManager.SwitchMenu(menu_manager.menus.OPTIONS_GAMEPLAY);
	}
}


public class tab_graphics : tab_base 
{
	void OnMouseDown(){
		OnMouseExit();
		menuManager.SwitchMenu(menu_manager.menus.OPTIONS_GRAPHICS);
	}
}



public class tab_scrapbook : tab_base 
{
	void OnMouseDown(){
		OnMouseExit();
		menuManager.SwitchMenu(menu_manager.menus.EXTRAS_SCRAPBOOK);
	}
}


public class tab_stats : tab_base 
{
	void OnMouseDown(){
		OnMouseExit();
		menuManager.SwitchMenu(menu_manager.menus.EXTRAS_STATS);
	}
}
