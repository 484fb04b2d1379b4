/*
 * Sets up the mountain scene's sounds directly on AudioEngine, so it builds its own door
 * containers instead of taking the shared intro ones. Environmental, player, stinger and music
 * containers all go into fields inherited from AudioEngine. There is no JarringEffects bus here,
 * so the knock and other scripted events go to Lights.
 */
using UnityEngine;

public class MountainAudio		: AudioEngine {
	

	void	Awake()
	{
		// Runs AudioEngine's setup before these containers refer to its buses.
		base.Awake();

		// Environmental 
		earthQuake 			= new ClipContainer(
			Resources.LoadAll("Sounds/World/EarthQuake") , WorldInteractions,	1, 	new Vector2(0f, 0f));

		// ambientfire is flagged true,true on the Ambiance bus.
		ambientfire			= new ClipContainer(
			Resources.LoadAll("Sounds/Ambiance/Mountains/fire") , Ambiance,	1, 	new Vector2(0f, 0f),
			true, true);


		// Sound Effects
		doorSlam 			= new ClipContainer(
			Resources.LoadAll("Sounds/World/Door/Slam"), Lights,	1, 	new Vector2(0f, 0f));

		// Here doorSlam, jarringknock, doorSlamOpen and charlierun use the Lights bus, with counts
		// of 1 or 2.
		jarringknock		= new ClipContainer(
			Resources.LoadAll("Sounds/World/Jarring/Knock"), Lights,	2, 	new Vector2(-0.1f, 0.1f));

		
		// Player sounds
		death				= new ClipContainer(
			Resources.LoadAll("Sounds/Foley/Death"), Player,	1, 	new Vector2(0f, 0f));

		treecollapse		= new ClipContainer(
			Resources.LoadAll("Sounds/World/Treefall"), Player,	1, 	new Vector2(-0.1f, 0.1f));
		
		fireEffect			= new ClipContainer(
			Resources.LoadAll("Sounds/Camera/OnFire"), Player,		1, 	new Vector2(-0.1f,0.1f));

		// Individual Sounds
		randomfiresound		= new ClipContainer(
			Resources.LoadAll("Sounds/Ambiance/Mountains/firesounds") , Lights,	1, 	new Vector2(-0.1f, 0.1f));

		// End Music
		end					= new ClipContainer(
			Resources.LoadAll("Sounds/Scenes/Final") ,	Music,	2, 	new Vector2(0f, 0f));



		// These three door containers match the ones in IntroFlashbackSharedAudio in path, bus,
		// count and range.
		doorHandle 			= new ClipContainer(
			Resources.LoadAll("Sounds/World/Door/Handle"), WorldInteractions,	5, 	new Vector2(-0.1f, 0.1f));
		
		doorSqueak 			= new ClipContainer(
			Resources.LoadAll("Sounds/World/Door/Squeak"), WorldInteractions,	5, 	new Vector2(-0.1f, 0.1f));
		
		doorClosed 			= new ClipContainer(
			Resources.LoadAll("Sounds/World/Door/Closed"), WorldInteractions,	5, 	new Vector2(-0.1f, 0.1f));

		// Music ND Stingers

		doorSlamOpen 		= new ClipContainer(
			Resources.LoadAll("Sounds/World/Jarring/DoorSlamOpen"), Lights,	1, 	new Vector2(-0.1f, 0.1f));

		charlierun 			= new ClipContainer(
			Resources.LoadAll("Sounds/NonPlayer/Charlie/Charlierun"), Lights,	1, 	new Vector2(0f, 0f));

		// The four final music parts share the flags true,true,false, the same as the first chaser
		// music container.
		music1				= new ClipContainer(
			Resources.LoadAll("Sounds/Music/Game/sm_final1") , Music,	1, 	new Vector2(0f, 0f), true,true,false);

		music2				= new ClipContainer(
			Resources.LoadAll("Sounds/Music/Game/sm_final2") , Music,	1, 	new Vector2(0f, 0f), true,true,false);

		music3				= new ClipContainer(
			Resources.LoadAll("Sounds/Music/Game/sm_final3") , Music,	1, 	new Vector2(0f, 0f), true,true,false);

		music4				= new ClipContainer(
			Resources.LoadAll("Sounds/Music/Game/sm_final4") , Music,	1, 	new Vector2(0f, 0f), true,true,false);

		// corrupted goes to Stingers; withinsight goes to Music with no flags.
		corrupted 			= new ClipContainer(
			Resources.LoadAll("Sounds/Music/Game/corrupted"), Stingers,1, 
			new Vector2(0f, 0f));

		withinsight 		= new ClipContainer(
			Resources.LoadAll("Sounds/Music/Game/withinsight"), Music,1, 	new Vector2(0f, 0f));
	}
}
