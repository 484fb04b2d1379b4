/*
 * Runs the ending sequence when this object is clicked. The first click records CompletedGame in
 * PlayerPrefs and plays the end audio. After 50 seconds a knock sounds at the door; 3 seconds
 * later the door bounces open and the fire is hidden; 0.5 seconds later the run sound plays; 1.5
 * seconds after that the pathing starts tracking the player. The triggered flag keeps the sequence
 * from starting twice.
 */
using UnityEngine;

public class interaction_player_camera : interaction_player_object
{
    public GameObject door;
    public GameObject fire;

    public Charlie charlie;
    public CharliePathing charliepath;

    /* This is a hack job to prevent the end-gamer event from being triggered more than once */

    private bool triggered = false;


    void OnEnable()
    {
        // The component turns itself off, but the highlight colour and click handler are still
        // assigned below.
        enabled = false; //important
        cHighlightColor = cObjectiveColor;
        _ObjectClicked = OnObjectClicked;
    }


    void OnObjectClicked(bool pbClicked)
    {
        if (pbClicked && triggered == false)
        {
            bHighlightable = false;
            triggered = true;

            PlayerPrefs.SetInt("CompletedGame", 1);

            Invoke("BashDoor", 50.0f);


            audioEngine.end.Play(1.0f, gameObject);
        }
    }


    void BashDoor()
    {
        // Pausing is blocked from the knock onward.
        controls.pauseable = false;

        audioEngine.jarringknock.Play(1.0f, door);
        Invoke("SlamOpenDoor", 3f);
    }


    void SlamOpenDoor()
    {
        charlie.endgame = true;
        fire.SetActive(false);

        audioEngine.doorSlamOpen.Play(1.0f, door);
        Invoke("Chase", 0.5f);

        // Rotates the door to a local y of 90 over one second with a bouncing ease.
        iTween.RotateTo(door, iTween.Hash("y", 90, "islocal", true, "time", 1, "easetype", iTween.EaseType.easeOutBounce));
    }


    void Chase()
    {
        audioEngine.charlierun.Play(1f, charlie.gameObject);
        Invoke("Chase2", 1.5f);
    }


    void Chase2()
    {
        charliepath.TrackPlayer();
    }
}
