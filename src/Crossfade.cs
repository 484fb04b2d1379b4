/*
 * Fades the AudioChannels of audioBus in small steps driven by InvokeRepeating every 0.04 s.
 * CrossFade silences the incoming channel, aligns its clip time with a playing channel, then runs
 * fadeIn alongside fadeOutAll, which lowers every other playing channel on the bus. FadeInChannel
 * and FadeOutChannel run only one side. audioBus must be set before any of these run, since the
 * steps read its busVolume and channel list.
 */
using UnityEngine;

public class Crossfade : MonoBehaviour {

	[System.NonSerialized]
	public AudioBus		audioBus;
	AudioChannel		fadeOutChannel;
	AudioChannel		fadeInChannel;
    /// <summary>
    /// Share of bus volume times target volume moved per tick; at 0.01, a fade across that whole
    /// range takes about 100 ticks, roughly 4 s.
    /// </summary>
    public float        fadeRate = 0.01f;

	public		void	CrossFade(			AudioChannel			afadeInChannel)
	{
		// CancelInvoke with no argument stops every pending fade on this component, so a new
		// request never runs alongside an older one's steps.
		CancelInvoke	();

		fadeInChannel = afadeInChannel;
		fadeInChannel.setChannelVolume(0f);
		SyncChannels	();

		InvokeRepeating("fadeIn",		0f,	0.04f);
		InvokeRepeating("fadeOutAll",	0f,	0.04f);
	}

	public		void	FadeInChannel(		AudioChannel			aFadeInChannel)
	{
		CancelInvoke	();

		fadeInChannel = aFadeInChannel;
		fadeInChannel.setChannelVolume(0f);

		InvokeRepeating("fadeIn",		0f,	0.04f);
	}

	public		void	FadeOutChannel(		AudioChannel			aFadeOutChannel)
	{
		CancelInvoke				();

		fadeOutChannel				= aFadeOutChannel;
		InvokeRepeating("fadeOutSingle",0f,	0.04f);
	}

	void		fadeIn()
	{
		if(fadeInChannel != null)
		{
			// Stops once volume reaches bus volume times target; the last step can overshoot by
			// less than one step.
			if(fadeInChannel.audioSource.volume < (audioBus.busVolume * fadeInChannel.targetVolume))
			{
				fadeInChannel.audioSource.volume += (fadeRate * audioBus.busVolume * fadeInChannel.targetVolume);
			}
			else
			{
				CancelInvoke("fadeIn");
			}
		}
		else
		{
			CancelInvoke("fadeIn");
		}
	}

	void		fadeOutAll()
	{
		int		channelCountAfter	= 0;

		// Counts channels still playing this tick; a channel that reaches zero is stopped but
		// still counted, so the invoke cancels on the next tick, when none are left.
		for(int i = 0; i < audioBus.maxVoices; i ++)
		{
			if(audioBus.AudioChannels[i] != null)
			{
				// The incoming channel is skipped so this fade-out does not undo fadeIn.
				if(fadeInChannel != null && audioBus.AudioChannels[i] == fadeInChannel)	continue;

				if(audioBus.AudioChannels[i].audioSource.isPlaying)
				{	
					channelCountAfter ++;

					audioBus.AudioChannels[i].audioSource.volume 
						-= (fadeRate * audioBus.busVolume 
						* audioBus.AudioChannels[i].targetVolume);

					if(audioBus.AudioChannels[i].audioSource.volume <= 0f)
					{
						audioBus.AudioChannels[i].audioSource.Stop();
					}
				}
			}
		}

		if(channelCountAfter <= 0)
		{
			CancelInvoke	("fadeOutAll");
		}
	}

	void		fadeOutSingle()
	{
		if(fadeOutChannel != null)
		{
			if(fadeOutChannel.audioSource.isPlaying)
			{
				fadeOutChannel.audioSource.volume -= fadeRate * audioBus.busVolume * fadeOutChannel.targetVolume;

				if(fadeOutChannel.audioSource.volume <= 0f)
				{
					fadeOutChannel.audioSource.Stop ();
					CancelInvoke					("fadeOutSingle");
				}
			}
		}
		else
		{
			CancelInvoke("fadeOutSingle");
		}
	}

	void		SyncChannels()
	{
		for(int i = 0; i < audioBus.maxVoices; i ++)
		{
			if(audioBus.AudioChannels[i] != null)
			{
				// Every playing channel overwrites the clip time in turn, so the last playing one
				// in array order decides it.
				if(audioBus.AudioChannels[i] == fadeInChannel) continue;

				if(audioBus.AudioChannels[i].audioSource.isPlaying)
				{
					fadeInChannel.clip.setClipTime (audioBus.AudioChannels[i].clip.getClipTime());
				}
			}
		}
	}
}
