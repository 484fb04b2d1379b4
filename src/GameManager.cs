/*
 * Persistent settings and per-level timing live here. Defaults are seeded into PlayerPrefs, groups
 * of keys can be reset, and the stored values are pushed into Unity's audio, quality, camera,
 * light and terrain state. Time spent in a level builds up in the seconds array by loaded build
 * index, and UpdateTimes folds it into best-time keys. ApplyGraphicsSettings keeps static state
 * between calls, the materials it swapped and the lights whose shadows it turned off, so a later
 * call can put them back. Outside the main menu and opening scenes, its antialias step expects
 * Game.values and its cameras to exist.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public static class GameManager
{
    /// <summary>
    /// Build indices of scenes, compared with Application.loadedLevel and used as slots in seconds.
    /// </summary>
    public const int lvl_opening = 0;
	public const int lvl_mainMenu = 3;
	public const int lvl_intro = 4;
	public const int lvl_forest = 5;
	public const int lvl_facility = 6;
	public const int lvl_flashback = 7;
	public const int lvl_mountains = 8;
	public const int lvl_credits = 9;
	
	public static int totalseconds = 0;
	/// <summary>
	/// Seconds spent in this run, one slot per build index. AddTime writes to slot
	/// Application.loadedLevel, so build indices must stay below 15. UpdateTimes reads only the
	/// five level slots it names.
	/// </summary>
	public static int[] seconds = new int[15];
	public static bool checkpoint = false;
	public static bool retry = false;
	public static bool loading = false;
	
	public static int lvl_current = 0;
	//levels
	
	public static Light[] gamelights;
	/// <summary>
	/// True while light shadows are as the scene set them. False after the off setting turned them
	/// off and recorded them in gamelights and gamelightshadows, which share indices.
	/// </summary>
	public static bool shadows = true;
	public static LightShadows[] gamelightshadows;
	/// <summary>
	/// Parallel to shaders: entry i holds a material whose bumped shader was swapped to Diffuse,
	/// and shaders[i] holds its original shader. Slots that were not swapped stay null.
	/// </summary>
	public static Material[] materials;
	public static Shader[] shaders;
	
	//initialize player prefs
	public static void InitializePlayerPrefs(bool reset = false)	{
		//graphical settings
		if (!PlayerPrefs.HasKey("TextureQuality") || reset)
			PlayerPrefs.SetInt("TextureQuality", 0);
			
		// Every key follows one pattern: it is written only when absent, or always when reset is
		// true, so a first launch gets defaults and later launches keep the user's choices.
		// ShadowQuality 3 is the off setting in ApplyGraphicsSettings, so shadows start disabled.
		if (!PlayerPrefs.HasKey("ShadowQuality") || reset)
			PlayerPrefs.SetInt("ShadowQuality", 3);
			
		if (!PlayerPrefs.HasKey("TreeDetail") || reset)
			PlayerPrefs.SetInt("TreeDetail", 0);
			
		if (!PlayerPrefs.HasKey("TerrainDetail") || reset)
			PlayerPrefs.SetInt("TerrainDetail", 0);
			
		// Screen size defaults to the desktop resolution at the time of the call.
		if (!PlayerPrefs.HasKey("ScreenWidth") || reset)
			PlayerPrefs.SetInt("ScreenWidth", Screen.currentResolution.width);
			
		if (!PlayerPrefs.HasKey("ScreenHeight") || reset)
			PlayerPrefs.SetInt("ScreenHeight", Screen.currentResolution.height);
			
		if (!PlayerPrefs.HasKey("Aniso") || reset)
			PlayerPrefs.SetInt("Aniso", 0);
			
		if (!PlayerPrefs.HasKey("VSync") || reset)
			PlayerPrefs.SetInt("VSync", 0);
			
		if (!PlayerPrefs.HasKey("Bloom") || reset)
			PlayerPrefs.SetInt("Bloom", 1);
			
		if (!PlayerPrefs.HasKey("SSAO") || reset)
			PlayerPrefs.SetInt("SSAO", 1);
			
		if (!PlayerPrefs.HasKey("DOF") || reset)
			PlayerPrefs.SetInt("DOF", 1);
				
		if (!PlayerPrefs.HasKey("Reflections") || reset)
			PlayerPrefs.SetInt("Reflections", 0);
			
		if (!PlayerPrefs.HasKey("CamBlur") || reset)
			PlayerPrefs.SetInt("CamBlur", 1);			
		
		//shaders	
		if(!PlayerPrefs.HasKey("ShaderQuality") || reset)
			PlayerPrefs.SetInt("ShaderQuality",1);
				
		if(!PlayerPrefs.HasKey("Gamma") || reset)
			PlayerPrefs.SetFloat("Gamma", 1.0f);
		
		//gameplay settings
		if (!PlayerPrefs.HasKey("MouseInvert") || reset)
			PlayerPrefs.SetInt("MouseInvert", 0);
			
		if (!PlayerPrefs.HasKey("MouseSensitivity") || reset)
			PlayerPrefs.SetFloat("MouseSensitivity", 5.0f);
			
		if (!PlayerPrefs.HasKey("Hardcore") || reset)
			PlayerPrefs.SetInt("Hardcore", 0);
			
		if (!PlayerPrefs.HasKey("CompletedGame") || reset)
			PlayerPrefs.SetInt("CompletedGame", 0);
		
		// Best times in seconds; 0 means none recorded, which UpdateTimes always replaces.
		if (!PlayerPrefs.HasKey("IntroTime") || reset)
			PlayerPrefs.SetInt("IntroTime", 0);
			
		if (!PlayerPrefs.HasKey("ForestTime") || reset)
			PlayerPrefs.SetInt("ForestTime", 0);
			
		if (!PlayerPrefs.HasKey("FactoryTime") || reset)
			PlayerPrefs.SetInt("FactoryTime", 0);
			
		if (!PlayerPrefs.HasKey("FlashbackTime") || reset)
			PlayerPrefs.SetInt("FlashbackTime", 0);
			
		if (!PlayerPrefs.HasKey("MountainsTime") || reset)
			PlayerPrefs.SetInt("MountainsTime", 0);
			
		if (!PlayerPrefs.HasKey("TotalTime") || reset)
			PlayerPrefs.SetInt("TotalTime", 0);
			
		//keyboard settings
		if (!PlayerPrefs.HasKey(input_manager.forward) || reset)
			PlayerPrefs.SetString(input_manager.forward, "w");
			
		// Key bindings are stored under names taken from input_manager, with Unity key name
		// strings as values.
		if (!PlayerPrefs.HasKey(input_manager.backward) || reset)
			PlayerPrefs.SetString(input_manager.backward, "s");
			
		if (!PlayerPrefs.HasKey(input_manager.left) || reset)
			PlayerPrefs.SetString(input_manager.left, "a");
			
		if (!PlayerPrefs.HasKey(input_manager.right) || reset)
			PlayerPrefs.SetString(input_manager.right, "d");
			
		if (!PlayerPrefs.HasKey(input_manager.sprint) || reset)
			PlayerPrefs.SetString(input_manager.sprint, "left shift");
			
		if (!PlayerPrefs.HasKey(input_manager.crouch) || reset)
			PlayerPrefs.SetString(input_manager.crouch, "left ctrl");
			
		if (!PlayerPrefs.HasKey(input_manager.flashlight) || reset)
			PlayerPrefs.SetString(input_manager.flashlight, "f");
			
		if (!PlayerPrefs.HasKey(input_manager.zoomin) || reset)
			PlayerPrefs.SetString(input_manager.zoomin, "e");

		if (!PlayerPrefs.HasKey(input_manager.zoomout) || reset)
			PlayerPrefs.SetString(input_manager.zoomout, "q");
			
		if (!PlayerPrefs.HasKey(input_manager.cameraoverlay) || reset)
			PlayerPrefs.SetString(input_manager.cameraoverlay, "tab");
			
		if (!PlayerPrefs.HasKey(input_manager.menu) || reset)
			PlayerPrefs.SetString(input_manager.menu, "escape");
			
		if (!PlayerPrefs.HasKey("SpeakerConfig") || reset)
			PlayerPrefs.SetInt("SpeakerConfig", 0);
			
		if (!PlayerPrefs.HasKey("Volume") || reset)
			PlayerPrefs.SetFloat("Volume", 1.0f);
		
		if (!PlayerPrefs.HasKey("Quality") || reset)
			PlayerPrefs.SetInt("Quality", 0);
	}
	
	//reset gameplay to default
	public static void ResetGameplaySettings()	{
		
	}
	
	public static void ResetGraphicSettings()	{
		// Writes fixed values without checking for existing keys. Texture, tree and terrain detail
		// get 2 here rather than the first-launch 0, and shadows get 2 rather than 3. CamBlur,
		// ShaderQuality and Gamma are left as they are.
		PlayerPrefs.SetInt("TextureQuality", 2);
			
		PlayerPrefs.SetInt("ShadowQuality", 2);
			
		PlayerPrefs.SetInt("TreeDetail", 2);
			
		PlayerPrefs.SetInt("TerrainDetail", 2);
			
		PlayerPrefs.SetInt("ScreenWidth", Screen.currentResolution.width);
			
		PlayerPrefs.SetInt("ScreenHeight", Screen.currentResolution.height);
			
		PlayerPrefs.SetInt("Aniso", 0);
			
		PlayerPrefs.SetInt("VSync", 0);
			
		PlayerPrefs.SetInt("Bloom", 1);
			
		PlayerPrefs.SetInt("SSAO", 1);
			
		PlayerPrefs.SetInt("DOF", 1);
				
		PlayerPrefs.SetInt("Reflections", 0);
	}
	
	//reset audio settings to default
	public static void ResetAudioSettings()	{
		// Same values as the first-launch audio defaults; nothing is heard until
		// ApplyAudioSettings runs.
		PlayerPrefs.SetInt("SpeakerConfig", 0);
		PlayerPrefs.SetFloat("Volume", 1.0f);
		PlayerPrefs.SetInt("Quality", 0);
		
	}
	
	//reset stats
	public static void ResetStats()	{
	
	}
	
	//upon game over integrate stats
	public static void AddFailedPause()	{
		// GetInt yields 0 for a missing key, so the first call stores 1.
		PlayerPrefs.SetInt("FailedPause", PlayerPrefs.GetInt("FailedPause") + 1);
	}
	
	public static void AddTime()	{
		// Each call adds one to the run total and one to the slot of the currently loaded build
		// index.
		totalseconds += 1;
		seconds[Application.loadedLevel] += 1; 
	}
	
	public static void UpdateTimes()	{
		//if there are levels not set, then assign them the time that is set and replace it accordingly
		for(int i=0;i<seconds.Length;i++)	{
			// Empty slots are skipped, so a level not played this run cannot overwrite a stored
			// best with 0.
			if(seconds[i]<=0)	{
				continue;	
			}
			
			switch(i)	{
				case lvl_intro:
					// Keeps the lower time: with IntroTime 300 stored, a run of 250 replaces it
					// and 400 leaves it, and a stored 0 is always replaced. The console line
					// prints the run time whether or not it was stored.
					if(seconds[i]<PlayerPrefs.GetInt("IntroTime") || PlayerPrefs.GetInt("IntroTime")==0)	{
						PlayerPrefs.SetInt("IntroTime", seconds[i]);	
					}
					DebugScript.DebugConsole.Print("Set IntroTime to " + seconds[i]);
					break;	
				case lvl_forest:
					if(seconds[i]<PlayerPrefs.GetInt("ForestTime") || PlayerPrefs.GetInt("ForestTime")==0)	{
						PlayerPrefs.SetInt("ForestTime", seconds[i]);	
					}
					DebugScript.DebugConsole.Print("Set ForestTime to " + seconds[i]);
					break;	
				case lvl_facility:
					// The facility level is stored under the FactoryTime key.
					if(seconds[i]<PlayerPrefs.GetInt("FactoryTime") || PlayerPrefs.GetInt("FactoryTime")==0)	{
						PlayerPrefs.SetInt("FactoryTime", seconds[i]);	
					}
					DebugScript.DebugConsole.Print("Set FacilityTime to " + seconds[i]);
					break;	
				case lvl_flashback:
					if(seconds[i]<PlayerPrefs.GetInt("FlashbackTime") || PlayerPrefs.GetInt("FlashbackTime")==0)	{
						PlayerPrefs.SetInt("FlashbackTime", seconds[i]);	
					}
					DebugScript.DebugConsole.Print("Set FlashbackTime to " + seconds[i]);
					break;
				case lvl_mountains:
					if(seconds[i]<PlayerPrefs.GetInt("MountainsTime") || PlayerPrefs.GetInt("MountainsTime")==0)	{
						PlayerPrefs.SetInt("MountainsTime", seconds[i]);	
					}
					DebugScript.DebugConsole.Print("Set MountainsTime to " + seconds[i]);
					break;
			}
		}
	}
	
	public static void ResetTimes(bool full = false)	{
		// Run times are always cleared. With full, the switch on i also zeroes one best-time key
		// for each of i = 0 to 4.
		for(int i=0;i<seconds.Length;i++)	{
			seconds[i] = 0;
			
			if(full)	{
				switch(i)	{
					case 0:
						PlayerPrefs.SetInt("IntroTime", 0);
						break;
					case 1:
						PlayerPrefs.SetInt("ForestTime", 0);
						break;
					case 2:
						PlayerPrefs.SetInt("FactoryTime", 0);
						break;
					case 3:
						PlayerPrefs.SetInt("FlashbackTime", 0);
						break;
					case 4:
						PlayerPrefs.SetInt("MountainsTime", 0);
						break;
				}
			}
		}
	}
	
	//apply audio settings from player prefs
	public static void ApplyAudioSettings()	{
		//apply speaker config
		if(PlayerPrefs.HasKey("SpeakerConfig"))	{
			// 0 selects stereo and 1 surround; any other value leaves the mode as it is. The mode
			// is switched only when it differs, because each switch restarts every playing source.
			if(PlayerPrefs.GetInt("SpeakerConfig")==0)	{
				if(AudioSettings.speakerMode!=AudioSpeakerMode.Stereo)
					SetAudioModeStereo();	
			}	else if(PlayerPrefs.GetInt("SpeakerConfig")==1)	{
				if(AudioSettings.speakerMode!=AudioSpeakerMode.Surround)
					SetAudioModeSurround();	
			}
		}
		
		//apply volume
		if(PlayerPrefs.HasKey("Volume"))	{
			// The stored volume goes straight to AudioListener.volume without a range check.
			SetVolumeLevel(PlayerPrefs.GetFloat("Volume"));
		}
	}
	
	//apply gameplay settings from player prefs
	public static void ApplyGameplaySettings()	{
		if(Game.values!=null)	{
			Game.values.camscript.MouseInverted = BaseScript.IntToBool(PlayerPrefs.GetInt("MouseInvert"));
			// Both axes take the same stored value clamped to 1..5: 7.5 gives (5, 5) and 0.5 gives
			// (1, 1).
			Game.values.camscript.MouseSensitivity = new Vector2(Mathf.Clamp(PlayerPrefs.GetFloat("MouseSensitivity"),1,5),Mathf.Clamp(PlayerPrefs.GetFloat("MouseSensitivity"),1,5));	
		}
	}
	
	//apply graphics settings from player prefs
	public static void ApplyGraphicsSettings()	{
		
		
		//screen resolution
		if(Screen.currentResolution.height!=PlayerPrefs.GetInt("ScreenHeight") || Screen.currentResolution.width!=PlayerPrefs.GetInt("ScreenWidth") || Screen.fullScreen!=BaseScript.IntToBool(PlayerPrefs.GetInt("Fullscreen")))	{
			// The resolution is reapplied only when size or fullscreen state differs from what is
			// stored. A missing Fullscreen key reads as 0.
			Screen.SetResolution(PlayerPrefs.GetInt("ScreenWidth"),PlayerPrefs.GetInt("ScreenHeight"), BaseScript.IntToBool(PlayerPrefs.GetInt("Fullscreen")));
		}
		
		//vsync
		QualitySettings.vSyncCount = PlayerPrefs.GetInt("VSync");
		//apply texture quality
		QualitySettings.masterTextureLimit = PlayerPrefs.GetInt("TextureQuality");
		
		#region SHADER QUALITY (Low|High)
		
		// Shader swapping is skipped entirely when running in the editor.
		if(!Application.isEditor)	{
			//low quality shaders
			if(PlayerPrefs.GetInt("ShaderQuality")==0)	{
				
				// What an earlier pass swapped is put back first, so it is recorded again below.
				if(materials!=null) for(int i=0; i<materials.Length; i++) if(materials[i]!=null) materials[i].shader = shaders[i];
				//search fresh for entire scene
				GameObject[] allObjects = (GameObject[]) UnityEngine.Object.FindObjectsOfTypeIncludingAssets(typeof(GameObject));
				
				// Both arrays are sized to the object count, so index i ties each object to its
				// saved material and shader.
				materials = new Material[allObjects.Length];
				shaders = new Shader[allObjects.Length];
				
				//do not change order of list allObjects
				for(int i=0; i<allObjects.Length; i++)	{
					if(allObjects[i].renderer!=null && allObjects[i].renderer.material!=null)	{
						// Only Bumped Diffuse and Bumped Specular are replaced, both by plain
						// Diffuse; other shaders are untouched.
						if(allObjects[i].renderer.material.shader==Shader.Find("Bumped Diffuse") || allObjects[i].renderer.material.shader==Shader.Find("Bumped Specular"))	{
							materials[i] = allObjects[i].renderer.material;
							shaders[i] = allObjects[i].renderer.material.shader;
							allObjects[i].renderer.material.shader = Shader.Find("Diffuse");
						}
					}
				}
				
			}	else if(materials!=null)	{
				//reverse changes
				for(int i=0; i<materials.Length; i++)	{
					// Restore uses the arrays from the last low-quality pass and does not clear
					// them, so a repeated call reassigns the same shaders.
					if(materials[i]!=null)	{
						materials[i].shader = shaders[i];
					}
				}
			}
		}
		#endregion
		
		#region POST PROCESSING FX (Enabled | Disabled)
		// Effects are set only on the player and gamelogic objects and their children, and only
		// when Game.values exists.
		if(Game.values!=null)	{
			//1) player FX
			GameObject[] gObjects = new GameObject[2] {Game.values.player, Game.values.gamelogic};
			
	
			//for all effects clear them up to fix re-enabling error
			if(SystemInfo.supportsImageEffects && SystemInfo.SupportsRenderTextureFormat(RenderTextureFormat.Depth))	{
				//enable render textures
				
				foreach(GameObject gObj in gObjects)	{
					// This first pass runs only when image effects and depth render textures are
					// supported. It turns each listed effect type on, except TiltShift, which it
					// turns off, so the toggles below start from an enabled state.
					if(gObj!=null)	{
						
						//image post effects
						foreach(ImageEffectBase effect in gObj.GetComponentsInChildren<ImageEffectBase>()) {
								effect.enabled = true;
						}
						
						//general post effects
						foreach(PostEffectsBase effect in gObj.GetComponentsInChildren<PostEffectsBase>())	{
								effect.enabled = true;
								
								//camera motion blur
								if(effect.GetType()==typeof(CameraMotionBlur))	{
									CameraMotionBlur tempBlur = (CameraMotionBlur)effect;
									
									// CamBlur 0 turns the blur back off after the blanket enable,
									// and 1 and 2 set low and high strength. Any other value keeps
									// it on with its current parameters.
									switch(PlayerPrefs.GetInt("CamBlur"))	{
										case 0:
											tempBlur.enabled = false;
											break;
										case 1:
											tempBlur.velocityScale = 0.175f;
											tempBlur.maxVelocity = 4.0f;
											break;
										case 2:
											tempBlur.velocityScale = 0.375f;
											tempBlur.maxVelocity = 8.0f;
											break;
											
									}
								}
						}
						
						//noise & vignetting post effect
						foreach(NoiseEffect effect in gObj.GetComponentsInChildren<NoiseEffect>())	{
								effect.enabled = true;
						}
						//tiltshift [DISABLED]
						foreach(TiltShift effect in gObj.GetComponentsInChildren<TiltShift>())	{
								effect.enabled = false;
						}
						foreach(Color3Grading effect in gObj.GetComponentsInChildren<Color3Grading>())	{
								effect.enabled = true;
						}
					}
				}
			}
			
			// This pass runs whether or not the support check passed, and it comes after the
			// first, so its toggles win for any component both passes touch. Bloom drives glow,
			// sun shafts and the flashlight volume light; DOF drives depth of field and
			// vignetting.
			foreach(GameObject gObj in gObjects)	{
				if(gObj!=null)	{
					//bloom and light rays
					foreach(GlowEffect effect in gObj.GetComponentsInChildren<GlowEffect>()) {
							effect.enabled = BaseScript.IntToBool(PlayerPrefs.GetInt("Bloom"));
					}
					//flashlight volumetric
					if(Game.values.flashlight.rVolumeLight!=null)
						Game.values.flashlight.rVolumeLight.enabled = BaseScript.IntToBool(PlayerPrefs.GetInt("Bloom"));
						
					//sun shafts
					foreach(SunShafts effect in gObj.GetComponentsInChildren<SunShafts>())	{
							effect.enabled = BaseScript.IntToBool(PlayerPrefs.GetInt("Bloom"));
					}
					//depth of field
					foreach(DepthOfField34 effect in gObj.GetComponentsInChildren<DepthOfField34>()) {
							effect.enabled = BaseScript.IntToBool(PlayerPrefs.GetInt("DOF"));
					}	
					//vignetting
					foreach(Vignetting effect in gObj.GetComponentsInChildren<Vignetting>()) {
							effect.enabled = BaseScript.IntToBool(PlayerPrefs.GetInt("DOF"));
					}
					//SSAO
					foreach(SSAOEffect effect in gObj.GetComponentsInChildren<SSAOEffect>()) {
							effect.enabled = BaseScript.IntToBool(PlayerPrefs.GetInt("SSAO"));
					}
				}
			}
		}
		
			#region ANTIALIAS FX (Off, SSAA[low], DLAA[med], NFAA[high])
			// Skipped in the main menu and opening scenes. Elsewhere, guicam, textcam and wepcam
			// are refreshed and configured.
			if(Application.loadedLevel!=lvl_mainMenu && Application.loadedLevel!=lvl_opening)	{
				Game.values.guicam.GetComponent<CameraAspect>().RefreshCameraAspect();
				Game.values.textcam.GetComponent<CameraAspect>().RefreshCameraAspect();
		
				//2) add antialias to wepcam
				AntialiasingAsPostEffect wepAA = Game.values.wepcam.GetComponent<AntialiasingAsPostEffect>();
				
				// Shaders are looked up by name on each call and assigned before a mode is chosen.
				wepAA.ssaaShader = Shader.Find("Hidden/SSAA");
				wepAA.dlaaShader = Shader.Find("Hidden/DLAA");
				wepAA.nfaaShader = Shader.Find("Hidden/NFAA");
				wepAA.shaderFXAAPreset2 = Shader.Find("Hidden/FXAA Preset 2");
				wepAA.shaderFXAAPreset3 = Shader.Find("Hidden/FXAA Preset 3");
				wepAA.shaderFXAAII = Shader.Find("Hidden/FXAA II");
				wepAA.shaderFXAAIII = Shader.Find("Hidden/FXAA III (Console)");
				
				// InitializePlayerPrefs does not seed MSAA, so a missing key reads 0 and disables
				// the effect. Values 1 to 3 pick SSAA, DLAA and NFAA, the last with its own blur
				// settings.
				switch(PlayerPrefs.GetInt("MSAA"))	{
					case 0:
						wepAA.enabled = false;
						break;
					case 1:
						wepAA.mode = AAMode.SSAA;
						break;
					case 2:
						wepAA.mode = AAMode.DLAA;
						break;
					case 3:
						wepAA.mode = AAMode.NFAA;
						wepAA.blurRadius = 10.0f;
						wepAA.offsetScale = 0.1f;
						break;
				}
				
			}
			#endregion
		#endregion
		
		#region TEXTURE FILTERING (Bilinear/Anisotropic 2x/Anisotropic 16x)
		// 0 disables anisotropic filtering, 1 enables it for textures set to use it, and 2 forces
		// it on all textures. Other values leave the current setting.
		switch(PlayerPrefs.GetInt("Aniso"))	{
			case 0:
				QualitySettings.anisotropicFiltering = AnisotropicFiltering.Disable;
				break;
			case 1:
				QualitySettings.anisotropicFiltering = AnisotropicFiltering.Enable;
				break;
			case 2:
				QualitySettings.anisotropicFiltering = AnisotropicFiltering.ForceEnable;
				break;
		}
		#endregion
		
		#region SHADOWS (Off|Near|Medium|High)
	
		//shadow quality
		if(PlayerPrefs.GetInt("ShadowQuality")==3)	{
			// This flag records that shadows are off, so the restore branch runs only once and
			// after a save. Lights that an earlier pass turned off get their shadows back first, so
			// they are recorded as they were.
			if(!shadows) for(int i=0;i<gamelights.Length;i++) if(gamelights[i]!=null) gamelights[i].shadows = gamelightshadows[i];
			shadows = false;
			// Only lights active at this moment are recorded. The restore branch puts their shadow
			// types back by index.
			Light[] lights = (Light[]) UnityEngine.Object.FindObjectsOfType(typeof(Light));	
			
			gamelights = new Light[lights.Length];
			gamelightshadows = new LightShadows[lights.Length];
			
			for(int i=0;i<lights.Length;i++)	{
				//save shadows in array, so it can be turned on later
				gamelights[i] = lights[i];
				gamelightshadows[i] = lights[i].shadows;
				lights[i].shadows = LightShadows.None;
			}
			
			// In the forest the sun is disabled and a dim blue ambient light is set while shadows
			// are off; the restore branch reverses both.
			switch(Application.loadedLevel)	{
				case lvl_forest:
					Game.values.sun.enabled=false;
					RenderSettings.ambientLight = new Color(0.035f,0.035f,0.090f,1);
					break;	
			}
			
		}	else if(!shadows)	{	//shadows equal to off and they are toggled to on again
			shadows = true;
			
			for(int i=0;i<gamelights.Length;i++)	{
				// A light of an earlier scene is gone.
				if(gamelights[i]!=null) gamelights[i].shadows = gamelightshadows[i];	
			}
			
			switch(Application.loadedLevel)	{
				case lvl_forest:
					Game.values.sun.enabled=true;
					RenderSettings.ambientLight = Color.black;
					break;	
			}
			
		}	else	{ //shadows equal to off and all quality settings equal 
			
		}
		
		// Distance and cascade count per quality. 3 nearly removes shadows (distance 1, no
		// cascades), and 2, 1 and 0 widen them, with shorter distances in the forest. For example,
		// quality 1 gives 40 units and 1 cascade there, and 150 units and 2 cascades elsewhere.
		switch(PlayerPrefs.GetInt("ShadowQuality"))	{
			case 3:
				QualitySettings.shadowDistance = 1.0f;
				QualitySettings.shadowCascades = 0;
				break;
			case 2:
				switch(Application.loadedLevel)	{
					case lvl_forest:
						QualitySettings.shadowDistance = 25.0f;
						QualitySettings.shadowCascades = 0;
						break;
					default:
						QualitySettings.shadowDistance = 50.0f;
						QualitySettings.shadowCascades = 0;
						break;	
				}
				break;
			case 1:
				switch(Application.loadedLevel)	{
					case lvl_forest:
						QualitySettings.shadowDistance = 40.0f;
						QualitySettings.shadowCascades = 1;
						break;
					default:
						QualitySettings.shadowDistance = 150.0f;
						QualitySettings.shadowCascades = 2;
						break;	
				}
				break;
			case 0:
				switch(Application.loadedLevel)	{
					case lvl_forest:
						QualitySettings.shadowDistance = 50.0f;
						QualitySettings.shadowCascades = 2;
						break;
					default:
						QualitySettings.shadowDistance = 250.0f;
						QualitySettings.shadowCascades = 4;
						break;	
				}
				break;
		}
		#endregion
		
		#region PLANAR REFLECTIONS (Off|On)
		
		Terrain[] terrains = (Terrain[]) UnityEngine.Object.FindObjectsOfType(typeof(Terrain));
		//terrain detail & tree detail settings
		foreach(Terrain t in terrains)	{
			//skip background
			if(t.name.IndexOf("Background")!=-1)	{
				// Terrains whose name contains Background keep their authored settings.
				continue;
			}
			//tree detail
			switch(PlayerPrefs.GetInt("TreeDetail"))	{
				// Tree detail runs from 0, the most (200 full-LOD trees, tree distance 2000), to
				// 3, the least (50 and 500). Terrains in the forest level are left as authored at
				// every setting.
				case 3:
					switch(Application.loadedLevel)	{
						case lvl_forest:
							break;
						default:
							t.treeMaximumFullLODCount = 50;
							t.treeBillboardDistance = 300;
							t.treeDistance = 500;
							break;	
					}
					break;
				case 2:
					switch(Application.loadedLevel)	{
						case lvl_forest:
							break;
						default:
							t.treeMaximumFullLODCount = 100;
							t.treeBillboardDistance = 300;
							t.treeDistance = 1000;
							break;	
					}
					break;
				case 1:
					switch(Application.loadedLevel)	{
						case lvl_forest:
							break;
						default:
							t.treeMaximumFullLODCount = 150;
							t.treeBillboardDistance = 300;
							t.treeDistance = 1500;
							break;	
					}
					break;
				case 0:
					switch(Application.loadedLevel)	{
						case lvl_forest:
							break;
						default:
							t.treeMaximumFullLODCount = 200;
							t.treeBillboardDistance = 300;
							t.treeDistance = 2000;
							break;	
					}
					break;	
			}
			//terrain detail
			switch(PlayerPrefs.GetInt("TerrainDetail"))	{
				// Terrain detail 0 to 3 lowers density from 1.0 to 0.1 and raises heightmap pixel
				// error from 10 to 40, and 2 and 3 also stop terrain shadows. Detail distance is
				// 150 outside the forest and 50, 40, 25 or 5 inside it.
				case 3:
					t.detailObjectDensity = 0.1f;
					t.detailObjectDistance = 150;
					t.heightmapPixelError = 40;
					t.castShadows = false;
					switch(Application.loadedLevel)	{
						case lvl_forest:
							t.detailObjectDistance = 5;
							break;
						default:
							t.detailObjectDistance = 150;
							break;	
					}
					break;
				case 2:
					t.detailObjectDensity = 0.25f;
					t.detailObjectDistance = 150;
					t.heightmapPixelError = 30;
					t.castShadows = false;
					switch(Application.loadedLevel)	{
						case lvl_forest:
							t.detailObjectDistance = 25;
							break;
						default:
							t.detailObjectDistance = 150;
							break;	
					}
					break;
				case 1:
					t.detailObjectDensity = 0.5f;
					t.heightmapPixelError = 20;
					t.castShadows = true;
					switch(Application.loadedLevel)	{
						case lvl_forest:
							t.detailObjectDistance = 40;
							break;
						default:
							t.detailObjectDistance = 150;
							break;	
					}
					break;
				case 0:
					t.detailObjectDensity = 1.0f;
					t.heightmapPixelError = 10;
					t.castShadows = true;
					switch(Application.loadedLevel)	{
						case lvl_forest:
							t.detailObjectDistance = 50;
							break;
						default:
							t.detailObjectDistance = 150;
							break;	
					}
					break;
			}
			
			// Refreshes prototypes and flushes the terrain so the changed values take effect.
			t.terrainData.RefreshPrototypes();
			t.Flush();
			
			//reflections
			foreach (PlanarReflection planarreflection in t.GetComponentsInChildren<PlanarReflection>())	{
				// Planar reflection components under each processed terrain follow the Reflections
				// key.
				DebugScript.DebugConsole.Print("reflections" + BaseScript.IntToBool(PlayerPrefs.GetInt("Reflections")));
				planarreflection.enabled = BaseScript.IntToBool(PlayerPrefs.GetInt("Reflections"));
			}
			
		}
		#endregion
		
		return;
	}
	
	//audio mixer settings
	public static Stack<AudioSource> GetActiveSources()	{
		Stack<AudioSource> audiostack = new Stack<AudioSource>();

		// FindObjectsOfType covers active objects only; the stack keeps those playing at the time
		// of the call.
		AudioSource[] audioSources = UnityEngine.Object.FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
		
		foreach(AudioSource source in audioSources)	{
			if(source.isPlaying)	{
				audiostack.Push(source);	
			}	
		}
		
		return audiostack;
	}

	//re-enable audio sources after audio mode change transition
	public static void EnableSources(Stack<AudioSource> sources)	{
		// Calls Play on each collected source; the stack order has no effect here.
		foreach(AudioSource source in sources)	{
			source.Play();	
		}
	}

	//changes audio mode to stereo
	public static void SetAudioModeStereo()	{
		Debug.Log("Setting Stereo Mode");
		// Playing sources are collected before the mode changes so they can be started again
		// afterwards. Surround follows the same sequence.
		Stack<AudioSource> audioStack = GetActiveSources();
		AudioSettings.speakerMode = AudioSpeakerMode.Stereo;
		EnableSources(audioStack);	
	}
	
	//change audio mode to surround
	public static void SetAudioModeSurround()	{
		Debug.Log("Setting Surround Mode");
		Stack<AudioSource> audioStack = GetActiveSources();
		AudioSettings.speakerMode = AudioSpeakerMode.Surround;
		EnableSources(audioStack);	
	}
	
	//set volume level
	public static void SetVolumeLevel(float level)	{
		AudioListener.volume = level;
	}
	
	//check if hardcore
	public static bool isHardcore()	{
		// Reads the Hardcore key; a missing key reads as 0.
		return BaseScript.IntToBool(PlayerPrefs.GetInt("Hardcore"));
	}
	
}
