/*
 * Shows short on-screen messages on one of nine TextMesh labels, which are found as children and
 * chosen by a message key. InitializeGUI first calls Reset, which hides every label and restores
 * size 1. It then writes the text, records that label as currentTarget, and either fades it in
 * with iTween or shows it at once. When a fade in ends, iTween calls FadeComplete, which fades the
 * same label out after fadeoutdelay seconds. Start must run before either method, because it looks
 * up the labels they use.
 */
using UnityEngine;

public class GUIManager : BaseScript {
	public float guiwidth = 300f;// GUI X SIZE
	public float guiheight = 50f; // GUI Y SIZE
	public enum displayanimations{FADEIN,FADEOUT,FADEINOUT,NONE}; // TYPES OF ANIMATIONS
	public displayanimations displayanimation;	// SELECTS THE DISPLAY ANIM
	public float animtime = 1f;	// ANIMATION TIME
	public float fadeoutdelay = 1f; // HOW LONG TO DISPLAY THE FADEOUT
	/// <summary>
	/// Alpha the fade in ends at: 1 for most messages, 0.5 for the progress and item notices.
	/// </summary>
	private float fadeto = 1.0f; // VALUE THE FADE SHOULD END AT
	public iTween.EaseType fadetype;	// FADE EASE TYPE
	private TextMesh lower_center, lower_left, lower_right, middle_center, middle_left, middle_right, upper_center, upper_left, upper_right;
	/// <summary>
	/// Label written by the latest InitializeGUI call and faded by it and by FadeComplete; it
	/// defaults to lower_center.
	/// </summary>
	private GameObject currentTarget; 
	
	/// <summary>
	/// Each of the nine child names must exist and carry a TextMesh, or the lookup chain throws;
	/// Reset runs last so every label starts hidden.
	/// </summary>
	void Start() {
		lower_center = transform.FindChild("lower_center").GetComponent<TextMesh>();
		lower_left = transform.FindChild("lower_left").GetComponent<TextMesh>();
		lower_right = transform.FindChild("lower_right").GetComponent<TextMesh>();
		middle_center = transform.FindChild("middle_center").GetComponent<TextMesh>();
		middle_left = transform.FindChild("middle_left").GetComponent<TextMesh>();
		middle_right = transform.FindChild("middle_right").GetComponent<TextMesh>();
		upper_center = transform.FindChild("upper_center").GetComponent<TextMesh>();
		upper_left = transform.FindChild("upper_left").GetComponent<TextMesh>();
		upper_right = transform.FindChild("upper_right").GetComponent<TextMesh>();
		Reset();
	}
	
