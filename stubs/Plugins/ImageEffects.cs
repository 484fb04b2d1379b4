// Replacements (plain stand-ins: the real effects render; these only hold what the game sets) for the image effects the
// game puts on its cameras, the water's PlanarReflection, the volumetric VLight, the FPS counter, the highlighting
// system and the fire emission tracker.
using System.Collections.Generic;
using UnityEngine;

public class PostEffectsBase : MonoBehaviour { }
public class ImageEffectBase : MonoBehaviour { }

public enum AAMode { FXAA3Console, NFAA, SSAA, DLAA }
public class AntialiasingAsPostEffect : PostEffectsBase
{
	public AAMode mode = AAMode.FXAA3Console;
	public float blurRadius = 18f, offsetScale = 0.2f;
	public Shader ssaaShader, dlaaShader, nfaaShader, shaderFXAAPreset2, shaderFXAAPreset3, shaderFXAAII, shaderFXAAIII;
}
public class CameraMotionBlur : PostEffectsBase { public float velocityScale = 0.375f, maxVelocity = 8f; }
public class DepthOfField34 : PostEffectsBase { }
public class SunShafts : PostEffectsBase { public float sunShaftIntensity = 1.15f; }
public class Vignetting : PostEffectsBase { public float chromaticAberration = 0.2f; }
public class TiltShift : PostEffectsBase { }
public class Fisheye : PostEffectsBase { public float strengthX = 0.05f, strengthY = 0.05f; }
public class NoiseEffect : MonoBehaviour { public float grainIntensityMax = 1f, scratchIntensityMax = 0.25f; }
public class GlowEffect : MonoBehaviour { public float glowIntensity = 1.5f; public Color glowTint = new Color(1f, 1f, 1f, 0f); }
public class SSAOEffect : MonoBehaviour { }
public class Color3Grading : MonoBehaviour { public float BlendAmount; }
public class DesaturateEffect : ImageEffectBase { public float desaturateAmount; }
public class GammaCorrectionEffect : ImageEffectBase { public float gamma = 1f; }
public class PlanarReflection : MonoBehaviour { }
public class VLight : MonoBehaviour { }
public class FramesPerSecond : MonoBehaviour { }

/// <summary>Holds the colour it was last highlighted with and the frame it was asked for.</summary>
public class HighlightableObject : MonoBehaviour
{
	public Color color;
	public int frame = -1;
	public bool highlighted { get { return frame >= Time.frameCount - 1; } }
	public void On(Color c) { color = c; frame = Time.frameCount; }
}

public static class Highlighting
{
	public static bool initialized;
	public static void Init() { initialized = true; }
}

/// <summary>Holds the points (and sizes) where the game asked for fire to be emitted.</summary>
public class EffectTrackerBehaviour : MonoBehaviour
{
	public List<Vector3> points = new List<Vector3>();
	public List<float> sizes = new List<float>();
	public void AddEmissionPoint(Vector3 p) { AddEmissionPoint(p, 1f); }
	public void AddEmissionPoint(Vector3 p, float size) { points.Add(p); sizes.Add(size); }
}
