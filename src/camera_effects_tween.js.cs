/*
 * Blends fog, skybox, lighting, glow, desaturation, color grading and shadow distance from their
 * scene values toward set end values as the viewer approaches this object. Nothing happens until
 * the viewer is closer than activationDistance. At that moment the starting values are read again
 * and the current distance becomes the full range. Each frame the distance over that range gives a
 * ratio, which GetTweenVal turns into a blend amount. One-way tweens never move back and switch
 * themselves off near the target, while two-way ones follow the viewer both ways.
 */
using UnityEngine;

public class camera_effects_tween : ImageEffectsBaseScript
{
	public float activationDistance;
	public float currentDistance;
	public bool twoWay;
	public bool blendedColor3;
	public float blendedColor3Amount = 1f;
	public bool blendedFog;
	public Color endingColor;
	public float endingDensity;
	public float endingDistanceNear;
	public float endingDistanceFar;
	public bool blendedDesaturate;
	public float endingDesaturation;
	public bool blendedSkybox;
	public Color startingSkyboxColor;
	public Color endingSkyboxColor;
	public bool blendedLight;
	public float endingLight;
	public bool blendedShafts;
	public float endingshaftIntensity;
	public bool blendedGlow;
	public Color endingGlowColor;
	public float endingGlowIntensity;
	public bool blendedAmbientLight;
	public Color endingAmbientLightColor;
	public bool changeShadowDistance;
	public float endingShadowRatio;
	private Color startingColor;
	private float startingDensity;
	private float startingDistanceNear;
	private float startingDistanceFar;
	private float startingDesaturation;
	private float startingLight;
	private float startingshaftIntensity;
	private float startingGlowIntensity;
	private Color startingGlowColor;
	private Color startingAmbientLightColor;
	private float startingShadowDistance;
	private float maxDistance;
	private float distRatio = 1f;
	private float startingBlend;
	private float endingBlend = 1f;
	private bool activated;
	/// <summary>
	/// Runs at scene start and again from Update on activation, storing only the values whose blend
	/// flag is set and whose target exists.
	/// </summary>
	private void Start()
	{
		if (changeShadowDistance)
		{
			startingShadowDistance = QualitySettings.shadowDistance;
		}
		if (blendedShafts && sunshafts != null)
		{
			startingshaftIntensity = sunshafts.sunShaftIntensity;
		}
		if (blendedGlow && glow != null)
		{
			startingGlowColor = glow.glowTint;
			startingGlowIntensity = glow.glowIntensity;
		}
		if (blendedSkybox)
		{
			RenderSettings.skybox.SetFloat("_Blend", 0f);
			RenderSettings.skybox.SetColor("_Tint", startingSkyboxColor);
		}
		if (blendedLight && sun != null)
		{
			startingLight = sun.intensity;
		}
		if (blendedDesaturate && desaturation != null)
		{
			startingDesaturation = desaturation.desaturateAmount;
		}
		if (blendedFog)
		{
			startingColor = RenderSettings.fogColor;
			startingDensity = RenderSettings.fogDensity;
			startingDistanceNear = RenderSettings.fogStartDistance;
			startingDistanceFar = RenderSettings.fogEndDistance;
		}
		if (blendedAmbientLight)
		{
			startingAmbientLightColor = RenderSettings.ambientLight;
		}
	}
	private void Update()
	{
		// A value of -1 set from outside counts as zero distance for one frame, and the next frame
		// measures again.
		if (currentDistance == -1f)
		{
			currentDistance = 0f;
		}
		else
		{
			currentDistance = Vector3.Distance(view.transform.position, transform.position);
		}
		if (!(currentDistance < activationDistance))
		{
			return;
		}
		if (!activated)
		{
			// Re-reads the starting values at activation, so changes made since scene start become
			// the new starting point; this also resets the skybox blend and tint.
			Start();
			// The distance at activation is the 100% mark, and closer positions give smaller
			// ratios.
			maxDistance = Vector3.Distance(view.transform.position, transform.position);
			activated = true;
		}
		float ratio = currentDistance / maxDistance;
		// One-way mode only lets the ratio shrink, so backing away keeps the strongest blend
		// reached.
		if (ratio < distRatio || twoWay)
		{
			distRatio = ratio;
		}
		if (blendedColor3 && color3 != null)
		{
			color3.BlendAmount = GetTweenVal(0f, blendedColor3Amount);
		}
		if (blendedFog)
		{
			RenderSettings.fogColor = new Color(GetTweenVal(startingColor.r, endingColor.r), GetTweenVal(startingColor.g, endingColor.g), GetTweenVal(startingColor.b, endingColor.b), GetTweenVal(startingColor.a, endingColor.a));
			RenderSettings.fogDensity = GetTweenVal(startingDensity, endingDensity);
			RenderSettings.fogStartDistance = GetTweenVal(startingDistanceNear, endingDistanceNear);
			RenderSettings.fogEndDistance = GetTweenVal(startingDistanceFar, endingDistanceFar);
		}
		if (blendedDesaturate && desaturation != null)
		{
			desaturation.desaturateAmount = GetTweenVal(startingDesaturation, endingDesaturation);
		}
		if (blendedSkybox)
		{
			RenderSettings.skybox.SetFloat("_Blend", GetTweenVal(startingBlend, endingBlend));
			RenderSettings.skybox.SetColor("_Tint", new Color(GetTweenVal(startingSkyboxColor.r, endingSkyboxColor.r), GetTweenVal(startingSkyboxColor.g, endingSkyboxColor.g), GetTweenVal(startingSkyboxColor.b, endingSkyboxColor.b), GetTweenVal(startingSkyboxColor.a, endingSkyboxColor.a)));
		}
		if (blendedGlow && glow != null)
		{
			glow.glowIntensity = GetTweenVal(startingGlowIntensity, endingGlowIntensity);
			glow.glowTint = new Color(GetTweenVal(startingGlowColor.r, endingGlowColor.r), GetTweenVal(startingGlowColor.g, endingGlowColor.g), GetTweenVal(startingGlowColor.b, endingGlowColor.b), GetTweenVal(startingGlowColor.a, endingGlowColor.a));
		}
		if (blendedLight && sun != null)
		{
			sun.intensity = GetTweenVal(startingLight, endingLight);
		}
		if (blendedShafts && sunshafts != null)
		{
			sunshafts.sunShaftIntensity = GetTweenVal(startingshaftIntensity, endingshaftIntensity);
		}
		if (blendedAmbientLight)
		{
			RenderSettings.ambientLight = new Color(GetTweenVal(startingAmbientLightColor.r, endingAmbientLightColor.r), GetTweenVal(startingAmbientLightColor.g, endingAmbientLightColor.g), GetTweenVal(startingAmbientLightColor.b, endingAmbientLightColor.b), GetTweenVal(startingAmbientLightColor.a, endingAmbientLightColor.a));
		}
		if (changeShadowDistance)
		{
			// The end value is a fraction of the start, so a shadow distance of 60 with
			// endingShadowRatio 0.5 ends at 30.
			QualitySettings.shadowDistance = GetTweenVal(startingShadowDistance, startingShadowDistance * endingShadowRatio);
		}
		// Below 5% the blend is already full, so a one-way tween stops and leaves the end values
		// in place.
		if (ratio < 0.05f && !twoWay)
		{
			enabled = false;
		}
	}
	private float GetTweenVal(float StartVal, float EndVal)
	{
		// The blend factor is 1.05 minus the ratio, clamped to 0.001..1: at activation (ratio 1)
		// it is 0.05, and at ratio 0.05 or less it is 1. Going from 10 toward 0 at ratio 0.5, the
		// factor is 0.55 and the result is 4.5.
		return StartVal - (StartVal - EndVal) * Mathf.Clamp(1f - (distRatio - 0.05f), 0.001f, 1f);
	}
}
