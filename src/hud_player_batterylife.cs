/*
 * Every frame, sets the battery bar's width and its texture tiling to the flashlight's battery
 * life, divided by 100 to give a fraction. For example, 40 gives a width of 0.4 and a texture
 * scale of 0.4, so the texture is cut off rather than squeezed.
 */
using UnityEngine;

public class hud_player_batterylife : MonoBehaviour
{
    private GameObject oBatteryScale;

    private Transform oBatteryTex;

    private inventory_player_flashlight playerFlashlight;

    void Start()
    {
        oBatteryScale = GameObject.Find("BatteryLife");
        oBatteryTex = oBatteryScale.transform.Find("BatteryLifeIndicator");
        playerFlashlight = GameObject.Find("Player Flashlight").GetComponent<inventory_player_flashlight>();
    }


    void Update()
    {
        float fBatteryLife = playerFlashlight.GetBatteryLife() / 100f;

        oBatteryScale.transform.localScale = new Vector3(fBatteryLife, 1f, 1f);
        oBatteryTex.renderer.material.mainTextureScale = new Vector2(fBatteryLife, 1f);
    }
}
