// The host's setup of the options menus in the title menu: each arrow row with its label, pair, selector and the
// menu's "Hoverer"; the gamma and volume sliders; the key binding rows.
using System;
using UnityEngine;

public static partial class Setups
{
	/// <summary>
	/// Builds four menus under parent. Rows are placed by y from the top down: graphics rows 0.5
	/// apart from 4 to -3, with gamma below at -5.
	/// </summary>
	static void OptionMenus(Transform parent)
	{
		Transform gameplay = Menu("Gameplay Menu", parent);
		Tabs(gameplay, false);
		Option<optionsmenu_mouseinvert>(gameplay, "Mouse Invert", 3);
		Option<optionsmenu_detail_mousesensitivity>(gameplay, "Mouse Sensitivity", 2);
		Option<optionsmenu_difficulty>(gameplay, "Difficulty", 1);

		Transform graphics = Menu("Graphics Menu", parent);
		Tabs(graphics, false);
		Option<optionsmenu_resolution>(graphics, "Resolution", 4);
		Option<optionsmenu_fullscreen>(graphics, "Fullscreen", 3.5f);
		Option<optionsmenu_detail_textures>(graphics, "Textures", 3);
		Option<optionsmenu_detail_shadows>(graphics, "Shadows", 2.5f);
		Option<optionsmenu_detail_tree>(graphics, "Trees", 2);
		Option<optionsmenu_detail_terrain>(graphics, "Terrain", 1.5f);
		Option<optionsmenu_aniso>(graphics, "Aniso", 1);
		Option<optionsmenu_vsync>(graphics, "VSync", 0.5f);
		Option<optionsmenu_msaa>(graphics, "MSAA", 0);
		Option<optionsmenu_bloom>(graphics, "Bloom", -0.5f);
		Option<optionsmenu_dof>(graphics, "DOF", -1);
		Option<optionsmenu_ssao>(graphics, "SSAO", -1.5f);
		Option<optionsmenu_camblur>(graphics, "CamBlur", -2);
		Option<optionsmenu_reflections>(graphics, "Reflections", -2.5f);
		Option<optionsmenu_shaders>(graphics, "Shaders", -3);
		Slider<slider_gamma>(graphics, "Gamma", -5);

		Transform audio = Menu("Audio Menu", parent);
		Tabs(audio, false);
		Option<audiomenu_speakerconfig>(audio, "Speakers", 3);
		Slider<slider_volume>(audio, "Volume", 2);

		Transform bindings = Menu("KeyBindings Menu", parent);
		Tabs(bindings, false);
		// One label and button row per entry in input_manager.PREFS, each 0.5 lower: entry 2 sits
		// at y 3.
		for (int i = 0; i < input_manager.PREFS.Length; i++)
		{
			// Declared in the body, so each init lambda keeps its own pref and label.
			string pref = input_manager.PREFS[i];
			GameObject label = Text("Binding - " + pref, bindings, "", new Vector3(2, 4 - i * 0.5f, 0));
			Add<setbinding>(Button("Bind - " + pref, bindings, "Textures/Menu/button", new Vector3(0, 4 - i * 0.5f, 0)), b => { b.pref = pref; b.option = label.GetComponent<TextMesh>(); });
		}
	}

	/// <summary>A row of two arrows sharing one label; each arrow is the other's pair and its own selector.</summary>
	static void Option<T>(Transform menu, string name, float y) where T : Component
	{
		// The first Option call in a menu creates its single Hoverer; later rows find it. The key
		// bindings menu has no Option rows, so it gets none.
		if (menu.FindChild("Hoverer") == null) Add<MeshRenderer>(Obj("Hoverer", menu));
		TextMesh label = Text("Option - " + name, menu, "", new Vector3(0, y, 0)).GetComponent<TextMesh>();
		GameObject left = Button("Arrow - " + name + " Left", menu, "Textures/Menu/arrow", new Vector3(-2, y, 0));
		GameObject right = Button("Arrow - " + name + " Right", menu, "Textures/Menu/arrow", new Vector3(2, y, 0));
		// Both arrows get the same type T, so each is a valid pair for the other.
		T l = Add<T>(left), r = Add<T>(right);
		// The left arrow has dir false and the right dir true. Each takes its own renderer as
		// Selector.
		Wire(l, label, false, r);
		Wire(r, label, true, l);
	}

	static void Wire(Component arrow, TextMesh label, bool dir, Component pair)
	{
		// Only these two base types are wired; for any other T the arrows keep their defaults.
		if (arrow is optionsmenu_base o) { o.textmesh = label; o.dir = dir; o.pair = (optionsmenu_base)pair; o.Selector = o.renderer; }
		else if (arrow is audiomenu_base a) { a.textmesh = label; a.dir = dir; a.pair = (audiomenu_base)pair; a.Selector = a.renderer; }
	}

	/// <summary>A slider bar with its knob, seen through the menu's GUI camera.</summary>
	static void Slider<T>(Transform menu, string name, float y) where T : slider_base
	{
		GameObject bar = Button("Slider - " + name, menu, "Textures/Menu/slider", new Vector3(0, y, 0));
		// The bar's collider is widened to 30 × 1 × 0.01.
		bar.GetComponent<BoxCollider>().size = new Vector3(30, 1, 0.01f);
		GameObject knob = Button("Knob", bar.transform, "Textures/Menu/knob");
		// The knob's collider is removed so clicks land on the bar.
		UnityEngine.Object.Destroy(knob.GetComponent<BoxCollider>());
		// Uses the camera of the menu's parent, or "GUICam" when the menu has none.
		Add<T>(bar, s => { s.slider = knob.transform; s.guiCAM = menu.parent != null ? menu.parent.camera : GameObject.Find("GUICam").camera; });
	}
}
