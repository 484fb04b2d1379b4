// The host's setup of the title menu (level 3): "Intro" with the menu scripts, every menu with its buttons,
// option rows, stats rows and the scrapbook, and the decorative tentacles and twirls.
using System;
using UnityEngine;

public static partial class Setups
{
	static void TitleMenu()
	{
		// Level 3, as mapped in Register: a tagged main camera plus a separate GUI camera with
		// gamma correction.
		Add<Camera>(Obj("Main Camera")).tag = "MainCamera";
		GameObject guicam = Obj("GUICam");
		Add<Camera>(guicam);
		Add<GammaCorrectionEffect>(guicam);
		GameObject intro = Obj("Intro");
		Add<IntroScript>(intro);
		AudioSource click = Add<AudioSource>(intro, a => { a.playOnAwake = false; a.clip = Clip("Sounds/Player/Effects/flashlightclick/flashlightclick1"); });
		// The click sound's AudioSource is handed to menu_manager through its flashlight field.
		Add<menu_manager>(intro).flashlight = click;
		Add<TentacleSpinGUI>(intro);
		Add<DebugScript>(intro);
		// This makes Tentacle1, Twirl1, Tentacle2, Twirl2, Tentacle3 and Twirl3 as empty root
		// objects with no components.
		for (int i = 1; i <= 3; i++) { Obj("Tentacle" + i); Obj("Twirl" + i); }

		// The main menu sits at z 10, the same depth Menu gives every other menu. Its buttons step
		// down one unit at a time, from y 3 to -2.
		Transform main = Obj("Main Menu", null, new Vector3(0, 0, 10)).transform;
		Add<menu_start>(Button("Button - Start", main, "Textures/Menu/titlemenu", new Vector3(0, 3, 0)));
		Add<menu_stage>(Button("Button - Stage", main, "Textures/Menu/titlemenu", new Vector3(0, 2, 0)));
		Add<menu_options>(Button("Button - Options", main, "Textures/Menu/titlemenu", new Vector3(0, 1, 0)));
		Add<menu_extras>(Button("Button - Extras", main, "Textures/Menu/titlemenu", new Vector3(0, 0, 0)));
		Add<menu_credits>(Button("Button - Credits", main, "Textures/Menu/titlemenu", new Vector3(0, -1, 0)));
		Add<menu_exit>(Button("Button - Exit", main, "Textures/Menu/titlemenu", new Vector3(0, -2, 0)));

		Transform stage = Menu("Stage Menu");
		Add<stagemenu_intro>(Button("Button - Intro", stage, "Textures/Menu/stagemenu", new Vector3(0, 3, 0)));
		Add<stagemenu_forest>(Button("Button - Forest", stage, "Textures/Menu/stagemenu", new Vector3(0, 2, 0)));
		Add<stagemenu_factory>(Button("Button - Factory", stage, "Textures/Menu/stagemenu", new Vector3(0, 1, 0)));
		Add<stagemenu_flashback>(Button("Button - Flashback", stage, "Textures/Menu/stagemenu", new Vector3(0, 0, 0)));
		Add<stagemenu_final>(Button("Button - Final", stage, "Textures/Menu/stagemenu", new Vector3(0, -1, 0)));

		// Here the option menus are root objects; in the gameplay rig they go under the pause
		// camera.
		OptionMenus(null);

		Transform stats = Menu("Stats Menu");
		// The stats menu gets the extras tabs (Stats and Scrapbook). Its rows run from y 4 down to
		// -2, above the back button at -4.
		Tabs(stats, true);
		Stat<statsmenu_prologue>(stats, "Prologue", 4);
		Stat<statsmenu_forest>(stats, "Forest", 3);
		Stat<statsmenu_facility>(stats, "Facility", 2);
		Stat<statsmenu_flashback>(stats, "Flashback", 1);
		Stat<statsmenu_mountains>(stats, "Mountains", 0);
		Stat<statsmenu_gametime>(stats, "Game Time", -1);
		Stat<statsmenu_failedpause>(stats, "Failed Pauses", -2);

		Scrapbook(null);
	}

