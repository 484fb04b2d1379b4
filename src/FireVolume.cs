/*
 * Shows a full-screen fire overlay and drains sanity while the player is inside this trigger and
 * no farther from its centre than on entry. OnTriggerEnter enables the component so that
 * FixedUpdate and OnGUI run, stores the entry distance and starts FireEffect. FireEffect resets
 * the overlay alpha, plays the fire sound and schedules itself again after fireTickTime. Leaving
 * the trigger, moving farther out, or losing the game ends the effect through CancelFireEffect.
 */
using UnityEngine;

public class FireVolume : MonoBehaviour
{
    public float fireDamage = 0;

    public float fireTickTime = 0;

    public Texture fire_texture;

    public float alphaTickDown = 0.05f;

    public float max_Alpha = 1.0f;

    public float current_Alpha = 1.0f;

    private float minDist;

    public void Awake()
    {
        // Starts disabled so FixedUpdate and OnGUI do nothing until the player enters.
        enabled = false;
    }


    public void OnTriggerEnter(Collider other)
    {
        if (other.collider.gameObject == Game.values.player)
        {
            enabled = true;
            // The entry distance becomes the limit: moving farther from the centre than this ends
            // the effect in FixedUpdate.
            minDist = Vector3.Distance(Game.values.player.transform.position, transform.position);
            FireEffect();
        }
    }


    public void OnTriggerExit(Collider other)
    {
        if (other.collider.gameObject == Game.values.player)
        {
            CancelFireEffect();
        }
    }


    private void OnGUI()
    {
        // FixedUpdate keeps subtracting below zero, so the alpha is clamped before it is drawn.
        current_Alpha = Mathf.Clamp(current_Alpha, 0f, 1f);

        GUI.color = new Color(1f, 1f, 1f, current_Alpha);

        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fire_texture);
    }


	public void FixedUpdate () 
    {
	    if (!Game.values.view.lost && Vector3.Distance(Game.values.player.transform.position, transform.position) <= minDist)
	    {
            current_Alpha -= alphaTickDown;

            if (GameManager.isHardcore())
            {
                // Hardcore mode quadruples the loss per physics step; for example, a fireDamage of
                // 0.5 removes 2 sanity per step. The Sanity setter keeps the result at or above 0.
                Game.values.view.Sanity -= (fireDamage * 4);
            }
            else
            {
                Game.values.view.Sanity -= fireDamage;
            }
	    }
	    else
	    {
            CancelFireEffect();
	    }
	}


    private void FireEffect()
    {
        current_Alpha = max_Alpha;
        Game.values.audioEngine.fireEffect.Play(1f, null);


        // Keeps a second entry from queuing another call while one is already pending.
        if (!IsInvoking("FireEffect"))
        {
            Invoke("FireEffect", fireTickTime);
        }
    }


    private void CancelFireEffect()
    {
        // Stops the self-rescheduling FireEffect chain. The disable below then stops the drain and
        // the overlay.
        CancelInvoke();

        enabled = false;

        if (Game.values.view.lost)
        {
            gameObject.SetActive(false);
        }
    }
}
