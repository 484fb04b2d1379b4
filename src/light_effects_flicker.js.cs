/*
 * Sets the light to a random intensity between fMinIntensity and fMaxIntensity at random intervals
 * of fMinSpeed to fMaxSpeed seconds.
 */
using UnityEngine;

public class light_effects_flicker : MonoBehaviour
{
	public float fMinSpeed;
	public float fMaxSpeed;
	public float fMaxIntensity;
	public float fMinIntensity;
	private float fFlickerSpeed;
	private float fStartTime;
	private void Start()
	{
		fStartTime = Time.time;
		fFlickerSpeed = GetFlickerSpeed();
	}
	private void FixedUpdate()
	{
		// Because the interval is checked against Time.time, each change lands on the first
		// physics step after the interval elapses.
		if (fStartTime + fFlickerSpeed < Time.time)
		{
			fStartTime = Time.time;
			light.intensity = Random.Range(fMinIntensity, fMaxIntensity);
			fFlickerSpeed = GetFlickerSpeed();
		}
	}
	private float GetFlickerSpeed()
	{
		return Random.Range(fMinSpeed, fMaxSpeed);
	}
}
