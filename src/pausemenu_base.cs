/*
 * Gives pause-menu buttons a hover look. A button is dim at 30% alpha with its own texture, and at
 * full alpha with the shared hover texture.
 */
using UnityEngine;

public class pausemenu_base: BaseScript 
{
	protected bool hovered = false;
	protected Texture2D mouseovertex;
	protected Texture2D mouseexittex;
	protected menu_manager menuManager;
	
	
	protected void Awake(){
		base.Awake();
		mouseovertex = Resources.Load("Textures/Menu/pausemenuover") as Texture2D;
		menuManager=intro.GetComponent<menu_manager>();
	}
	void Start () {
		// Captured in Start so that exit returns to the starting texture. The hovered flag makes
		// each swap happen once per enter and once per exit.
		mouseexittex=GetComponent<Renderer>().material.mainTexture as Texture2D;
		GetComponent<Renderer>().material.color = new Color(1.0f,1.0f,1.0f,0.3f);
	}
	void OnMouseOver(){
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
