/*
 * Checks the options menus: arrow rows that step through and wrap their labels, settings that
 * reach the engine when a menu is left, the difficulty lock, the gamma and volume sliders, key
 * rebinding, and default prefs on a first start. Graphics() opens the graphics tab from title
 * level 3, and Label() reads a row's TextMesh text. Clicks write PlayerPrefs at once. Engine
 * values such as the texture limit are read before and after Back or a tab switch to show when
 * they are applied.
 */
using UnityEngine;
using Xunit;

public class SettingsTests
{
	static void Graphics()
	{
		Play.Start(3);
		Play.Do("wait 0.1", "click Main Menu/Button - Options", "click Gameplay Menu/Tab - Graphics");
	}

	static string Label(string row) { return Play.Get<TextMesh>(row).text; }

	[Fact]
	public void ArrowsStepAndWrapTheLabelAndLeavingTheMenuAppliesTheSettings()
	{
		Graphics();
		Assert.Equal("ULTRA", Label("Graphics Menu/Option - Textures"));
		// Left from ULTRA wraps to LOW and stores 3; right from LOW then wraps back to 0.
		Play.Do("click Graphics Menu/Arrow - Textures Left");
		Assert.Equal("LOW", Label("Graphics Menu/Option - Textures"));
		Assert.Equal(3, PlayerPrefs.GetInt("TextureQuality"));
		Play.Do("click Graphics Menu/Arrow - Textures Right");
		Assert.Equal(0, PlayerPrefs.GetInt("TextureQuality"));
		Play.Do("click Graphics Menu/Arrow - Textures Left");
		// Textures goes back to LOW before the other rows change, so Back must apply a texture
		// limit of 3.
		Play.Do("click Graphics Menu/Arrow - Shadows Left", "click Graphics Menu/Arrow - Aniso Right", "click Graphics Menu/Arrow - VSync Right",
			"click Graphics Menu/Arrow - Resolution Right", "click Graphics Menu/Arrow - Fullscreen Right");
		Assert.Equal(0, QualitySettings.masterTextureLimit);
		Play.Do("click Graphics Menu/Button - Back");
		Assert.Equal(3, QualitySettings.masterTextureLimit);
		Assert.Equal(50f, QualitySettings.shadowDistance);
		Assert.Equal(AnisotropicFiltering.Enable, QualitySettings.anisotropicFiltering);
		Assert.Equal(1, QualitySettings.vSyncCount);
		// Resolution one step right is expected to select the first entry of Screen.resolutions.
		Assert.Equal(Screen.resolutions[0].width, Screen.width);
		Assert.True(Screen.fullScreen);
	}

