/*
 * One arrow of a two-arrow selector that steps a TextMesh through options. dir sets whether clicks
 * go forward or back, and pair, the opposite arrow, gets the same index after every click.
 * Hovering swaps the selector to a left or right highlight and moves the shared Hoverer marker to
 * this arrow's height; leaving restores the texture saved in Start.
 */
using UnityEngine;

public class audiomenu_base : MonoBehaviour {
	public TextMesh textmesh;
	public bool dir;
	public bool reverse;	// BOOL TO REVERSE LEFT AND RIGHT ARROWS
	public audiomenu_base pair;
	public Renderer Selector;
	protected GameObject hoverer;

	protected Texture SLeft;
	protected Texture SRight;
	protected Texture S;

	protected bool hovered;
	protected int currentSelection = 0;

	protected string[] options = {"OFF", "ON"};


	// Use this for initialization
	protected void Start () {	// DEFINE THE TEXTURES AND HOVERER
        // Keeps the selector's starting texture so OnMouseExit can put it back.
        S = Selector.material.GetTexture("_MainTex");
		SLeft = Resources.Load("Textures/Menu/selector_left", typeof(Texture)) as Texture;
		SRight = Resources.Load("Textures/Menu/selector_right", typeof(Texture)) as Texture;
		hoverer = transform.parent.FindChild("Hoverer").gameObject;
		textmesh.text = options[currentSelection];
	}

	protected void OnMouseOver() {
		if(!hovered) {	// SWITCH THE ARROWS
			// reverse flips which highlight a given direction shows.
			if((dir && !reverse) || (!dir && reverse)){
			Selector.material.SetTexture("_MainTex", SRight);	
			} else {
				Selector.material.SetTexture("_MainTex", SLeft);
			}

			hovered = true;
			hoverer.transform.localPosition = new Vector3(hoverer.transform.localPosition.x, transform.localPosition.y, hoverer.transform.localPosition.z);	// MOVE THE HOVERER OBJECT					
		}
	}

	protected void OnMouseExit() {
		if(hovered) {
			Selector.material.SetTexture("_MainTex", S);	// SWITCH TO NORMAL ARROWS
			hovered = false;
		}
	}

	protected void OnMouseDown() {
		if(dir) {
			currentSelection++;
		} else {
			currentSelection--;
		}

		// Wraps at both ends: with two options, stepping up from 1 gives 0 and stepping down from
		// 0 gives 1.
		if(currentSelection >= options.Length){
			currentSelection = 0;
		} else if (currentSelection < 0) {
			currentSelection = options.Length - 1;
		}

		pair.currentSelection = currentSelection;
		textmesh.text = options[currentSelection];
	}
}
