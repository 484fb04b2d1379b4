/*
 * Shows up to six credit cards, named credits1 to credits6, each for 4 seconds with a fade. One
 * card is tried every delay seconds, but it appears only while the view is within
 * activationDistance of this object. If triggerMusic is set and the music is not already playing,
 * the music starts first.
 */
using UnityEngine;
public class Credits : BaseScript
{
    private int card = 1;
    public float activationDistance;
    public float currentDistance;
    public bool triggerMusic;
    public float delay = 6f;

    void Start()
    {
        InvokeRepeating("DisplayCredits", 0f, delay);
    }

    void DisplayCredits()
    {
        //get the current distance from the center of both objects
        currentDistance = Vector3.Distance(view.transform.position, this.transform.position);

        if(card <= 6 && currentDistance < activationDistance)
        {
            if(triggerMusic && !audioEngine.nofriendsmusic.isPlaying())
            {
                audioEngine.nofriendsmusic.Play();
            }

            if(card <= 6)
            {
                gamegui.InitializeGUI("credits"+card, 4, GUIManager.displayanimations.FADEINOUT);
                card++;
            }
            else
            {
                CancelInvoke();
            }
        }
    }
}