	[Fact]
	public void InGameTheEffectAndControlSettingsAreAppliedOnLeavingTheMenu()
	{
		Play.Behind(5);
		// A rock with a Bumped Diffuse material lets the shader setting be observed.
		Material bumped = new GameObject("Rock").AddComponent<MeshRenderer>().material;
		bumped.shader = Shader.Find("Bumped Diffuse");
		Play.Do("wait 0.5", "key escape", "click GUIPauseCam/Main Menu/Button - Options",
			"click GUIPauseCam/Gameplay Menu/Arrow - Mouse Invert Right", "click GUIPauseCam/Gameplay Menu/Arrow - Mouse Sensitivity Left",
			"click GUIPauseCam/Gameplay Menu/Tab - Graphics");
		vp_FPSCamera look = Play.Get<vp_FPSCamera>("FPS/Main Camera");
		Assert.True(look.MouseInverted);
		// One step left from the default sensitivity of 5 gives 4 on both axes.
		Assert.Equal(new Vector2(4, 4), look.MouseSensitivity);
		foreach (string row in new[] { "Bloom", "DOF", "SSAO" }) Play.Do("click GUIPauseCam/Graphics Menu/Arrow - " + row + " Right");
		Assert.Equal(LightShadows.None, Play.Get<Light>("Sun").shadows);
		// Shadows off and low shaders applied twice on leaving: turning them up later still restores them.
		Play.Do("click GUIPauseCam/Graphics Menu/Arrow - Shaders Left");
		for (int i = 0; i < 2; i++) Play.Do("click GUIPauseCam/Graphics Menu/Tab - Audio", "click GUIPauseCam/Audio Menu/Tab - Graphics");
		Assert.Equal("Diffuse", bumped.shader.name);
		Play.Do("click GUIPauseCam/Graphics Menu/Arrow - Shaders Right", "click GUIPauseCam/Graphics Menu/Arrow - Shadows Right", "click GUIPauseCam/Graphics Menu/Arrow - Trees Left",
			"click GUIPauseCam/Graphics Menu/Arrow - Terrain Right", "click GUIPauseCam/Graphics Menu/Arrow - Reflections Right");
		Play.Do("click GUIPauseCam/Graphics Menu/Arrow - CamBlur Right", "click GUIPauseCam/Graphics Menu/Arrow - MSAA Left",
			"click GUIPauseCam/Graphics Menu/Tab - Audio");
		// Stepping Bloom, DOF and SSAO right must leave these effects off, along with sun shafts
		// and vignetting.
		Assert.False(Play.Get<GlowEffect>("FPS/Main Camera").enabled);
		Assert.False(Play.Get<SunShafts>("FPS/Main Camera").enabled);
		Assert.False(Play.Get<DepthOfField34>("FPS/Main Camera").enabled);
		Assert.False(Play.Get<Vignetting>("FPS/Main Camera/WeaponCamera").enabled);
		Assert.False(Play.Get<SSAOEffect>("FPS/Main Camera").enabled);
		Assert.Equal(8f, Play.Get<CameraMotionBlur>("FPS/Main Camera").maxVelocity);
		Assert.Equal(LightShadows.Soft, Play.Get<Light>("Sun").shadows);
		Assert.Equal("Bumped Diffuse", bumped.shader.name);
		Terrain terrain = Play.Get<Terrain>("Terrain");
		// Trees one step left must give a detail distance of 40 and a density of 0.5.
		Assert.Equal(40f, terrain.detailObjectDistance);
		Assert.Equal(0.5f, terrain.detailObjectDensity);
		Assert.True(Play.Get<PlanarReflection>("Terrain/Water").enabled);
		Assert.Equal(AAMode.NFAA, Play.Get<AntialiasingAsPostEffect>("FPS/Main Camera/WeaponCamera").mode);
		Play.Do("click GUIPauseCam/Audio Menu/Arrow - Speakers Right");
		// Speakers one step right must give Surround, saved as 1.
		Assert.Equal(AudioSpeakerMode.Surround, AudioSettings.speakerMode);
		Assert.Equal(1, PlayerPrefs.GetInt("SpeakerConfig"));
	}

	[Fact]
	public void DifficultyStaysLockedUntilTheGameIsCompleted()
	{
		Play.Start(3);
		Play.Do("wait 0.1", "click Main Menu/Button - Options", "click Gameplay Menu/Arrow - Difficulty Right");
		// Before the game is completed, the difficulty row shows ??? and Hardcore stays 0.
		Assert.Equal("???", Label("Gameplay Menu/Option - Difficulty"));
		Assert.Equal(0, PlayerPrefs.GetInt("Hardcore"));
		PlayerPrefs.SetInt("CompletedGame", 1);
		// Level 3 is reloaded so the menu reads the newly set CompletedGame pref.
		Application.LoadLevel(3);
		Play.Do("wait 0.1", "click Main Menu/Button - Options", "click Gameplay Menu/Arrow - Difficulty Right");
		Assert.Equal("HARDCORE", Label("Gameplay Menu/Option - Difficulty"));
		Assert.True(GameManager.isHardcore());
	}

