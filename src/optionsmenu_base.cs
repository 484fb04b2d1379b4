/*
 * Base for the settings selectors: each instance is one arrow that steps a shared index through
 * options. dir chooses forward or back, and pair, the opposite arrow, gets the same index after
 * each click. Hovering swaps the selector texture and moves the Hoverer marker to this row.
 * Subclasses replace options and the shown text after calling Start, and save currentSelection
 * after calling OnMouseDown.
 */
using UnityEngine;

public class optionsmenu_base : MonoBehaviour {
	public TextMesh textmesh;
	public bool dir;
	public bool reverse;	// BOOL TO REVERSE LEFT AND RIGHT ARROWS
	public optionsmenu_base pair;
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
		// Saved so OnMouseExit can restore the plain arrows.
		S = Selector.material.GetTexture("_MainTex");
		SLeft = Resources.Load("Textures/Menu/selector_left", typeof(Texture)) as Texture;
		SRight = Resources.Load("Textures/Menu/selector_right", typeof(Texture)) as Texture;
		hoverer = transform.parent.FindChild("Hoverer").gameObject;
		textmesh.text = options[currentSelection];
	}

	protected void OnMouseOver() {
		if(!hovered) {	// SWITCH THE ARROWS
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

		// Wraps at both ends: with three options, stepping up from 2 gives 0 and stepping down
		// from 0 gives 2.
		if(currentSelection >= options.Length){
			currentSelection = 0;
		} else if (currentSelection < 0) {
			currentSelection = options.Length - 1;
		}

		// Keeps the other arrow's index in step, so the next click on it starts from the same
		// value.
		pair.currentSelection = currentSelection;
		textmesh.text = options[currentSelection];
	}

}
