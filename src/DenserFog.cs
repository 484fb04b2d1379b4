/*
 * Each physics step moves the global fog density toward targetfog, down by 0.001 or up by 0.0002,
 * and snaps to it once within that band.
 */
using UnityEngine;

public class DenserFog : MonoBehaviour {

	public	float targetfog = 0.02f;

	void	FixedUpdate()
	{
		if(targetfog + 0.001 < RenderSettings.fogDensity)
		{
			RenderSettings.fogDensity -= 0.001f;
		}
		else if(targetfog - 0.0002 > RenderSettings.fogDensity)
		{
			RenderSettings.fogDensity += 0.0002f;
		}
		else
		{
			RenderSettings.fogDensity = targetfog;
		}
	}
}