	[Fact]
	public void TheGammaSliderSetsGammaLiveSavesItOnReleaseAndReopensAtIt()
	{
		Graphics();
		// The 0.6 s wait lets the tab open. A drag to 2.15 must give a live gamma of 1, a drag to
		// -3 saves 12 × 0.146 = 1.752, and the reopened knob sits at x 12.
		Play.Do("wait 0.6", "drag Graphics Menu/Slider - Gamma 2.15");
		Assert.Equal(1f, Play.Get<GammaCorrectionEffect>("GUICam").gamma, 2);
		Play.Do("drag Graphics Menu/Slider - Gamma -3");
		Assert.Equal(12 * 0.146f, PlayerPrefs.GetFloat("Gamma"), 2);
		Play.Do("click Graphics Menu/Button - Back", "click Main Menu/Button - Options", "click Gameplay Menu/Tab - Graphics", "wait 0.6");
		Assert.Equal(12f, Play.Find("Graphics Menu/Slider - Gamma/Knob").transform.localPosition.x, 2);
	}

	[Fact]
	public void TheVolumeSliderSetsTheVolumeAtOnce()
	{
		Play.Start(3);
		Play.Do("wait 0.1", "click Main Menu/Button - Options", "click Gameplay Menu/Tab - Audio", "wait 0.6", "drag Audio Menu/Slider - Volume 5");
		// A drag to 5 saves volume 0, and a drag to 0 saves 0.5, which AudioListener takes at
		// once.
		Assert.Equal(0.0f, PlayerPrefs.GetFloat("Volume"), 2);
		Play.Do("drag Audio Menu/Slider - Volume 0");
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("Volume"), 2);
		Assert.Equal(0.5f, AudioListener.volume, 2);
	}

	[Fact]
	public void AReboundKeyIsSavedRefusedWhenTakenAndDrivesTheActionInALevel()
	{
		Play.Start(3);
		Play.Do("wait 0.1", "click Main Menu/Button - Options", "click Gameplay Menu/Tab - Bindings", "click KeyBindings Menu/Bind - FORWARD");
		Assert.Equal("NEW KEY", Label("KeyBindings Menu/Binding - FORWARD"));
		// s is refused as taken, so FORWARD keeps w; the free key i is then accepted and shown
		// upper-case.
		Play.Do("key s");
		Assert.Equal("w", PlayerPrefs.GetString("FORWARD"));
		Play.Do("key i");
		Assert.Equal("i", PlayerPrefs.GetString("FORWARD"));
		Assert.Equal("I", Label("KeyBindings Menu/Binding - FORWARD"));
		Play.Do("click KeyBindings Menu/Button - Back");
		Application.LoadLevel(5);
		Engine.Step();
		Play.Get<GUIManager>("GUITextCam").CancelInvoke("KillPlayer");
		Play.Do("wait 0.5");
		float z = Play.Find("FPS").transform.position.z;
		// Holding the rebound i for 1 s must move the player 3 to 5 units along z.
		Play.Do("hold i 1");
		Assert.InRange(Play.Find("FPS").transform.position.z - z, 3f, 5f);
	}

	[Fact]
	public void AFirstStartSeedsTheDefaultsAndALaterStartKeepsWhatWasSaved()
	{
		// A fresh start seeds ShadowQuality 3, sensitivity 5, sprint on left shift and volume 1.
		Play.Start(0);
		Play.Do("wait 0.1");
		Assert.Equal(3, PlayerPrefs.GetInt("ShadowQuality"));
		Assert.Equal(5f, PlayerPrefs.GetFloat("MouseSensitivity"));
		Assert.Equal("left shift", PlayerPrefs.GetString("SPRINT"));
		Assert.Equal(1f, PlayerPrefs.GetFloat("Volume"));
		PlayerPrefs.SetInt("ShadowQuality", 1);
		// A start with the saved prefs must keep the changed ShadowQuality of 1 and reach level 3
		// within 0.1 s, while the first start stayed on level 0.
		Play.Start(0, Play.prefs);
		Play.Do("wait 0.1");
		Assert.Equal(3, Application.loadedLevel);
		Assert.Equal(1, PlayerPrefs.GetInt("ShadowQuality"));
	}
}
