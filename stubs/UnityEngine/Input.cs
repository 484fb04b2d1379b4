// Stand-in for the Unity 4 engine's Input, Event and GUI: the host presses keys and buttons; GUI records what is drawn.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Only a subset of Unity's KeyCode members is defined in this stub.
	/// </summary>
	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow,
		F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt, RightCommand = 309, LeftCommand = 310,
		Mouse0 = 323, Mouse1, Mouse2
	}

	public static class Input
	{
		static HashSet<string> held = new HashSet<string>(), last = new HashSet<string>(), queued = new HashSet<string>(), releaseNext = new HashSet<string>();
		/// <summary>Axis values the host sets ("Mouse X", "Horizontal", ...).</summary>
		public static Dictionary<string, float> axes = new Dictionary<string, float>();
		public static Vector3 mousePosition;
		public static string inputString { get; private set; }
		internal static List<KeyCode> downThisFrame = new List<KeyCode>();

		static readonly Dictionary<KeyCode, string> names = new Dictionary<KeyCode, string> {
			{ KeyCode.Backspace, "backspace" }, { KeyCode.Tab, "tab" }, { KeyCode.Return, "return" }, { KeyCode.Escape, "escape" }, { KeyCode.Space, "space" },
			{ KeyCode.UpArrow, "up" }, { KeyCode.DownArrow, "down" }, { KeyCode.RightArrow, "right" }, { KeyCode.LeftArrow, "left" },
			{ KeyCode.RightShift, "right shift" }, { KeyCode.LeftShift, "left shift" }, { KeyCode.RightControl, "right ctrl" }, { KeyCode.LeftControl, "left ctrl" },
			{ KeyCode.RightAlt, "right alt" }, { KeyCode.LeftAlt, "left alt" }, { KeyCode.RightCommand, "right cmd" }, { KeyCode.LeftCommand, "left cmd" },
			{ KeyCode.Mouse0, "mouse 0" }, { KeyCode.Mouse1, "mouse 1" }, { KeyCode.Mouse2, "mouse 2" } };

		public static string NameOf(KeyCode k)
		{
			string n;
			if (names.TryGetValue(k, out n)) return n;
			if (k >= KeyCode.A && k <= KeyCode.Z || k >= KeyCode.Alpha0 && k <= KeyCode.Alpha9) return ((char)k).ToString();
			if (k >= KeyCode.F1 && k <= KeyCode.F12) return "f" + (k - KeyCode.F1 + 1);
			return k.ToString().ToLowerInvariant();
		}
		static readonly Dictionary<string, KeyCode> codes = Enum.GetValues(typeof(KeyCode)).Cast<KeyCode>().GroupBy(NameOf).ToDictionary(g => g.Key, g => g.First());
		static string Check(string name)
		{
			if (name == null || !codes.ContainsKey(name) && name != "enter")
				throw new ArgumentException("Input Key named: " + name + " is unknown");
			return name == "enter" ? "return" : name;
		}
		static KeyCode CodeOf(string name) { KeyCode k; return codes.TryGetValue(name, out k) ? k : KeyCode.None; }

		/// <summary>Host: press a key (down this frame, held until Release).</summary>
		public static void Press(string name) { queued.Add(Check(name)); }
		/// <summary>Host: release a key at the next frame.</summary>
		public static void Release(string name) { releaseNext.Add(Check(name)); }
		/// <summary>Host: press and release a key over two frames.</summary>
		public static void Tap(string name) { Press(name); Release(name); }
		/// <summary>Host: set a mouse button's state for the next frame.</summary>
		public static void SetMouseButton(int button, bool down) { if (down) Press("mouse " + button); else Release("mouse " + button); }

		internal static void Reset() { held.Clear(); last.Clear(); queued.Clear(); releaseNext.Clear(); axes.Clear(); inputString = ""; downThisFrame.Clear(); }
		internal static void BeginFrame()
		{
			foreach (string k in releaseNext.Where(last.Contains).ToList()) { held.Remove(k); releaseNext.Remove(k); }
			foreach (string k in queued) held.Add(k);
			var pressedNow = held.Where(k => !last.Contains(k)).ToList();
			queued.Clear();
			downThisFrame = pressedNow.Select(CodeOf).ToList();
			// Unlike Unity, inputString here holds only lowercase letters, digits, space, return
			// and backspace, taken from the names of keys first pressed this frame in set order.
			// Unity gives the typed characters, so Shift+A yields "A" there and "a" here.
			inputString = string.Concat(pressedNow.Select(k => k.Length == 1 ? k : k == "space" ? " " : k == "return" ? "\r" : k == "backspace" ? "\b" : ""));
		}
		internal static void EndFrame()
		{
			last = new HashSet<string>(held);
		}

		public static bool GetKey(string name) { return held.Contains(Check(name)); }
		public static bool GetKeyDown(string name) { name = Check(name); return held.Contains(name) && !last.Contains(name); }
		public static bool GetKeyUp(string name) { name = Check(name); return !held.Contains(name) && last.Contains(name); }
		public static bool GetKeyDown(KeyCode k) { return GetKeyDown(NameOf(k)); }
		public static bool GetMouseButton(int b) { return GetKey("mouse " + b); }
		public static bool GetMouseButtonDown(int b) { return GetKeyDown("mouse " + b); }
		public static bool GetMouseButtonUp(int b) { return GetKeyUp("mouse " + b); }
		/// <summary>
		/// An axis the host never set reads 0 here, and set values come back unsmoothed. Unity
		/// throws an ArgumentException for an axis name not set up in its input manager.
		/// </summary>
		public static float GetAxis(string name) { float v; return axes.TryGetValue(name, out v) ? v : 0f; }
	}

	/// <summary>
	/// The numbers differ from Unity's, where MouseDown is 0, KeyDown 4, Repaint 7 and Layout 8.
	/// </summary>
	public enum EventType { MouseDown, KeyDown, Repaint, Layout, keyDown = KeyDown }

	public class Event
	{
		public static Event current { get; internal set; }
		public EventType type;
		public KeyCode keyCode;
	}

	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

	public static class GUI
	{
		public static Color color = Color.white;
		static List<string> drawing = new List<string>();
		/// <summary>What the last frame drew (texture names and text), for the host.</summary>
		public static List<string> drawn = new List<string>();
		internal static void Reset() { color = Color.white; drawing.Clear(); drawn.Clear(); Event.current = null; }
		internal static void Frame(List<Behaviour> guis)
		{
			if (guis.Count == 0) { drawn = new List<string>(); return; }
			var events = Input.downThisFrame.Select(k => new Event { type = k >= KeyCode.Mouse0 ? EventType.MouseDown : EventType.KeyDown, keyCode = k >= KeyCode.Mouse0 ? KeyCode.None : k }).ToList();
			events.Add(new Event { type = EventType.Layout });
			events.Add(new Event { type = EventType.Repaint });
			foreach (Event e in events)
			{
				Event.current = e;
				drawing = new List<string>();
				foreach (Behaviour b in guis) if (!b.destroyed && b.enabled && b.gameObject.activeInHierarchy) Engine.Call(b, "OnGUI", null, false);
			}
			drawn = drawing;
			Event.current = null;
		}
		public static void DrawTexture(Rect r, Texture t) { DrawTexture(r, t, ScaleMode.StretchToFill); }
		public static void DrawTexture(Rect r, Texture t, ScaleMode m) { if (color.a > 0) drawing.Add("texture " + (t == null ? "null" : t.name)); }
		public static void DrawTexture(Rect r, Texture t, ScaleMode m, bool alphaBlend, float aspect) { DrawTexture(r, t, m); }
	}
}
