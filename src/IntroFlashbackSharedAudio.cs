/*
 * Setup shared by IntroAudio, FacilityAudio and FlashbackAudio: it runs AudioEngine's setup,
 * creates a JarringEffects bus, and loads door, jukebox and piano containers into inherited
 * fields. Subclasses reach it only through base.Awake.
 */
using UnityEngine;

public class IntroFlashbackSharedAudio : AudioEngine {

	[System.NonSerialized]
	public AudioBus		JarringEffects;

	/// <summary>
	/// Protected so subclasses can call it; their own Awake hides this one, so Unity does not call
	/// it directly.
	/// </summary>
	protected void	Awake()
	{
		base.Awake();

		// Setup Audio Busses and Channels
		JarringEffects		= new AudioBus (amaxVoices:20, abusVolume:1.0f, 
			achannelTarget:ambientsounds, amaxDistance:500, aminDistance:20);


		// The JarringEffects bus is built above with 20 voices, bus volume 1.0, ambientsounds as
		// its target, and distances 500 and 20.
		doorHandle 			= new ClipContainer(
			Resources.LoadAll("Sounds/World/Door/Handle"), WorldInteractions,	5, 	new Vector2(-0.1f, 0.1f));

		doorSqueak 			= new ClipContainer(
			Resources.LoadAll("Sounds/World/Door/Squeak"), WorldInteractions,	5, 	new Vector2(-0.1f, 0.1f));

		doorClosed 			= new ClipContainer(
			Resources.LoadAll("Sounds/World/Door/Closed"), WorldInteractions,	5, 	new Vector2(-0.1f, 0.1f));

		// doorSlam uses the Sanity bus with a count of 10, unlike the other door containers.
		doorSlam 			= new ClipContainer(
			Resources.LoadAll("Sounds/World/Door/Slam"), Sanity,	10, 	new Vector2(-0.1f, 0.1f));

		// Depends on JarringEffects being created earlier in this method, while jarringjukeboxhit
		// goes to Player.
		jarringjukebox		= new ClipContainer(
			Resources.LoadAll("Sounds/World/Jarring/Jukebox") , JarringEffects,	1, 	new Vector2(0f, 0f), true);

		jarringjukeboxhit 	= new ClipContainer(
			Resources.LoadAll("Sounds/World/Jarring/JukeboxFinished"), Player,	1, 	new Vector2(-0.1f, 0.1f));

		piano				= new ClipContainer (
			Resources.LoadAll("Sounds/World/Piano/Common"), Music, 1, new Vector2(0f,0f));

		pianoRare			= new ClipContainer (
			Resources.LoadAll("Sounds/World/Piano/Rare"), Music, 1, new Vector2(0f,0f));
	}
}
