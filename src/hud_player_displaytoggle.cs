/*
 * Fades the renderers of all children in or out. ToggleHudDisplay flips the target visibility and
 * restarts FadeHud, repeating every 0.08 seconds. Each call steps fTransparency by 0.05 toward 1
 * or 0, applies it as a white colour's alpha, and stops the repetition once the bound is reached.
 */
using UnityEngine;

public class hud_player_displaytoggle : MonoBehaviour
{
    private bool bIsVisible;

    private float fTransparency;
    private float fIncrement = 0.05f;

    public void ToggleHudDisplay()
    {
        if (bIsVisible)
        {
            bIsVisible = false;
        }
        else
        {
            bIsVisible = true;
        }

        // Cancelling first keeps only one repeating fade running, so quick toggles do not stack
        // and speed up the fade.
        if (IsInvoking("FadeHud"))
        {
            CancelInvoke();
        }

        InvokeRepeating("FadeHud", 0f, 0.08f);
    }


    private void FadeHud()
    {
        if (bIsVisible)
        {
            // Starting from 0, it takes about 20 calls (roughly 1.6 seconds) to reach 1.
            if (fTransparency < 1f)
            {
                fTransparency += fIncrement;
            }
            else
            {
                // The repetition stops on the call after the bound is reached; that call still
                // applies the colour below.
                CancelInvoke();
            }
        }
        else
        {
            if (fTransparency > 0f)
            {
                fTransparency -= fIncrement;
            }
            else
            {
                CancelInvoke();
            }
        }

        foreach (Transform activeChild in transform.GetComponentsInChildren(typeof(Transform)))
        {
            if (activeChild.renderer != null)
            {
                // The colour is set to white with the new alpha, so any earlier tint on these
                // materials is replaced.
                activeChild.renderer.material.color = new Color(1f, 1f, 1f, fTransparency);
                DebugScript.DebugConsole.Print(activeChild.name);
            }
        }
    }
}
