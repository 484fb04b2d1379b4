/*
 * Keeps a particle system on view's position and sets its dust alpha from view.progress plus
 * view.level, re-evaluated through the callback registered on each progress change.
 */
using UnityEngine;

public class DustScript : BaseScript {

	[System.NonSerialized]
	public ParticleSystem dust;

	void	Start()
	{
		view._onProgressChange 	= OnProgressChange;
		dust 					= GetComponent<ParticleSystem>();
		// Alpha grows 0.045 per point: progress 2 and level 1 give 0.0625 + 3 × 0.045 = 0.1975.
		dust.startColor 		= new Color (0.5f, 0.5f, 0.5f, 0.0625f + ((view.progress + view.level) * 0.045f));

		dust.Play	();
	}

	void	Update()
	{
		transform.position = view.transform.position;
	}

	void	OnProgressChange(int pprogress)
	{
		// From progress 8 on, alpha is fixed at 0.125 whatever the level.
		if(view.progress >= 8)
		{
			dust.startColor 		= new Color (0.5f, 0.5f, 0.5f, 0.125f);
		}
		else
		{
			dust.startColor 		= new Color (0.5f, 0.5f, 0.5f, 0.0625f + ((view.progress + view.level) * 0.045f));
		}
	}
}
