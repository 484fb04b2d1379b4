/*
 * Sets up the facility's sounds on top of the shared intro and flashback setup. Each ClipContainer
 * gets every clip found under a Resources folder, a bus field inherited from the base classes, a
 * count, a Vector2 range and, for some, trailing flags. Single containers are then chained into
 * Sequence objects for the generator and the elevator. The chaser group all goes to the NonPlayer
 * bus, while the wrestle container goes to FoleySystem.
 */
using UnityEngine;

public class FacilityAudio : IntroFlashbackSharedAudio {

	void	Awake()
	{
		// Unity calls only this class's Awake, so the base setup, including the JarringEffects
		// bus, runs only through this call and must come before any container that uses it.
		base.Awake();

		slidingDoor 		= new ClipContainer(
			Resources.LoadAll("Sounds/World/SlidingDoor"), Lights,	5, 	new Vector2(-0.1f, 0.1f));

		lightson			= new ClipContainer(
			Resources.LoadAll("Sounds/World/Lights"), Lights,	10, 	new Vector2(0f, 0f) );

		pickup 				= new ClipContainer(
			Resources.LoadAll("Sounds/Player/Effects/Pickup"), Player,	2, 	new Vector2(-0.1f, 0.1f));

		generatorstart 		= new ClipContainer(
			Resources.LoadAll("Sounds/World/Generator/generator_start"), WorldInteractions,	6, 	new Vector2(0f, 0f));

		generatorloop 		= new ClipContainer(
			Resources.LoadAll("Sounds/World/Generator/generator_loop"), WorldInteractions,	6, 	new Vector2(0f, 0f), true);

		// The Sequence receives the container objects themselves, so both must be built above it;
		// moved earlier, it would get whatever those fields held before.
		generator			= new Sequence(generatorstart, generatorloop);

		elevatording 		=  new ClipContainer(
			Resources.LoadAll("Sounds/World/Elevator/elevatording"), WorldInteractions,	1, 	new Vector2(0f, 0f));

		elevatorstart 		= new ClipContainer(
			Resources.LoadAll("Sounds/World/Elevator/elevator_start"), WorldInteractions,	1, 	new Vector2(0f, 0f));

		elevatorloop 		= new ClipContainer(
			Resources.LoadAll("Sounds/World/Elevator/elevator_loop"), WorldInteractions,	1, 	new Vector2(0f, 0f), true);

		elevatorend 		= new ClipContainer(
			Resources.LoadAll("Sounds/World/Elevator/elevator_end"), WorldInteractions,	1, 	new Vector2(0f, 0f));

		// The elevator chain has three parts, and only the middle one carries a trailing true
		// flag.
		elevator			= new Sequence(elevatorstart, elevatorloop, elevatorend);

		chaserbreath		= new ClipContainer(
			Resources.LoadAll("Sounds/NonPlayer/Chaser/Breathing"), NonPlayer,	1, 	new Vector2(-0.1f, 0.1f));

		chasergrunt			= new ClipContainer(
			Resources.LoadAll("Sounds/NonPlayer/Chaser/Grunting"), NonPlayer,	1, 	new Vector2(-0.1f, 0.1f));

		chaserscream		= new ClipContainer(
			Resources.LoadAll("Sounds/NonPlayer/Chaser/Scream"), NonPlayer,	1, 	new Vector2(-0.1f, 0.1f));

		chaserchase			= new ClipContainer(
			Resources.LoadAll("Sounds/NonPlayer/Chaser/Chasing"), NonPlayer,	1, 	new Vector2(-0.1f, 0.1f));

		chaserpunch			= new ClipContainer(
			Resources.LoadAll("Sounds/NonPlayer/Chaser/Punch"), NonPlayer,	1, 	new Vector2(-0.1f, 0.1f));

		chasercaught 		= new ClipContainer(
			Resources.LoadAll("Sounds/NonPlayer/Chaser/Caught"), NonPlayer,	1, 	new Vector2(-0.1f, 0.1f));

		npfootstepsRunTile 	= new ClipContainer(
			Resources.LoadAll("Sounds/Foley/Footsteps/Tile/Run"), NonPlayer,	3, 	new Vector2(-0.2f, 0.15f));

		npproceduralFoley	= new ClipContainer(
			Resources.LoadAll("Sounds/Foley/Clothing"), NonPlayer,	2, 		new Vector2(-0.1f, 0.1f));

		wrestle				= new ClipContainer(
			Resources.LoadAll("Sounds/Foley/Wrestle"), FoleySystem,	1, 		new Vector2(-0.1f, 0.1f));

		distance			= new ClipContainer(
			Resources.LoadAll("Sounds/Music/Game/distance1"), Stingers,	1, 	new Vector2(0f, 0f));

		// The two chaser music containers differ only in their second and third flags: true,false
		// versus false,true.
		chasermusic1 		= new ClipContainer(
			Resources.LoadAll("Sounds/Music/Game/sm_chaser1"), Music,	1, 	new Vector2(0f, 0f), true,true,false);

		chasermusic2 		= new ClipContainer(
			Resources.LoadAll("Sounds/Music/Game/sm_chaser2"), Music,	1, 	new Vector2(0f, 0f), true,false,true);
	
	}
}
