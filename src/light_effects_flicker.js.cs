using UnityEngine;

/// <summary>
/// Sets the light to a random intensity at a random interval drawn from the speed range.
/// </summary>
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
		// The start time is never reset, so after the first interval passes this fires on every
		// fixed step.
		if (fStartTime + fFlickerSpeed < Time.time)
		{
			light.intensity = Random.Range(fMinIntensity, fMaxIntensity);
			fFlickerSpeed = GetFlickerSpeed();
		}
	}
	private float GetFlickerSpeed()
	{
		return Random.Range(fMinSpeed, fMaxSpeed);
	}
}
