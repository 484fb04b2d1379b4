/*
 * Adds the intro's car door, scream, music and stinger containers after the shared setup. It
 * chains the two stinger parts into the tainted Sequence.
 */
using UnityEngine;

public class IntroAudio : IntroFlashbackSharedAudio {

	void	Awake()
	{
		base.Awake();

		cardoor 			= new ClipContainer(
			Resources.LoadAll("Sounds/World/Car/Door"), 			Player,			1,
			new Vector2(0f, 	0f));

		girlScream			= new ClipContainer(
			Resources.LoadAll("Sounds/NonPlayer/Girl/scream") ,		Lights,			2,
			new Vector2(-0.1f, 	0.1f));

		nofriendsmusic 		= new ClipContainer(
			Resources.LoadAll("Sounds/Music/Game/NoFriends"), 		Music,		1, 
			new Vector2(0f, 	0f), false,true);

		tainted1			= new ClipContainer(
			Resources.LoadAll("Sounds/Music/Game/tainted1"), 		Stingers,	2, 
			new Vector2(0f, 	0f));

		tainted2			= new ClipContainer(
			Resources.LoadAll("Sounds/Music/Game/tainted2"), 		Stingers,	2, 
			new Vector2(0f, 	0f), true);

		// Built from tainted1 and tainted2 with null as the third part; both parts must already
		// exist here.
		tainted				= new Sequence (tainted1, tainted2, null);
	}
}
