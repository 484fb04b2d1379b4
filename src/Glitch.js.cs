/*
 * Drives a sanity-linked distortion: each physics step picks an intensity, either a timed override
 * set through GlitchEffect or 100 minus the viewer's Sanity. It then either applies randomised
 * vignette, noise and fisheye settings plus layered audio volumes, or restores the resting values
 * cached in Awake. Apply and Revert are the two outcomes of FixedUpdate, and Revert also silences
 * the layers through Mixer. A separate scared track jumps up to the intensity and otherwise fades
 * step by step.
 */
using UnityEngine;

public class Glitch : ImageEffectsBaseScript
{
	/// <summary>
	/// Intensity is on a 0 to 100 scale in normal play, but a timed call may pass more, such as the
	/// 500 used for a refused pause; Mixer clamps the audio result.
	/// </summary>
	private float glitchIntensity;
	private float glitchDuration;
	private float startTime;
	/// <summary>
	/// These are resting effect values read in Awake: Revert writes them back, and Visuals uses
	/// them as the low end of each random range.
	/// </summary>
	private float noiseCache;
	private float noiseScratchCache;
	private float vignetteCache;
	private float fisheyeCache;
	private float san1;
	private float san2;
	private float san3;
	private float staticglitch;
	public bool sound = true;
	public bool scaredsound = true;
	private void Awake()
	{
		base.Awake();
		if (noise != null)
		{
			noiseCache = noise.grainIntensityMax;
			noiseScratchCache = noise.scratchIntensityMax;
		}
		else
		{
			Debug.LogError("Error: Noise Script is missing on the player");
		}
		if (vignette != null)
		{
			vignetteCache = vignette.chromaticAberration;
		}
		else
		{
			Debug.LogError("Error: Vignette Script is missing on the player");
		}
		if (fisheye != null)
		{
			fisheyeCache = fisheye.strengthX;
		}
		else
		{
			Debug.LogError("Error: Fisheye Script is missing on the player");
		}
	}
	private void Start()
	{
		audioEngine.scared.Play(0f);
		audioEngine.san1.Play(0f);
		audioEngine.san2.Play(0f);
		audioEngine.san3.Play(0f);
		// Sets startTime and leaves the duration at zero, so FixedUpdate begins in sanity-driven
		// mode.
		GlitchEffect(0f, 0f);
	}
	public void GlitchEffect(float duration, float intensity)
	{
		// A duration above zero holds the given intensity until Time.time passes startTime plus
		// duration, while zero means no override.
		startTime = Time.time;
		glitchIntensity = intensity;
		glitchDuration = duration;
	}
	private void FixedUpdate()
	{
		// A finished override clears itself and reverts once, and later steps fall back to the
		// sanity value.
		if (Time.time > startTime + glitchDuration && glitchDuration != 0f)
		{
			glitchDuration = 0f;
			glitchIntensity = 0f;
			Revert();
			return;
		}
		if (glitchDuration == 0f)
		{
			glitchIntensity = 100f - view.Sanity;
		}
		if (scaredsound)
		{
			// Volume rises to the new level at once but falls only 0.01 per step, so going from
			// 0.8 to 0.2 takes 60 steps; after a loss it only decays.
			if (glitchIntensity / 100f > audioEngine.scared.Volume() && !view.lost)
			{
				audioEngine.scared.Volume(glitchIntensity / 100f);
			}
			else
			{
				audioEngine.scared.Volume(audioEngine.scared.Volume() - 0.01f);
			}
		}
		else if (audioEngine.scared.isPlaying())
		{
			audioEngine.scared.Volume(0f);
		}
		// The chance of applying is (intensity + 35)%, so intensity 15 gives 50% per step and 65
		// or more always applies; intensity 0 never applies unless an override is running.
		if (Random.value < (glitchIntensity + 35f) / 100f && glitchIntensity > 0f || glitchDuration > 0f)
		{
			Apply();
		}
		else
		{
			Revert();
		}
	}
	private void Apply()
	{
		Visuals();
		SoundVolume();
	}
	private void Revert()
	{
		if (!view.lost)
		{
			endgame.camera.enabled = false;
		}
		vignette.chromaticAberration = vignetteCache;
		noise.grainIntensityMax = noiseCache;
		noise.scratchIntensityMax = noiseScratchCache;
		fisheye.strengthY = fisheyeCache;
		fisheye.strengthX = fisheyeCache;
		Mixer(0f, 0f, 0f, 0f);
	}
	private void Visuals()
	{
		// With intensity 40, chromatic aberration is drawn from the cached value up to 110, grain
		// up to 0.6 and scratches up to 0.2.
		vignette.chromaticAberration = Random.Range(vignetteCache, 1.5f * glitchIntensity + 50f);
		noise.grainIntensityMax = Random.Range(noiseCache, 0.015f * glitchIntensity);
		noise.scratchIntensityMax = Random.Range(noiseScratchCache, 0.005f * glitchIntensity);
		// Y bends with 15% chance, and failing that a second draw bends X with 25% chance; higher
		// intensity narrows the bend range, which reaches zero at 100.
		if (Random.value > 0.85f && (view.cansee || view.lost))
		{
			fisheye.strengthY = Random.Range(-0.01f * (100f - glitchIntensity), 0.005f * (100f - glitchIntensity));
		}
		else if (Random.value > 0.75f && (view.cansee || view.lost))
		{
			fisheye.strengthX = Random.Range(-0.01f * (100f - glitchIntensity), 0.005f * (100f - glitchIntensity));
		}
		// About one applied step in a thousand shows the end-game camera, and Revert hides it
		// again unless the game is lost.
		if (Random.value > 0.999f && view.progress > 3 && !view.lost && view.cansee)
		{
			endgame.camera.enabled = true;
		}
	}
	private void SoundVolume()
	{
		if (!sound)
		{
			return;
		}
		// Layers build up: san1 always follows intensity, san2 comes in above 30, san3 above 60.
		// At 80, san1 is 0.8, san2 is 0.71 and san3 is 0.5.
		if (glitchIntensity > 60f)
		{
			san2 = (glitchIntensity - 30f) / 70f;
			san3 = (glitchIntensity - 60f) / 40f;
		}
		else if (glitchIntensity > 30f)
		{
			san2 = (glitchIntensity - 30f) / 70f;
			san3 = 0f;
		}
		else
		{
			san2 = 0f;
			san3 = 0f;
		}
		san1 = glitchIntensity / 100f;
		staticglitch = 0.5f;
		Mixer(san1, san2, san3, staticglitch);
		// Starts the static track at half volume only when it is not already playing, so repeated
		// steps do not restart it.
		if (!audioEngine.staticglitch.isPlaying() && glitchIntensity > 0f)
		{
			audioEngine.staticglitch.Play(0.5f);
		}
	}
	/// <summary>
	/// Values are clamped to 0..1, and a static level of zero stops the track instead of muting it,
	/// which is how Revert silences it.
	/// </summary>
	private void Mixer(float san1, float san2, float san3, float staticglitch)
	{
		san1 = Mathf.Clamp01(san1);
		san2 = Mathf.Clamp01(san2);
		san3 = Mathf.Clamp01(san3);
		staticglitch = Mathf.Clamp01(staticglitch);
		audioEngine.san1.Volume(san1);
		audioEngine.san2.Volume(san2);
		audioEngine.san3.Volume(san3);
		if (staticglitch <= 0f)
		{
			audioEngine.staticglitch.Stop();
		}
		else
		{
			audioEngine.staticglitch.Volume(staticglitch);
		}
	}
}
