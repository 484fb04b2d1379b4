/*
 * Loads the flashback scene's voice lines, jarring effects, storm ambience and music into
 * inherited ClipContainer fields. It calls the shared setup first. Window, phone and voice clips
 * go to the Player bus, while piano, crash, chimes and knock go to JarringEffects. Thunder goes to
 * Lights, and rain goes to Ambiance and Openings. The three music containers share the Music bus
 * but take different trailing flags.
 */
using UnityEngine;

public class FlashbackAudio : IntroFlashbackSharedAudio {

	void	Awake()
	{
		// JarringEffects is only created inside the base Awake, so this call must precede the
		// jarring containers below.
		base.Awake();

		flashbackhide 		= new ClipContainer(
			Resources.LoadAll("Sounds/Scenes/FlashbackScene/flashbackhide"), Player,	2, 	new Vector2(0f, 0f));

		flashbackintro 		= new ClipContainer(
			Resources.LoadAll("Sounds/Scenes/FlashbackScene/flashbackintro"), Player,	2, 	new Vector2(0f, 0f));

		flashbackinstruct 	= new ClipContainer(
			Resources.LoadAll("Sounds/Scenes/FlashbackScene/flashbackinstruct"), Player,	2, 	new Vector2(0f, 0f));

		flashbackdontgooutside 	= new ClipContainer(
			Resources.LoadAll("Sounds/Scenes/FlashbackScene/flashbackdontgooutside"), Player,	2, 	new Vector2(0f, 0f));

		windowsmash			= new ClipContainer(
			Resources.LoadAll("Sounds/World/Window"), Player,	2, 	new Vector2(0f, 0f));

		jarringphone 		= new ClipContainer(
			Resources.LoadAll("Sounds/World/Jarring/Phone") , Player,	2, 	new Vector2(0f, 0f));

		// Unlike the other jarring effects, the piano container carries a trailing true flag, as
		// the two rain containers also do.
		jarringpiano 		= new ClipContainer(
			Resources.LoadAll("Sounds/World/Jarring/Piano") , JarringEffects,	2, 	new Vector2(0f, 0f), true);
		
		jarringpianohit 	= new ClipContainer(
			Resources.LoadAll("Sounds/World/Jarring/PianoFinished") , JarringEffects,	2, 	new Vector2(0f, 0f));

		jarringcrashlarge 	= new ClipContainer(
			Resources.LoadAll("Sounds/World/Jarring/Crash") ,JarringEffects,	2, 	new Vector2(-0.1f, 0.1f));

		jarringcrashsmall	= new ClipContainer(
			Resources.LoadAll("Sounds/World/Jarring/Crash") , JarringEffects,	2, 	new Vector2(-0.1f, 0.1f));

		jarringchimes		= new ClipContainer(
			Resources.LoadAll("Sounds/World/Jarring/Chimes"), JarringEffects,	2, 	new Vector2(0f, 0f));

		jarringknock		= new ClipContainer(
			Resources.LoadAll("Sounds/World/Jarring/Knock"), JarringEffects,	2, 	new Vector2(-0.1f, 0.1f));

		thunder				= new ClipContainer(
			Resources.LoadAll("Sounds/Ambiance/Thunderstorm/Thunder/Crash"), Lights,	2, 	new Vector2(-0.1f, 0.1f));

		thunderRolling		= new ClipContainer(
			Resources.LoadAll("Sounds/Ambiance/Thunderstorm/Thunder/Rolling"), Lights,	2, 	new Vector2(-0.1f, 0.1f));

		rainInside			= new ClipContainer(
			Resources.LoadAll("Sounds/Ambiance/Thunderstorm/Inside"), Ambiance,	2, 	new Vector2(0f, 0f), true);

		// Only this container uses the Openings bus, and it has a count of 8 where the others in
		// this method use 1 or 2.
		rainOutside			= new ClipContainer(
			Resources.LoadAll("Sounds/Ambiance/Thunderstorm/Outside"), Openings, 8, 	new Vector2(0f, 0f), true);

		// isolate passes false,true, while both suspended containers pass true,true.
		isolate				= new ClipContainer(
			Resources.LoadAll("Sounds/Music/Game/isolate"), Music, 1, 	new Vector2(0f, 0f),false,true);

		suspended			= new ClipContainer(
			Resources.LoadAll("Sounds/Music/Game/suspended"), Music, 1, 	new Vector2(0f, 0f),true,true);

		suspended2			= new ClipContainer(
			Resources.LoadAll("Sounds/Music/Game/suspended2"), Music, 1, 	new Vector2(0f, 0f),true,true);
	}
}
