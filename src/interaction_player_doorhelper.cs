/*
 * Tracks whether the object named FPS is inside this trigger: bisActive is set on entry and
 * cleared on exit. bFrontSide is set from outside and is not read here.
 */
using UnityEngine;

public class interaction_player_doorhelper : MonoBehaviour
{
    public bool bFrontSide = true;
    public bool bisActive;

    void OnTriggerEnter(Collider other)
    {
        if (other.name == "FPS")
        {
            bisActive = true;
        }
    }


    void OnTriggerExit(Collider other)
    {
        if (other.name == "FPS")
        {
            bisActive = false;
        }
    }
}
