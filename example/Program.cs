// The start: a console host that does the engine's part. It registers the level and prefab setups, starts at
// level 0 (or the level given), runs the loop at a fixed step and reads typed commands, one a line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// The last joined GUI list, so Frames prints only when it changes.
	/// </summary>
	static string lastGui = "";
	/// <summary>
	/// The last text seen for each TextMesh.
	/// </summary>
	static Dictionary<TextMesh, string> texts = new Dictionary<TextMesh, string>();

	public static void Main(string[] args)
	{
		// GAME_PREFS_DIR overrides the default folder under local application data.
		string prefs = Environment.GetEnvironmentVariable("GAME_PREFS_DIR") ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "game-prefs");
		Engine.Reset(prefs);
		Setups.Register();
		// A non-number argument throws here, before the command loop starts.
		Engine.LoadLevelNow(args.Length > 0 ? int.Parse(args[0]) : 0);
		string line;
		// The loop ends at end of input or "quit"; both reach the save below. Blank and "#" lines
		// are skipped, and a failing command is printed and skipped.
		while ((line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#")) continue;
			Console.WriteLine("> " + line);
			if (line == "quit") break;
			try { Command(line); }
			catch (Exception e) { Console.WriteLine("command failed: " + e.Message); }
		}
		PlayerPrefs.Save();
	}

	/// <summary>Runs one typed command.</summary>
	public static void Command(string line)
	{
		// Splits only at the first space, so "click Gameplay Menu/Arrow - Difficulty Left" keeps
		// the full path as arg.
		string[] w = line.Split(new[] { ' ' }, 2);
		string arg = w.Length > 1 ? w[1] : "";
		switch (w[0])
		{
			case "wait": Frames(float.Parse(arg)); break;
			case "key": Input.Tap(arg); Frames(2 * Engine.step); break;
			case "hold":
				// "hold w+shift 1.5" presses w and shift for 1.5 s. Without a space, LastIndexOf
				// gives -1 and Substring throws.
				int cut = arg.LastIndexOf(' ');
				string[] held = arg.Substring(0, cut).Split('+');
				foreach (string k in held) Input.Press(k);
				Frames(float.Parse(arg.Substring(cut + 1)));
				foreach (string k in held) Input.Release(k);
				Frames(Engine.step);
				break;
			case "hover": Engine.pointed = Need(arg); Frames(Engine.step); break;
			case "click":
				Engine.pointed = Need(arg);
				Input.SetMouseButton(0, true); Frames(Engine.step);
				Input.SetMouseButton(0, false); Frames(Engine.step);
				break;
			case "drag":
				int at = arg.LastIndexOf(' ');
				// The last space separates the path from x, so names may hold spaces.
				Drag(Need(arg.Substring(0, at)), float.Parse(arg.Substring(at + 1)));
				break;
			case "mouse":
				float[] m = arg.Split(' ').Select(float.Parse).ToArray();
				Input.axes["Mouse X"] = m[0]; Input.axes["Mouse Y"] = m[1];
				break;
			case "look": Look(Need(arg).transform.position); Frames(Engine.step); break;
			// Lifts the player by half its controller height: a height of 2 puts it 1 above the
			// target's origin.
			case "goto": Player().position = Need(arg).transform.position + Vector3.up * Player().GetComponent<CharacterController>().height / 2; Frames(Engine.step); break;
			case "move":
				float[] v = arg.Split(' ').Select(float.Parse).ToArray();
				Player().position = new Vector3(v[0], v[1], v[2]); Frames(Engine.step);
				break;
			case "level": Application.LoadLevel(int.Parse(arg)); Frames(Engine.step); break;
			case "prefs": foreach (var kv in PlayerPrefs.All) Console.WriteLine("  " + kv.Key + " = " + kv.Value); break;
			case "show": Show(Need(arg)); break;
			default: Console.WriteLine("unknown command: " + w[0]); break;
		}
	}

	/// <summary>Runs frames for the given seconds, printing what the GUI and the scene's texts show when it changes.</summary>
	public static void Frames(float seconds)
	{
		// n = max(1, round(seconds / step)): with a step of 0.02, "wait 0.5" runs 25 frames, and
		// "wait 0" still runs 1.
		for (int i = 0, n = Math.Max(1, (int)Math.Round(seconds / Engine.step)); i < n; i++)
		{
			Engine.Step();
			string gui = string.Join(", ", GUI.drawn);
			if (gui != lastGui) { Console.WriteLine("gui: " + (gui.Length == 0 ? "(nothing)" : gui)); lastGui = gui; }
			foreach (TextMesh t in UnityEngine.Object.FindObjectsOfType(typeof(TextMesh)))
			{
				string old;
				if (texts.TryGetValue(t, out old) && old == t.text) continue;
				// Recorded even when not printed, so a text set while hidden is not printed later
				// unless it changes again.
				texts[t] = t.text;
				// Newlines print as " | ".
				if (!string.IsNullOrEmpty(t.text) && t.renderer != null && t.renderer.enabled) Console.WriteLine("text " + t.name + ": " + t.text.Replace("\n", " | "));
			}
		}
	}

	/// <summary>Finds an object by name or path, active or not.</summary>
	public static GameObject Find(string path)
	{
		// GameObject.Find sees only active objects, so inactive ones fall through to the scene
		// scan below.
		GameObject g = GameObject.Find(path);
		if (g != null) return g;
		// Splits at the first slash: the head names an object anywhere in the scene, the rest a
		// path below it. The first match wins.
		string[] parts = path.Split(new[] { '/' }, 2);
		foreach (GameObject o in Engine.Scene.Where(o => o.name == parts[0]))
		{
			Transform t = parts.Length == 1 ? o.transform : o.transform.Find(parts[1]);
			if (t != null) return t.gameObject;
		}
		return null;
	}

	/// <summary>
	/// The ArgumentException ends the command and is printed by Main's loop.
	/// </summary>
	static GameObject Need(string path) { GameObject g = Find(path); if (g == null) throw new ArgumentException("no object " + path); return g; }
	static Transform Player() { return Need("FPS").transform; }

	/// <summary>Presses on the object with the pointer at its local x, holds a frame and releases.</summary>
	static void Drag(GameObject g, float x)
	{
		slider_base slider = g.GetComponent<slider_base>();
		Camera cam = slider != null ? slider.guiCAM : Camera.main;
		// Puts the mouse on the screen point of local (x, 0, 0), using the slider's GUI camera or
		// the main camera.
		Input.mousePosition = cam.WorldToScreenPoint(g.transform.TransformPoint(new Vector3(x, 0, 0)));
		Engine.pointed = g;
		// Held two steps, then released for one.
		Input.SetMouseButton(0, true); Frames(2 * Engine.step);
		Input.SetMouseButton(0, false); Frames(Engine.step);
	}

	static void Look(Vector3 target)
	{
		Camera cam = Camera.main;
		Vector3 d = target - cam.transform.position;
		vp_FPSCamera look = cam.GetComponent<vp_FPSCamera>();
		// Yaw is 0 toward +z and 90 toward +x. Pitch is the negated elevation, so a target 1 up
		// and 1 ahead gives -45.
		float yaw = Mathf.Atan2(d.x, d.z) * Mathf.Rad2Deg, pitch = -Mathf.Atan2(d.y, new Vector2(d.x, d.z).magnitude) * Mathf.Rad2Deg;
		if (look != null) look.SetAngle(yaw, pitch); else cam.transform.rotation = Quaternion.Euler(pitch, yaw, 0);
	}

	static void Show(GameObject g)
	{
		Console.WriteLine(g.name + ": active " + g.activeSelf + " (in hierarchy " + g.activeInHierarchy + "), position " + g.transform.position + ", tag " + g.tag);
		foreach (Component c in g.GetComponents(typeof(Component)))
		{
			// Public instance fields only. Those declared by UnityEngine types are dropped unless
			// the component itself is one.
			var fields = c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public).Where(f => f.DeclaringType.Namespace != "UnityEngine" || c.GetType().Namespace == "UnityEngine")
				.Select(f => f.Name + "=" + Describe(f.GetValue(c)));
			string enabled = c is Behaviour b ? (b.enabled ? " (enabled)" : " (disabled)") : c is Renderer r ? (r.enabled ? " (enabled)" : " (disabled)") : "";
			Console.WriteLine("  " + c.GetType().Name + enabled + ": " + string.Join(", ", fields));
		}
	}

	static string Describe(object v)
	{
		if (v is Material m) return "(" + (m.mainTexture ? m.mainTexture.name : "no texture") + ", " + m.color + ")";
		// Unity's bool test treats destroyed objects as false, so they print "null".
		if (v is UnityEngine.Object o) return o ? o.name : "null";
		// Lists at most 8 items, recursing into each, and adds "..." when there are more.
		if (v is Array a) return "[" + string.Join(", ", a.Cast<object>().Take(8).Select(Describe)) + (a.Length > 8 ? ", ..." : "") + "]";
		return v == null ? "null" : v.ToString();
	}
}
