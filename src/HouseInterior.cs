/*
 * Switches ambiance to indoors whenever the player enters this trigger and back to outdoors when
 * the player leaves. The first entry also sets the find-clues objective, hides the car and tree,
 * and shows the fence.
 */
using UnityEngine;
public class HouseInterior : MonoBehaviour
{
    public GameObject car;
    public GameObject tree;
    public GameObject fence;
    private bool enterFirstTime = true;

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject == Game.values.player)
        {
            if (enterFirstTime)
            {
                ObjectiveManager.SetObjective(ObjectiveManager.objectives.FINDCLUES);
                car.SetActive(false);
                tree.SetActive(false);
                fence.SetActive(true);
                enterFirstTime = false;
            }

            Game.values.ambiance.ToggleOutside(false);
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject == Game.values.player)
            Game.values.ambiance.ToggleOutside(true);
    }
}
