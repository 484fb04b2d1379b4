/*
 * When the player enters, the trigger switches itself off and adds a flicker component to the
 * flashlight. Two seconds later FlashlightDead empties the battery, disables both lights and turns
 * the flashlight off if it was on.
 */
using UnityEngine;

public class FlashlightDies : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject == Game.values.player)
        {
            // Turning the collider off stops a second entry from adding another flicker component.
            collider.enabled = false;
            light_effects_flicker flicker = Game.values.flashlight.gameObject.AddComponent<light_effects_flicker>();
            flicker.fMaxIntensity = 1f;
            flicker.fMaxSpeed = 1f;
            flicker.fMinSpeed = 0.1f;
            flicker.fMinIntensity = 0f;

            Invoke("FlashlightDead", 2f);
        }
    }


    void FlashlightDead()
    {
        Game.values.flashlight.fBatteryLife = 0f;
        Game.values.flashlight.light.enabled = false;
        Game.values.flashlight.rVolumeLight.enabled = false;

        // The toggle runs only when the flashlight is on, so it can only switch it off.
        if (Game.values.flashlight.isOn())
        {
            Game.values.flashlight.ToggleFlashlight();
        }
    }
}
