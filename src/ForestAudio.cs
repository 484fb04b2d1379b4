/*
 * Runs AudioEngine's setup, then adds lake and fire containers, each with a trailing true flag.
 */
using UnityEngine;

public class ForestAudio : AudioEngine {
	void	Awake()
	{
		base.Awake();

		lake				= new ClipContainer(
			Resources.LoadAll("Sounds/World/Water") , WorldInteractions,	1, 	new Vector2(0f, 0f), true);

		fire				= new ClipContainer(
			Resources.LoadAll("Sounds/World/Fire") , POIs,	1, 	new Vector2(-0.1f, 0.1f), true);
	}
}
