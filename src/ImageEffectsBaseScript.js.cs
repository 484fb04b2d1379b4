/*
 * Finds the image effect components on the player's cameras in Awake, checking cameras in a fixed
 * order and keeping the first match; subclasses read and tweak them. Glow, desaturation, sun
 * shafts and vignette are sought on wepcam, then cam. Noise, fisheye and color grading are sought
 * on crosscam, guicam, wepcam, then cam. A field stays null when no camera has the component, so
 * users must check it before use.
 */
using UnityEngine;

public class ImageEffectsBaseScript : BaseScript
{
	protected DesaturateEffect desaturation;
	protected GlowEffect glow;
	protected SunShafts sunshafts;
	protected Vignetting vignette;
	protected NoiseEffect noise;
	protected Fisheye fisheye;
	protected Color3Grading color3;
	protected void Awake()
	{
		base.Awake();
		glow = wepcam.GetComponent<GlowEffect>();
		if (glow == null)
		{
			glow = cam.GetComponent<GlowEffect>();
		}
		desaturation = wepcam.GetComponent<DesaturateEffect>();
		if (desaturation == null)
		{
			desaturation = cam.GetComponent<DesaturateEffect>();
		}
		sunshafts = wepcam.GetComponent<SunShafts>();
		if (sunshafts == null)
		{
			sunshafts = cam.GetComponent<SunShafts>();
		}
		vignette = wepcam.GetComponent<Vignetting>();
		if (vignette == null)
		{
			vignette = cam.GetComponent<Vignetting>();
		}
		noise = crosscam.GetComponent<NoiseEffect>();
		if (noise == null)
		{
			noise = guicam.GetComponent<NoiseEffect>();
		}
		if (noise == null)
		{
			noise = wepcam.GetComponent<NoiseEffect>();
		}
		if (noise == null)
		{
			noise = cam.GetComponent<NoiseEffect>();
		}
		fisheye = crosscam.GetComponent<Fisheye>();
		if (fisheye == null)
		{
			fisheye = guicam.GetComponent<Fisheye>();
		}
		if (fisheye == null)
		{
			fisheye = wepcam.GetComponent<Fisheye>();
		}
		if (fisheye == null)
		{
			fisheye = cam.GetComponent<Fisheye>();
		}
		color3 = crosscam.GetComponent<Color3Grading>();
		if (color3 == null)
		{
			color3 = guicam.GetComponent<Color3Grading>();
		}
		if (color3 == null)
		{
			color3 = wepcam.GetComponent<Color3Grading>();
		}
		if (color3 == null)
		{
			color3 = cam.GetComponent<Color3Grading>();
		}
	}
	/// <summary>
	/// Replaces five effect references with those on the given camera, each becoming null if that
	/// camera lacks the component; glow and color grading keep their earlier targets.
	/// </summary>
	public void SetCamera(GameObject camera)
	{
		desaturation = camera.GetComponent<DesaturateEffect>();
		sunshafts = camera.GetComponent<SunShafts>();
		vignette = camera.GetComponent<Vignetting>();
		noise = camera.GetComponent<NoiseEffect>();
		fisheye = camera.GetComponent<Fisheye>();
	}
}
