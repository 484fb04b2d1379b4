/*
 * Holds the player's sanity, stamina, fear, hurt and progress, and derives the pursuer's ranges,
 * the fog and the music from progress. Each property setter clamps its stat into a fixed range.
 * FixedUpdate decays fear and hurt, drains sanity while the player is caught, ends the game at
 * zero sanity, and counts down a timer that raises the level when progress stalls. Start must
 * cache the initial ranges, because ProgressChange cuts the ranges in proportion to those cached
 * values.
 */
using UnityEngine;

public class PlayerScript : BaseScript
{
    public int necessaryprogress = 8;
    /// <summary>
    /// Counted in FixedUpdate steps. It is reset from toolong when it expires and set to 15000 on
    /// every progress change.
    /// </summary>
    public int toolongtimer = 12000;
    public int toolong = 12000;

    public delegate void onProgressChangeEvent(int pprogress);
    public onProgressChangeEvent _onProgressChange;

    public int progress;
    public int level;

    public float minrange = 80f;
    public float maxrange = 100f;

    public float minRangeCache;
    public float maxRangeCache;

    public float sanity = 100f;
    public float stamina = 100f;
    public float maxstam = 100f;

    public int scared;
    public float hurt;
    public int timeshurt;

    public int entangled;

    public bool cansee;
    public bool lost;
    public bool caught;

    public float Minrange
    {
        set { minrange = Mathf.Clamp(value, 15f, 100f); }
    }

    public float Maxrange
    {
        // The lower bound is the current minrange, so the maximum never falls below the minimum:
        // with minrange 40, setting 30 gives 40.
        set { maxrange = Mathf.Clamp(value, minrange, 150f); }
    }

    public int Scared
    {
        get { return scared; }
        set { scared = Mathf.Clamp(value, 0, 100); }
    }

    public float Hurt
    {
        get { return hurt; }
        set { hurt = Mathf.Clamp(value, 0f, 100f); }
    }

    public float Sanity
    {
        get { return sanity; }
        set { sanity = Mathf.Clamp(value, 0f, 100f); }
    }

    public float Stamina
    {
        get { return stamina; }
        // The cap is maxstam at the moment of setting; lowering Maxstam later does not re-clamp
        // stamina.
        set { stamina = Mathf.Clamp(value, 0f, maxstam); }
    }

    public float Maxstam
    {
        get { return maxstam; }
        set { maxstam = Mathf.Clamp(value, 45f, 100f); }
    }


    void Start()
    {
        toolongtimer = toolong;

        /* Determine starting ranges for slenderman - for cutting the ranges proprotionally */

        maxRangeCache = maxrange;
        minRangeCache = minrange;
    }

    
    void FixedUpdate()
    {
        if (!controls.isPaused() && !lost && startgame.gamestarted)
        {
            if (Hurt > 0)
                Hurt -= (1f / timeshurt);

            if (Scared > 0)
                Scared--;

            if (caught && !lost)
            {
                if (controls.hasControl())
                {
                    controls.TogglePlayerControls(false);
                }

                Vector3 pos = new Vector3(slender.transform.position.x, slender.transform.position.y + 2.5f, slender.transform.position.z);

                // Turns the player's parent gradually toward a point 2.5 units above the pursuer,
                // while the controls are already taken away.
                Quaternion rotation = Quaternion.LookRotation(pos - transform.parent.position);
                transform.parent.rotation = Quaternion.Slerp(transform.parent.rotation, rotation, Time.deltaTime * 1f);
            }

            if (caught)
            {
                // At 0.55 per step, full sanity of 100 runs out after about 182 steps of being
                // caught.
                Sanity -= 0.55f;
            }

            if (Sanity <= 0f)
            {
                endgame.PlayerLost(true);
            }

            /* If the right amount of time has passed the AI and Slender's ranges and health
             * are recalculated based on the current progress of the player */

            if (startgame.gamestarted && progress < necessaryprogress && Application.loadedLevel != GameManager.lvl_flashback && Application.loadedLevel != GameManager.lvl_mountains)
            {
                toolongtimer--;
                if (toolongtimer <= 0)
                {
                    toolongtimer = toolong;

                    if (slender != null && slender.enabled == false && Application.loadedLevel == GameManager.lvl_forest)
                    {
                        slender.isEnabled(true);
                    }

                    if (chaser != null && chaser.enabled == false && progress >= 1 && Application.loadedLevel == GameManager.lvl_facility)
                    {
                        chaser.isEnabled(true);
                    }

                    // The level rises only while progress plus level is at most the goal; with
                    // progress 3, level 5 and a goal of 8, the level becomes 6.
                    if (progress + level <= necessaryprogress)
                    {
                        // Passing the current progress rather than 99 also re-runs the range cut,
                        // the fog change and the 15000 timer reset.
                        ProgressChange(progress, level + 1);                  
                    }
                }
            }
        }
    }


    public void SpeedBurst()
    {
        Scared = 600;

        if (Stamina < 15f)
        {
            Stamina += 25f;
        }
    }


    /*
     * Whenever the player's progress is modified, this function is used to calcuale 
     * Slenderman's stats*/

    public void ProgressChange(int pprogress = 99, int plevel = 99)
    {
        // 99 is the default meaning "leave unchanged", so a real progress or level of 99 cannot be
        // set.
        if (plevel != 99)
        {
            level = Mathf.Clamp(plevel, 0, 8);
        }

        if (pprogress != 99)
        {
            progress = pprogress;
            toolongtimer = 15000;

            // Maxrange is set first, so it is floored by the old minrange. With the defaults 100
            // and 80 and a goal of 8, each call removes about 8.33 from the maximum and 10 from
            // the minimum.
            Maxrange = maxrange - (maxRangeCache / (necessaryprogress * 1.5f));
            Minrange = minrange - (minRangeCache / necessaryprogress);

            // The fog target grows by 0.01 per point of progress; at progress 3 it is 0.05.
            fog.targetfog = (0.02f + (0.01f * progress)); 

        }

        if (progress >= necessaryprogress)
        {
            GameManager.UpdateTimes();
        }

        if (_onProgressChange != null)
        {
            _onProgressChange(progress);
        }

        if (slender != null)
        {
            if ((slender.enabled || slender.willbeEnabled) && Application.loadedLevel != GameManager.lvl_flashback)
            {
                // Only the sums 1, 3, 5 and 7 start a track, and earlier tracks are not stopped
                // here.
                if (progress + level == 1 && !audioEngine.music1.isPlaying())
                {
                    audioEngine.music1.Play();
                }
                else if (progress + level == 3 && !audioEngine.music2.isPlaying())
                {
                    audioEngine.music2.Play();
                }
                else if (progress + level == 5 && !audioEngine.music3.isPlaying())
                {
                    audioEngine.music3.Play();
                }
                else if (progress + level == 7 && !audioEngine.music4.isPlaying())
                {
                    audioEngine.music4.Play();
                }
            }
            else if (chaser != null)
            {
                if (chaser.enabled && !audioEngine.chasermusic1.isPlaying())
                {
                    audioEngine.chasermusic1.Play();
                }
            }
            else
            {
                // Reached only when the pursuer exists but is inactive or in the flashback, and
                // there is no chaser.
                audioEngine.music1.Stop();
                audioEngine.music2.Stop();
                audioEngine.music3.Stop();
                audioEngine.music4.Stop();
            }
        }
    }
}
