/*
 * When the object named FPS enters, shows the escape message for four seconds, then ends the game
 * as a loss after three seconds.
 */
using UnityEngine;

public class SmokeDetector : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        if (other.name == "FPS")
        {
            Game.values.gamegui.InitializeGUI("escape",4f,GUIManager.displayanimations.FADEINOUT);
            Invoke("Death", 3.0f);
        }
    }


    void Death()
    {
		Game.values.endgame.PlayerLost(true);
    }
}