	/// <summary>
	/// pdisplay picks the label and text; an unknown key changes no text but still shows or fades
	/// lower_center with whatever text it held. pshowforseconds only matters for FADEINOUT, as the
	/// pause before the fade out.
	/// </summary>
	public void InitializeGUI(string pdisplay, float pshowforseconds = 3.0f, displayanimations pdisplayanimation = displayanimations.NONE) {
        // Runs first so tweens and sizes from the previous message don't carry over; it hides
        // labels but leaves their old text.
        Reset();
        fadeoutdelay = pshowforseconds;
        displayanimation = pdisplayanimation;
        // Defaults, which the cases below override when they use another label or a softer ease.
        currentTarget = lower_center.gameObject;
        fadetype = iTween.EaseType.easeInOutBounce;
        fadeto = 1.0f;
        switch (pdisplay) {
            case "lost":
                // The text depends on the loaded scene index, and any index other than 2, 3 or 4
                // leaves lower_center's old text. Example: scene 3 with progress 0 and
                // necessaryprogress 5 gives "O of 5 Generators Activated".
                switch (Application.loadedLevel) {
                    case 2:
                        lower_center.text = charFix(view.progress) + " of " + view.necessaryprogress + " Pages";
                        break;
                    case 3:
                        lower_center.text = charFix(view.progress) + " of " + view.necessaryprogress + " Generators Activated";
                        break;
                    case 4:
                        lower_center.text = charFix(view.progress) + " of " + view.necessaryprogress + " Signal Fires Lit";
                        break;
                }
                break;
            case "fire":
                lower_center.text = charFix(view.progress) + " of " + view.necessaryprogress + " Signal Fires Lit";
                break;
            case "page":
                lower_center.text = charFix(view.progress) + " of " + view.necessaryprogress + " Pages Collected";
                break;
            case "switch":
                lower_center.text = charFix(view.progress) + " of " + view.necessaryprogress + " Generators Activated";
                break;
            case "window":
                // Progress above the goal is clamped back to necessaryprogress and a different
                // line is shown; equal or lower progress shows the count.
                if (view.progress > view.necessaryprogress) {
                    view.progress = view.necessaryprogress;
                    lower_center.text = "There's no point, HE's already inside";
				} else {
					lower_center.text = charFix(view.progress) + " of " + view.necessaryprogress + " Doors/Windows Locked";
				}
                break;
            case "door":
                if (view.progress > view.necessaryprogress) {
                    view.progress = view.necessaryprogress;
                    lower_center.text = "There's no point, HE's already inside";
				} else {
					lower_center.text = charFix(view.progress) + " of " + view.necessaryprogress + " Doors/Windows Locked";
				}
                break;
            case "key":
                lower_center.text = "Picked up a key";
                break;
            case "windowshut":
                lower_center.text = "The window is closed";
                break;
            case "doorshut":
                lower_center.text = "The door is closed";
                break;
            case "doorbarricaded":
                lower_center.text = "This door appears to be locked";
                break;
            case "doorlocked":
                lower_center.text = "This door needs a key";
                break;
            case "doorunlocked":
                lower_center.text = "Unlocked the door";
                break;
            case "elevatorwarn":
                lower_center.text = "The elevator is unpowered.";
                break;
            case "noflashlight":
                lower_center.text = "You don't have a flashlight";
                break;
            case "flashlightdead":
                lower_center.text = "Your flashlight is dead";
                break;
            case "intropage":
                lower_center.text = "Collect all 8 Pages";
                break;
            case "escape":
                lower_center.text = "Not even a bug in this game will save you from me";
                break;
            case "credits1":
                // Credits cases write to a corner label and point currentTarget at it, so the fade
                // acts on that label instead of lower_center.
                upper_right.text = "Northwind Games \n Proudly Present";
                currentTarget = upper_right.gameObject;
                break;
            case "credits2":
                lower_left.text = "In Association with \n Contoso Media";
                currentTarget = lower_left.gameObject;
                break;
            case "credits3":
                upper_left.text = "Sam Rivers \n Jordan Lake";
                currentTarget = upper_left.gameObject;
                break;
            case "credits4":
                upper_right.text = "Casey Stone \n Morgan Hill";
                currentTarget = upper_right.gameObject;
                break;
            case "credits5":
                upper_left.text = "Robin Vale \n Taylor Brook \n Jamie Reed";
                currentTarget = upper_left.gameObject;
                break;
            case "credits6":
                lower_left.text = "Quinn Harper \n Drew Ellis \n Avery Cole";
                currentTarget = lower_left.gameObject;
                break;
            case "progress":
                upper_center.text = "Progress saved in the scene selection menu.";
                // Smaller pale blue text starting at alpha 0, faded with a sine ease to half
                // opacity. The tint only lasts when a fade is requested, since NONE and FADEOUT
                // overwrite the colour with opaque white below.
                upper_center.characterSize = 0.65f;
                upper_center.gameObject.renderer.material.color = new Color(0.745f, 0.858f, 0.976f, 0);
                currentTarget = upper_center.gameObject;
                fadetype = iTween.EaseType.easeInOutSine;
                fadeto = 0.5f;
                break;
            case "item":
                upper_center.text = "Item added to your scrapbook. It can be viewed at a later time from the menu.";
                upper_center.characterSize = 0.65f;
                upper_center.gameObject.renderer.material.color = new Color(0.745f, 0.858f, 0.976f, 0);
                currentTarget = upper_center.gameObject;
                fadetype = iTween.EaseType.easeInOutSine;
                fadeto = 0.5f;
                break;
            case "POI_swingset":
                // Plays audioEngine's POI sound along with the text.
                audioEngine.POI.Play(1f);
                lower_center.text = "I remember playing on this swingset with Kate when we were kids.";
                lower_center.characterSize = 0.75f;
                lower_center.gameObject.renderer.material.color = new Color(0.745f, 0.858f, 0.976f, 0);
                currentTarget = lower_center.gameObject;
                fadetype = iTween.EaseType.easeInOutSine;
                break;
            case "POI_slide":
                audioEngine.POI.Play(1f);
                upper_center.text = "Achievement Unlocked - Playing on a slide in a horror game";
                upper_center.characterSize = 0.75f;
                upper_center.gameObject.renderer.material.color = new Color(0.745f, 0.858f, 0.976f, 0);
                currentTarget = upper_center.gameObject;
                fadetype = iTween.EaseType.easeInOutSine;
                break;
            case "POI_piano":
                lower_center.text = "This sounds familiar";
                lower_center.characterSize = 0.75f;
                lower_center.gameObject.renderer.material.color = new Color(0.745f, 0.858f, 0.976f, 0);
                currentTarget = lower_center.gameObject;
                fadetype = iTween.EaseType.easeInOutSine;
                break;
            case "majorobjective":
                // Shows the objective text as it stands at the moment of this call.
                upper_center.text = ObjectiveManager.GetObjectiveText();
                currentTarget = upper_center.gameObject;
                fadetype = iTween.EaseType.easeInOutSine;
                break;
            case "minorobjective":
                // An empty objective clears the label rather than showing the bare heading.
                if (ObjectiveManager.GetObjectiveText() != string.Empty)
                    upper_left.text = "CURRENT GOAL \n" + ObjectiveManager.GetObjectiveText();
                else
                    upper_left.text = string.Empty;
                upper_left.characterSize = 0.65f;
                upper_left.gameObject.renderer.material.color = new Color(0.845f, 0.858f, 0.976f, 0);
                currentTarget = upper_left.gameObject;
                fadetype = iTween.EaseType.easeInOutSine;
                break;
            case "gascanistermissing":
                lower_center.text = "You must first pickup a gas canister";
                break;
            case "gascanisterpickup":
                lower_center.text = "Gas canister added to inventory";
                break;
            case "gascanremove":
                lower_center.text = "Gas canister removed from your inventory";
                break;
            case "deadphone":
                lower_center.text = "The phone line appears to be dead";
                break;
            case "instructdoor":
                lower_center.text = "Left click hold and drag doors open/closed";
                break;
            case "camera":
                lower_center.text = "The camera is badly damaged but capable of playing audio";
                break;
            case "BadAuth":
                lower_center.text = "This build has not been authorized. Please start the game and enter your key.\n Unleashing Slender Attack Dog...";
                lower_center.characterSize = 0.75f;
                lower_center.gameObject.renderer.material.color = new Color(0.745f, 0.858f, 0.976f, 0);
                currentTarget = lower_center.gameObject;
                fadetype = iTween.EaseType.easeInOutSine;
                // Calls KillPlayer five seconds later; nothing in this class cancels it, so it
                // still runs if another message replaces this one.
                Invoke("KillPlayer", 5f);
                break;
        }
		// FADEIN and FADEINOUT tween the label's alpha from the 0 set by Reset up to fadeto over
		// animtime seconds, and iTween then calls FadeComplete on this object. NONE and FADEOUT
		// skip the tween and make the label opaque white at once.
		if(pdisplayanimation != displayanimations.NONE && pdisplayanimation != displayanimations.FADEOUT) {
			iTween.FadeTo(currentTarget, iTween.Hash("alpha", fadeto, "time", animtime, "easetype", fadetype, "oncomplete", "FadeComplete", "oncompletetarget", this.gameObject));
		}else{
			currentTarget.renderer.material.color = new Color(1f, 1f, 1f, 1.0f);
		}
	}
	