	/// <summary>The scrapbook menu with its arrows, view button, info text and "Empty" placeholder.</summary>
	static void Scrapbook(Transform parent)
	{
		// With a null parent (the title menu) the scrapbook gets the extras tabs. Under the pause
		// screen it gets none, and only the back button from Menu.
		Transform book = Menu("Scrapbook Menu", parent);
		if (parent == null) Tabs(book, true);
		Add<AudioSource>(book.gameObject).playOnAwake = false;
		// The arrows hold a reference to this manager rather than looking it up. Only the left
		// arrow sets direction to true; the right one keeps its default.
		scrapbook_manager manager = Add<scrapbook_manager>(book.gameObject);
		Add<scrapbook_arrow>(Button("Button - ArrowLeft", book, "Textures/Menu/arrow", new Vector3(-3, 0, 0)), a => { a.scrapbook = manager; a.direction = true; });
		Add<scrapbook_arrow>(Button("Button - ArrowRight", book, "Textures/Menu/arrow", new Vector3(3, 0, 0)), a => a.scrapbook = manager);
		GameObject view = Button("Button - View", book, "Textures/Menu/button", new Vector3(0, -3, 0));
		Add<scrapbook_view>(view);
		// The View button's "Label" is a separate child renderer with no texture set.
		Add<MeshRenderer>(Obj("Label", view.transform));
		Text("Info", book, "", new Vector3(0, 3, 0));
		Add<MeshRenderer>(Obj("Empty", book));
	}

	/// <summary>A menu with its back button.</summary>
	static Transform Menu(string name, Transform parent = null)
	{
		// Every menu sits at z 10, with its back button at y -4, below all the rows and buttons
		// placed in these menus.
		Transform menu = Obj(name, parent, new Vector3(0, 0, 10)).transform;
		Add<menu_back>(Button("Button - Back", menu, "Textures/Menu/back", new Vector3(0, -4, 0)));
		return menu;
	}

	/// <summary>The tabs at the top of the options menus, or of the extras menus.</summary>
	static void Tabs(Transform menu, bool extras)
	{
		// The two extras tabs sit at x -1 and 1. The four options tabs sit at x -3, -1, 1 and 3,
		// two units apart. All tabs are at y 5.
		if (extras)
		{
			Add<tab_stats>(Button("Tab - Stats", menu, "Textures/Menu/button", new Vector3(-1, 5, 0)));
			Add<tab_scrapbook>(Button("Tab - Scrapbook", menu, "Textures/Menu/button", new Vector3(1, 5, 0)));
			return;
		}
		Add<tab_gameplay>(Button("Tab - Gameplay", menu, "Textures/Menu/button", new Vector3(-3, 5, 0)));
		Add<tab_graphics>(Button("Tab - Graphics", menu, "Textures/Menu/button", new Vector3(-1, 5, 0)));
		Add<tab_audio>(Button("Tab - Audio", menu, "Textures/Menu/button", new Vector3(1, 5, 0)));
		Add<tab_bindings>(Button("Tab - Bindings", menu, "Textures/Menu/button", new Vector3(3, 5, 0)));
	}

	static void Stat<T>(Transform menu, string name, float y) where T : statsmenu_base
	{
		// The label is the name uppercased with invariant culture: "Game Time" becomes "GAME
		// TIME". The row sits at x -2, and its empty "Value" child sits 4 units to the right.
		GameObject row = Text("Stat - " + name, menu, name.ToUpperInvariant(), new Vector3(-2, y, 0));
		Text("Value", row.transform, "", new Vector3(4, 0, 0));
		// The stat script is added last, after "Value" exists, so the child is already there when
		// Awake runs inside AddComponent.
		Add<T>(row);
	}
}
