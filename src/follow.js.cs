/*
 * Eases this object toward the player's position and can copy the player's rotation.
 */
using UnityEngine;

public class follow : MonoBehaviour
{
	public bool position = true;
	public bool rotation;
	private Transform player;
	private void Start()
	{
		player = Game.values.player.transform;
	}
	private void Update()
	{
		if (position)
		{
			// Each frame covers deltaTime of the remaining gap, about 1/60 at 60 fps, so the
			// object trails behind and slows as it closes in.
			transform.position = Vector3.Lerp(transform.position, player.position, 1f * Time.deltaTime);
		}
		if (rotation)
		{
			transform.rotation = player.rotation;
		}
	}
}
