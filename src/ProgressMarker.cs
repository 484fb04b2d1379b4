/*
 * When the object named FPS enters, enables the pursuer if needed and adds one to progress. At the
 * first point of progress it also enables the follow component and turns off the flashlight, and
 * from then on the objective is escape. The marker then deactivates itself, so it counts only
 * once.
 */
using UnityEngine;

public class ProgressMarker : MonoBehaviour
{
    public follow followplayer;

    void OnTriggerEnter(Collider other)
    {
        if(other.name == "FPS")
        {
            if (!Game.values.slender.enabled)
            {
                Game.values.slender.isEnabled(true);
            }

            // Only progress is passed, so the level keeps its 99 "unchanged" default.
            Game.values.view.ProgressChange(Game.values.view.progress + 1);

            if (Game.values.view.progress == 1)
            {
                if (followplayer != null)
                {
                    followplayer.enabled = true;
                }

                /* Turn flashlight off when slenderman shows up */

                if (Game.values.flashlight.isOn())
                {
                    Game.values.flashlight.ToggleFlashlight();
                }
            }

            if (Game.values.view.progress >= 1)
            {
                ObjectiveManager.SetObjective(ObjectiveManager.objectives.ESCAPE);
            }

            gameObject.SetActive(false);
        }
    }
}
