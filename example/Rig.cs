// The host's player rig for the gameplay levels (4 to 8): what Game.Awake and BaseScript.Awake look up by name,
// the HUD, the pause and lose screens, and the ground. Each level's own setup extends it.
using System;
using UnityEngine;

public static partial class Setups
{
	/// <summary>
	/// Names of the nine text objects made under "GUITextCam", one per slot; Text gives each a
	/// TextMesh with empty text.
	/// </summary>
	static readonly string[] slots = { "lower_center", "lower_left", "lower_right", "middle_center", "middle_left", "middle_right", "upper_center", "upper_left", "upper_right" };

	/// <summary>Builds the rig, with the given sound engine on "Intro"; returns "Game Logic".</summary>
	public static GameObject Rig<TAudio>(Vector3 start, Type lose = null) where TAudio : AudioEngine
	{
		// The screen-space rigs each get their own height: 1000 for text, 1100 for the HUD, 1200
		// for the crosshair camera, 1300 for the pause screen and 1400 for the lose screen. This
		// keeps them apart from each other and from the level, which is built near the origin.
		GameObject text = Obj("GUITextCam", null, new Vector3(0, 1000, 0));
		Add<Camera>(text);
		Add<CameraAspect>(text);
		Add<GUIManager>(text);
		foreach (string slot in slots) Text(slot, text.transform);

		GameObject hud = Obj("HUD", null, new Vector3(0, 1100, 0));
		Add<Timer>(hud);
		GameObject gui = Obj("GUICam", hud.transform);
		Add<Camera>(gui);
		Add<CameraAspect>(gui);
		Add<GammaCorrectionEffect>(gui);
		Add<hud_player_batterylife>(gui);
		// The renderer for "GUI_BatLife" sits on a child named "Mesh", not on the object itself.
		Add<MeshRenderer>(Obj("Mesh", Obj("GUI_BatLife", gui.transform).transform));
		Add<MeshRenderer>(Obj("GUI_Rec", gui.transform));
		Add<MeshRenderer>(Obj("GUI_Bat", gui.transform));
		Text("Clock", gui.transform);
		GameObject battery = Obj("BatteryLife", gui.transform);
		Add<MeshRenderer>(battery);
		Add<MeshRenderer>(Obj("BatteryLifeIndicator", battery.transform));

		GameObject cross = Obj("GUICrossCam", null, new Vector3(0, 1200, 0));
		Add<Camera>(cross);
		// Of the effects on this camera, only TiltShift starts disabled.
		Add<TiltShift>(cross).enabled = false;
		Add<NoiseEffect>(cross);
		Add<Fisheye>(cross);
		Add<Color3Grading>(cross);

		GameObject pause = Obj("GUIPauseCam", null, new Vector3(0, 1300, 0));
		// The pause camera starts disabled, and nothing in this method enables it.
		Add<Camera>(pause).enabled = false;
		Transform main = Obj("Main Menu", pause.transform, new Vector3(0, 0, 10)).transform;
		Add<pausemenu_return>(Button("Button - Return", main, "Textures/Menu/pausemenu", new Vector3(0, 2, 0)));
		Add<pausemenu_options>(Button("Button - Options", main, "Textures/Menu/pausemenu", new Vector3(0, 1, 0)));
		Add<pausemenu_scrapbook>(Button("Button - Scrapbook", main, "Textures/Menu/pausemenu", new Vector3(0, 0, 0)));
		Add<pausemenu_mainmenu>(Button("Button - Main Menu", main, "Textures/Menu/pausemenu", new Vector3(0, -1, 0)));
		Add<pausemenu_exit>(Button("Button - Exit", main, "Textures/Menu/pausemenu", new Vector3(0, -2, 0)));
		// Scrapbook is given a non-null parent here, so the pause screen's scrapbook gets no
		// extras tabs. The title menu's scrapbook does get them.
		OptionMenus(pause.transform);
		Scrapbook(pause.transform);

		// The caller's start point places the player. The camera rides 0.8 units above it, so it
		// moves and turns with the player.
		GameObject player = Obj("FPS", null, start);
		Add<CharacterController>(player);
		Add<vp_FPSController>(player);
		Add<vp_FPSPlayer>(player);
		Add<AmbientScript>(Obj("AmbientSounds", player.transform));
		GameObject cam = Obj("Main Camera", player.transform, new Vector3(0, 0.8f, 0));
		// The "MainCamera" tag is what Camera.main looks for.
		cam.tag = "MainCamera";
		Add<Camera>(cam);
		Add<vp_FPSCamera>(cam);
		Add<PlayerScript>(cam);
		// -1 sets every bit of the mask.
		Add<interaction_player_control>(cam).mask = -1;
		Add<GlowEffect>(cam);
		Add<SunShafts>(cam);
		Add<DesaturateEffect>(cam);
		Add<DepthOfField34>(cam);
		Add<SSAOEffect>(cam);
		Add<CameraMotionBlur>(cam);
		GameObject weapon = Obj("WeaponCamera", cam.transform);
		Add<Camera>(weapon);
		Add<AntialiasingAsPostEffect>(weapon);
		Add<Vignetting>(weapon);
		GameObject torch = Obj("Player Flashlight", cam.transform);
		// The flashlight is a spot light with intensity 0, so it lights nothing until something
		// raises the intensity.
		Add<Light>(torch, l => { l.type = LightType.Spot; l.intensity = 0; });
		Add<inventory_player_flashlight>(torch);
		GameObject vlight = Obj("V-Light 0", cam.transform);
		Add<MeshRenderer>(vlight);
		Add<Camera>(vlight).enabled = false;

		// "Game Logic" is made empty and returned, for the level's own setup to add its components
		// to.
		GameObject logic = Obj("Game Logic");

		Type loseScript = lose;
		GameObject loseObject = Obj("YouLose", null, new Vector3(0, 1400, 0));
		Add<Camera>(loseObject);
		// A null lose type falls back to LoseScript. Any other type must be a Component type for
		// AddComponent to accept it.
		loseObject.AddComponent(loseScript ?? typeof(LoseScript));
		Add<Vignetting>(loseObject);
		Add<NoiseEffect>(loseObject);
		Add<Fisheye>(loseObject);
		Add<DesaturateEffect>(loseObject);
		Add<SunShafts>(loseObject);
		Transform retry = Obj("RetryMenu", loseObject.transform).transform;
		Add<retrymenu_retry>(Button("Button - Retry", retry, "Textures/Menu/retrymenu", new Vector3(0, 1, 0)));
		Add<retrymenu_quit>(Button("Button - Quit", retry, "Textures/Menu/retrymenu", new Vector3(0, -1, 0)));
		Add<Light>(Obj("Spotlight", loseObject.transform));

		GameObject intro = Obj("Intro");
		Add<Game>(intro);
		// The caller's sound engine type goes on "Intro" beside Game, whose Awake finds these
		// objects by name.
		Add<TAudio>(intro);
		Add<controls_player_manager>(intro);
		Add<Glitch>(intro);
		Add<DenserFog>(intro);
		Add<menu_manager>(intro);
		Add<DebugScript>(intro);
		Add<IntroScript>(intro);

		Add<Light>(Obj("Sun", Obj("Environment").transform), l => { l.type = LightType.Directional; l.shadows = LightShadows.Soft; });
		// The box is 1 unit tall and centred at y -0.5, so its top face lies at y 0 (-0.5 + 0.5).
		// It spans 2000 by 2000 around the origin.
		GameObject terrain = Ground("Terrain", new Vector3(0, -0.5f, 0), new Vector3(2000, 1, 2000));
		Add<Terrain>(terrain);
		Add<PlanarReflection>(Obj("Water", terrain.transform));
		return logic;
	}

	/// <summary>A floor or wall: a box collider the player stands on or the rays hit.</summary>
	public static GameObject Ground(string name, Vector3 position, Vector3 size, Transform parent = null)
	{
		// The position is local to the parent when one is given. The collider's size is in the
		// object's local units, centred on it.
		GameObject g = Obj(name, parent, position);
		Add<BoxCollider>(g).size = size;
		return g;
	}
}
