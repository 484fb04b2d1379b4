/*
 * Muffles one AudioChannel when something lies between its source and the player. Initialize adds
 * a low-pass filter and starts OcclusionTest every 0.5 s. The test raycasts up to 150 units toward
 * Game.values.player and sets occlude. FixedUpdate then eases the filter cutoff and channel volume
 * toward occluded or open targets. Wall or floor strengths are picked by whether the player is
 * above this object. occludeChannel and occludeBus must be set before Initialize.
 */
using UnityEngine;

public class Occluder : MonoBehaviour {

	[System.NonSerialized]
	public		float	walldampening = 0.5f;
	[System.NonSerialized]
	public		float	floordampening = 0.15f;
	[System.NonSerialized]
	public		float 	dampeningRate = 0.05f;
	private		float	filtering;
	private		float	dampening;
	[System.NonSerialized]
	public		float	filteringRate = 5.0f;
	[System.NonSerialized]
	public		float	wallfiltering = 0.02f;
	[System.NonSerialized]
	public		float	floorfiltering= 0.06f;
	
	[System.NonSerialized]
	public 		AudioChannel occludeChannel;
	[System.NonSerialized]
	public		AudioBus	occludeBus;

	private		Vector3 		audioPosition;
	private		bool			occlude = false;
	private		AudioLowPassFilter 	filter;


	public void	Initialize()
	{
		// If we don't already have a filter, add one and start it at full frequency.
		if(filter == null)
		{
			filter = this.gameObject.AddComponent<AudioLowPassFilter>();

			// The filter starts at 24000 Hz, which FixedUpdate treats as fully open.
			if(filter != null) filter.cutoffFrequency = 24000.0f;
		}
		
		InvokeRepeating	("OcclusionTest", 0.0f, 0.5f);	
	}

	void		OcclusionTest()
	{
		if(occludeChannel == null) 
		{
			CancelInvoke	();
			// A lost channel removes this component and its repeating test.
			Destroy(this);
			return;
		}

		// While the source is silent, the last occlude result is kept.
		if (!occludeChannel.audioSource.isPlaying) return;

		audioPosition = occludeChannel.audioSource.transform.position;

		RaycastHit hit = new RaycastHit();
		// If the ray hits nothing within 150 units, occlude keeps its previous value.
		if (Physics.Raycast (audioPosition, (Game.values.player.transform.position - audioPosition).normalized,
	                     out hit , 150.0f)) {
			if(hit.collider.gameObject != Game.values.player)
			{	
				occlude = true;
			}
			else
			{
				occlude = false;
			}
		}
	}

	void		FixedUpdate()
	{
		// Get the right values, based on where the player is.
		if(Game.values.player.transform.position.y > transform.position.y)
		{
			filtering = floorfiltering;
			dampening = floordampening;
		}
		else
		{
			filtering = wallfiltering;
			dampening = walldampening;
		}

		// Based on results of logic, make appropriate modifications.
		if(occlude)
		{	
			// The cutoff floor is 24000 × filtering: 480 Hz for walls and 1440 Hz for floors,
			// reached in steps of filteringRate, 5 Hz per physics step.
			if (filter != null && filter.cutoffFrequency > 24000.0f * filtering) 
			{
				filter.cutoffFrequency 	-= filteringRate;
			}

			// The volume is lowered until it reaches target × bus × dampening, for example 0.5 of
			// the open level for walls and 0.15 for floors.
			if(occludeChannel.audioSource.volume > (occludeChannel.targetVolume * occludeBus.busVolume * dampening))
			{
				occludeChannel.setChannelVolume(occludeChannel.audioSource.volume - dampeningRate);
			}
		}
		else
		{
			if (filter != null && filter.cutoffFrequency < 24000.0f) 
			{
				filter.cutoffFrequency 	+= filteringRate;
			}
			
			// Once clear, the volume rises by dampeningRate per step back to target × bus.
			if(occludeChannel.audioSource.volume < (occludeChannel.targetVolume * occludeBus.busVolume))
			{
				occludeChannel.setChannelVolume(occludeChannel.audioSource.volume + dampeningRate);
			}
		}
			
	}


}