	/// <summary>
	/// CALLED BY ITWEEN WHEN THE FADE IN ENDS. DISPLAYANIMATION HOLDS THE ANIMATION PASSED TO
	/// INITIALIZEGUI, SO ONLY FADEINOUT FADES OUT AGAIN.
	/// </summary>
	public void FadeComplete() {
		if(displayanimation == displayanimations.FADEINOUT) {
			// Waits fadeoutdelay seconds, which is the pshowforseconds given to InitializeGUI,
			// then fades the same label to 0 with the same ease and duration.
			iTween.FadeTo(currentTarget, iTween.Hash("alpha", 0, "time", animtime, "delay", fadeoutdelay, "easetype", fadetype));
		}
	}
	
	public void Reset() {
		// Stops pending iTween fades first, so an earlier fade can't keep changing a label's alpha
		// after this reset.
		iTween.Stop();
		// Every label becomes transparent white at character size 1. Text is left as it is, so old
		// text reappears if a label is shown again without new text.
		lower_center.gameObject.renderer.material.color = new Color(1f, 1f, 1f, 0.0f);
        lower_center.characterSize = 1.0f;

		lower_left.gameObject.renderer.material.color = new Color(1f, 1f, 1f, 0.0f);
        lower_left.characterSize = 1.0f;

		lower_right.gameObject.renderer.material.color = new Color(1f, 1f, 1f, 0.0f);
        lower_right.characterSize = 1.0f;

		middle_center.gameObject.renderer.material.color = new Color(1f, 1f, 1f, 0.0f);
        middle_center.characterSize = 1.0f;

		middle_left.gameObject.renderer.material.color = new Color(1f, 1f, 1f, 0.0f);
        middle_left.characterSize = 1.0f;

		middle_right.gameObject.renderer.material.color = new Color(1f, 1f, 1f, 0.0f);
        middle_right.characterSize = 1.0f;

		upper_center.gameObject.renderer.material.color = new Color(1f, 1f, 1f, 0.0f);
        upper_center.characterSize = 1.0f;

		upper_left.gameObject.renderer.material.color = new Color(1f, 1f, 1f, 0.0f);
        upper_left.characterSize = 1.0f;

		upper_right.gameObject.renderer.material.color = new Color(1f, 1f, 1f, 0.0f);
        upper_right.characterSize = 1.0f;
	}

    private void KillPlayer() {
        // Target of the delayed Invoke in the BadAuth case.
        endgame.PlayerLost(true);
    }

    /// <summary>
    /// Turns a progress count into display text. 0 becomes the letter O and any other value its
    /// digits, so 1 gives "1" and 12 gives "12".
    /// </summary>
    private string charFix(int i) {
        if (i == 0) return "O";
        else if (i == 1) return "1";

        return i.ToString();
    }
}
