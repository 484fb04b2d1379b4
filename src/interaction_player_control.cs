/*
 * Every frame, casts a ray from the camera along its forward direction, up to fInteractionRange,
 * against the masked layers, and stores the hit. determineObject then picks the interaction
 * component that matches the hit object's tag, and useEvent applies the highlight and forwards
 * mouse presses and releases. While the button is held, the stored hit is not replaced, so a drag
 * stays tied to the object first pressed even if the ray moves off it.
 */
using UnityEngine;
using System.Collections.Generic;

public class interaction_player_control : BaseScript
{
    public float fInteractionRange = 5f;

    public LayerMask mask;

    private bool bPlayerMouseDown;

    private float fStartingTime;

    private RaycastHit rcStoredRayCastHit;

    private static Dictionary<string, int> ev; 


    void Start()
    {
        Highlighting.Init();
    }


    void Update()
    {
        // All interaction stops once the game is lost.
        if (!view.lost)
        {
            RaycastHit hit = new RaycastHit();

            if (Physics.Raycast(cam.transform.position, cam.transform.forward, out hit, fInteractionRange, mask))
            {
                /* Turn things off if the mouse is down */

                hoverEffect(rcStoredRayCastHit, false);

                // The stored hit is refreshed only while the button is up.
                if (!bPlayerMouseDown)
                {
                    rcStoredRayCastHit = hit;
                }

                determineObject(rcStoredRayCastHit, true);
            }
            else
            {
                // On a miss, the stored hit is still processed with bCtrl false: a release is
                // still forwarded, but presses and highlighting are skipped.
                determineObject(rcStoredRayCastHit, false);
            }
        }
    }


    /* This is a poorly implemented class - The shouldn't be one massive class to handle every type of interactable object */

    void determineObject(RaycastHit prcHit, bool bCtrl)
    {
        // Before any hit is stored, the default RaycastHit has no transform and falls through to
        // the else branch.
        if (prcHit.transform != null)
        {
            // Tags not listed fall to default and nothing happens.
            switch (prcHit.transform.tag)
            {
                case "Door":
                {
                    useEvent(prcHit, prcHit.transform.GetComponent<interaction_player_door>(), bCtrl);
                } break;

                case "Key":
                {
                    useEvent(prcHit, prcHit.transform.GetComponent<interaction_player_key>(), bCtrl);
                } break;

                case "Flashlight":
                {
                    useEvent(prcHit, prcHit.transform.GetComponent<interaction_player_flashlight>(), bCtrl);
                } break;

                case "Page":
                {
                    useEvent(prcHit, prcHit.transform.GetComponent<interaction_player_page>(), bCtrl);
                } break;

                case "Switch":
                {
                    useEvent(prcHit, prcHit.transform.GetComponent<interaction_player_switch>(), bCtrl);
                } break;

                case "Fire":
                {
                    useEvent(prcHit, prcHit.transform.GetComponent<interaction_player_fire>(), bCtrl);
                } break;

                case "Window":
                {
                    useEvent(prcHit, prcHit.transform.GetComponent<interaction_player_window>(), bCtrl);
                } break;

                case "Elevator":
                {
                    useEvent(prcHit, prcHit.transform.GetComponent<interaction_player_elevator>(), bCtrl);
                } break;

                case "Physics":
                {
                    useEvent(prcHit, prcHit.transform.GetComponent<interaction_player_physics>(), bCtrl);
                } break;

                case "Piano":
                {
                    useEvent(prcHit, prcHit.transform.GetComponent<interaction_player_piano>(), bCtrl);
                } break;

                case "Readable":
                {
                    useEvent(prcHit, prcHit.transform.GetComponent<interaction_player_readable>(), bCtrl);
                } break;

                case "IntroPage":
                {
                    useEvent(prcHit, prcHit.transform.GetComponent<interaction_player_intropage>(), bCtrl);
                } break;

                case "Flashback":
                {
                    useEvent(prcHit, prcHit.transform.GetComponent<interaction_player_flashback>(), bCtrl);
                } break;

                case "GasCanister":
                {
                    useEvent(prcHit, prcHit.transform.GetComponent<interaction_player_canister>(), bCtrl);
                } break;
				
				case "Radio":
				{
                    useEvent(prcHit, prcHit.transform.GetComponent<interaction_player_radio>(), bCtrl);
                } break;
				
				case "Phone":
				{
					useEvent(prcHit, prcHit.transform.GetComponent<interaction_player_phone>(), bCtrl);
				} break;
				
				case "Camera":
				{
					useEvent(prcHit, prcHit.transform.GetComponent<interaction_player_camera>(), bCtrl);
				} break;
				
				default: break;
            }
        }
        else
        {
            /* Turn things off if the pointer says empty */

            if (bPlayerMouseDown)
            {
                // Clearing the flag once the stored hit is empty lets the next hit be stored.
                bPlayerMouseDown = false;
            }
        }
    }


    void useEvent(RaycastHit prcHit, interaction_player_object pScript, bool bCtrl)
    {
        hoverEffect(prcHit, bCtrl, pScript);

        // A press counts only while the ray is on the target, but a release counts anyway, so
        // letting go after looking away still unclicks. The cursor is locked on a press.
        if (input_manager.LeftMouseDown() && bCtrl)
        {
            pScript.playedClicked();
            Screen.lockCursor = true;
            bPlayerMouseDown = true;
        }
        else if (input_manager.LeftMouseUp())
        {
            pScript.playerUnClicked();
            bPlayerMouseDown = false;
        }
    }


    void hoverEffect(RaycastHit prcHit, bool bCtrl, interaction_player_object pScript = null)
    {
        if (pScript != null)
        {
            if (!pScript.isHighlightable())
            {
                // Objects that report themselves as not highlightable get no highlight at all.
                return;
            }

            if (prcHit.transform != null)
            {
                HighlightableObject gg = prcHit.collider.gameObject.GetComponent<HighlightableObject>();

                if (gg == null)
                {
                    // The highlight component is added the first time the object is hovered and
                    // reused after that.
                    gg = prcHit.collider.gameObject.AddComponent<HighlightableObject>();
                }

                if (bCtrl)
                {
                    gg.On(pScript.cHighlightColor);
                }
            }
        }
    }
}
