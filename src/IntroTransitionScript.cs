/*
 * When an object named FPS enters, the forest level loads after 2 or 3 seconds, because integer
 * Random.Range excludes its upper bound.
 */
using UnityEngine;

public class IntroTransitionScript : BaseScript 
{
    void OnTriggerEnter(Collider other)
    {
        if(other.name == "FPS")
        {
            Invoke("NextLevel", Random.Range(2,4));
        }
    }

    void NextLevel()
    {
        GameManager.UpdateTimes();
        Load(GameManager.lvl_forest, LoadingScreen.loadScreens.FOREST);
    }
}
