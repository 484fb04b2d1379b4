// The host's level and prefab setups: for each level index the game loads, the objects its scripts look up by
// name, with the components and inspector values they need. No scene authoring beyond that.
using System;
using UnityEngine;

public static partial class Setups
{
	/// <summary>
	/// Each level index maps to a setup method, and each resource path maps to a factory run when
	/// that prefab is asked for. RegisterLevels runs before index 9 is set, so the credits movie
	/// keeps index 9 even if RegisterLevels also writes it.
	/// </summary>
	public static void Register()
	{
		Engine.levels[0] = Opening;
		Engine.levels[1] = Splash;
		Engine.levels[2] = Movie;
		Engine.levels[3] = TitleMenu;
		RegisterLevels();
		Engine.levels[9] = CreditsMovie;
		Engine.prefabs["Prefabs/Loader"] = Loader;
		// The Note and Photo prefabs differ only in name, which also picks their texture path.
		Engine.prefabs["Prefabs/Collectable/Note"] = () => Collectable("Note");
		Engine.prefabs["Prefabs/Collectable/Photo"] = () => Collectable("Photo");
	}

	public static GameObject Obj(string name, Transform parent = null, Vector3 position = default(Vector3))
	{
		GameObject g = new GameObject(name);
		// The parent is set before localPosition, so the position is relative to the parent.
		// Setting the parent afterwards would keep the world position instead. With no parent,
		// local and world positions are the same.
		g.transform.parent = parent;
		g.transform.localPosition = position;
		return g;
	}

	public static T Add<T>(GameObject g, Action<T> init = null) where T : Component
	{
		T c = g.AddComponent<T>();
		// The init action runs after AddComponent returns. Awake has already run by then on an
		// active object, so values set here are seen from Start on, not in Awake.
		if (init != null) init(c);
		return c;
	}

	public static Texture2D Tex(string path)
	{
		// A missing texture gives a 1x1 texture named after the path instead of null, so callers
		// can assign the result directly.
		return Resources.Load(path, typeof(Texture2D)) as Texture2D ?? new Texture2D(1, 1) { name = path };
	}

	public static AudioClip Clip(string path)
	{
		// Unlike Tex, a missing clip gives null.
		return Resources.Load(path, typeof(AudioClip)) as AudioClip;
	}

	/// <summary>A clickable object: a box collider and a renderer showing the texture.</summary>
	public static GameObject Button(string name, Transform parent, string texture, Vector3 position = default(Vector3))
	{
		GameObject g = Obj(name, parent, position);
		Add<BoxCollider>(g);
		// Reading .material gives this renderer its own material instance, so each button's
		// texture is set separately.
		Add<MeshRenderer>(g).material.mainTexture = Tex(texture);
		return g;
	}

	public static GameObject Text(string name, Transform parent, string text = "", Vector3 position = default(Vector3))
	{
		GameObject g = Obj(name, parent, position);
		Add<TextMesh>(g).text = text;
		Add<MeshRenderer>(g);
		return g;
	}

	static void Opening()
	{
		GameObject g = Obj("Setup");
		Add<Camera>(g);
		Add<Setup>(g);
		// Only the opening's FirstPlay has checkFirstPlay set; the splash's keeps its default.
		Add<FirstPlay>(g).checkFirstPlay = true;
	}

	static void Splash()
	{
		GameObject g = Obj("Splash");
		Add<Camera>(g);
		Add<FirstPlay>(g);
	}

	static void Movie()
	{
		GameObject g = Obj("Movie");
		Add<Camera>(g);
		// Play on awake is off so the clip doesn't start by itself; the same source is handed to
		// Video below.
		AudioSource sound = Add<AudioSource>(g, a => { a.playOnAwake = false; a.clip = Clip("Sounds/Scenes/Opening/opening"); });
		Add<Video>(g, v => { v.video = new MovieTexture { name = "opening", duration = 5f }; v.audio = sound; });
	}

	static void CreditsMovie()
	{
		GameObject g = Obj("Credits");
		Add<Camera>(g);
		Add<Video>(g, v => v.video = new MovieTexture { name = "credits", duration = 5f });
	}

	static GameObject Loader()
	{
		GameObject g = Obj("Loader");
		// The loader's camera and FPS counter both start disabled.
		Add<Camera>(g).enabled = false;
		Add<LoadingScreen>(g, l =>
		{
			l.loadingTextures = new Texture[] { Tex("Textures/Loading/loading1"), Tex("Textures/Loading/loading2") };
			l.forestTexture = Tex("Textures/Loading/forest");
			l.mountainTexture = Tex("Textures/Loading/mountains");
			l.facilityTexture = Tex("Textures/Loading/facility");
			l.loadText = Tex("Textures/Loading/loadtext");
		});
		Add<FramesPerSecond>(g).enabled = false;
		return g;
	}

	static GameObject Collectable(string name)
	{
		// The object has no parent, so it is a root object. Its renderer and its reading material
		// use the same texture.
		GameObject g = Button(name, null, "Textures/Collectables/" + name);
		Add<interaction_player_readable>(g, r => r.readingMaterial = Tex("Textures/Collectables/" + name));
		return g;
	}
}
