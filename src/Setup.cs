/*
 * On Awake, loads the stored player preferences and then applies the graphics settings.
 */
using UnityEngine;

public class Setup : MonoBehaviour
{
    void Awake()
    {
        GameManager.InitializePlayerPrefs();
        GameManager.ApplyGraphicsSettings();
    }
}
