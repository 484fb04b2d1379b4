/*
 * A trigger that switches ambient wind. When the collider named FPS enters, the inside bass plays
 * and the ambient script's outside flag is cleared; on exit, outside wind plays at the ambient
 * volume and the flag is set again.
 */
using UnityEngine;

public class InsideOutside : MonoBehaviour {

	private AmbientScript ambiance;
	ClipContainer outsidewind, insidewind;
	public float faderate = 0.01f;
	
	void OnEnable()	{
		outsidewind = Game.values.audioEngine.outsidewind;
		insidewind = Game.values.audioEngine.factorybass;
		ambiance = GameObject.Find("FPS/AmbientSounds").GetComponent<AmbientScript>();
	}
	
	void OnTriggerEnter(Collider other)	{
		if(other.name=="FPS")	{
			insidewind.Play(1.0f,null,string.Empty,500.0f);
			ambiance.outside=false;
		}
	}
	
	void OnTriggerExit(Collider other)	{
		if(other.name=="FPS")	{
			outsidewind.Play(ambiance.windvolume,null,string.Empty,500.0f);
			ambiance.outside=true;
		}
	}
}
