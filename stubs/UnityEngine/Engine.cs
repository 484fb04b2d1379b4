// Stand-in for the Unity 4 engine's player loop: what the host (example/, tests/) drives.
// Not part of Unity's API: the host registers level and prefab setups here and steps frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static List<GameObject> scene = new List<GameObject>();
		internal static List<Component> components = new List<Component>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static List<Object> destroyQueue = new List<Object>();
		internal static List<KeyValuePair<float, Object>> delayedDestroy = new List<KeyValuePair<float, Object>>();
		internal static bool buildingAsset, buildingLevel;
		static List<Component> pendingAwake = new List<Component>();
		static Dictionary<string, Object> prefabCache = new Dictionary<string, Object>();
		static Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		internal static int pendingLevel = -1;
		internal static List<AsyncOperation> pendingOps = new List<AsyncOperation>();
		static GameObject hovered, pressed;

		/// <summary>Setups that build each level index, registered by the host.</summary>
		public static Dictionary<int, Action> levels = new Dictionary<int, Action>();
		/// <summary>Setups that build each prefab path named by Resources.Load; each returns the prefab's root.</summary>
		public static Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();
		/// <summary>Where log lines, level loads and sounds are told.</summary>
		public static Action<string> output = Console.WriteLine;
		/// <summary>Each exception a script threw inside the loop.</summary>
		public static List<Exception> errors = new List<Exception>();
		/// <summary>Seconds of one frame.</summary>
		public static float step = 0.02f;
		/// <summary>The object the pointer is on (OnMouseOver/Exit/Down go to it).</summary>
		public static GameObject pointed;

		public static IEnumerable<GameObject> Scene { get { return scene.Where(g => !g.destroyed); } }

		/// <summary>Empties the scene and the engine's static state, with PlayerPrefs kept in the given folder.</summary>
		public static void Reset(string prefsFolder)
		{
			foreach (GameObject g in scene.ToList()) if (g.transform.parent == null) DestroyNow(g);
			scene.Clear(); components.Clear(); coroutines.Clear(); invokes.Clear(); destroyQueue.Clear(); delayedDestroy.Clear();
			prefabCache.Clear(); touching.Clear(); contacts.Clear(); pendingOps.Clear(); errors.Clear(); reported.Clear();
			pendingLevel = -1; pointed = hovered = pressed = null;
			Time.Reset(); Input.Reset(); GUI.Reset(); Resources.cache.Clear();
			AudioListener.volume = 1f; Screen.lockCursor = false; Screen.SetResolution(1920, 1080, false);
			Application.loadedLevel = 0; Application.isLoadingLevel = false;
			PlayerPrefs.Open(prefsFolder);
		}

		/// <summary>Loads a level at once, as the engine does at the start.</summary>
		public static void LoadLevelNow(int index)
		{
			foreach (GameObject g in scene.ToList()) if (!g.destroyed && g.transform.parent == null && !g.keep) DestroyNow(g);
			touching.Clear(); contacts.Clear();
			Application.loadedLevel = index;
			Time.timeSinceLevelLoad = 0;
			buildingLevel = true;
			try
			{
				Action setup;
				if (levels.TryGetValue(index, out setup)) setup();
				else output("No setup for level " + index + ": the level is empty");
			}
			finally { buildingLevel = false; }
			List<Component> woken = pendingAwake.ToList();
			pendingAwake.Clear();
			foreach (Component c in woken) if (!c.destroyed && !c.awoken && c.gameObject.activeInHierarchy) Wake(c);
			output("Loaded level " + index);
		}

		/// <summary>Runs frames for the given seconds of unscaled time.</summary>
		public static void Run(float seconds) { for (int i = 0, n = Math.Max(1, (int)Math.Round(seconds / step)); i < n; i++) Step(); }

		/// <summary>Runs one frame of the loop.</summary>
		public static void Step()
		{
			Time.Advance(step);
			Input.BeginFrame();
			List<Behaviour> live = Live();
			foreach (Behaviour b in live) if (!b.started && Alive(b)) { b.started = true; Call(b, "Start", null, false); }
			// FixedUpdate runs exactly once per frame with the frame's own step, where Unity runs
			// it zero or more times per frame on its fixed timestep.
			foreach (Behaviour b in live) if (Alive(b)) Call(b, "FixedUpdate", null, false);
			Triggers();
			Bodies();
			MouseEvents();
			foreach (Behaviour b in live) if (Alive(b) && b.started) Call(b, "Update", null, false);
			RunInvokes();
			RunCoroutines();
			foreach (Behaviour b in live) if (Alive(b) && b.started) Call(b, "LateUpdate", null, false);
			GUI.Frame(Live().Where(b => b.started && FindMethod(b.GetType(), "OnGUI", 0) != null).ToList());
			EndFrame();
			Input.EndFrame();
		}

		static List<Behaviour> Live() { return components.OfType<Behaviour>().Where(Alive).ToList(); }
		static bool Alive(Behaviour b) { return !b.destroyed && b.enabled && b.awoken && !b.gameObject.asset && b.gameObject.activeInHierarchy; }

		static void EndFrame()
		{
			foreach (var d in delayedDestroy.Where(d => d.Key <= Time.time).ToList()) { delayedDestroy.Remove(d); destroyQueue.Add(d.Value); }
			foreach (Object o in destroyQueue.ToList()) DestroyNow(o);
			destroyQueue.Clear();
			if (pendingLevel >= 0)
			{
				int n = pendingLevel;
				pendingLevel = -1;
				LoadLevelNow(n);
				Application.isLoadingLevel = false;
				// Async loads finish at the end of the frame that asked for them, just like a
				// plain LoadLevel, rather than loading in the background over later frames as in
				// Unity.
				foreach (AsyncOperation op in pendingOps) op.isDone = true;
				pendingOps.Clear();
			}
		}

		static void RunInvokes()
		{
			foreach (Invocation i in invokes.Where(i => i.time <= Time.time).OrderBy(i => i.time).ToList())
			{
				if (!invokes.Contains(i)) continue;
				if (!i.owner) { invokes.Remove(i); continue; }
				if (i.rate < 0) invokes.Remove(i); else i.time += Math.Max(i.rate, 1e-4f);
				Call(i.owner, i.method, null, false);
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
		{
			Coroutine co = new Coroutine { owner = owner, method = method, root = routine, frame = Time.frameCount };
			co.stack.Push(routine);
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		static void RunCoroutines()
		{
			foreach (Coroutine co in coroutines.ToList())
			{
				if (co.done || co.frame == Time.frameCount) continue;
				if (!co.owner || !co.owner.gameObject.activeInHierarchy) { co.done = true; continue; }
				if (co.waitUntil >= 0) { if (Time.time < co.waitUntil) continue; co.waitUntil = -1; }
				if (co.waitFor is Coroutine c && !c.done) continue;
				if (co.waitFor is AsyncOperation a && !a.isDone) continue;
				co.waitFor = null;
				co.frame = Time.frameCount;
				Advance(co);
			}
			coroutines.RemoveAll(c => c.done);
		}

		static void Advance(Coroutine co)
		{
			while (!co.done && co.stack.Count > 0)
			{
				IEnumerator top = co.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Report(e); co.done = true; return; }
				if (!more) { co.stack.Pop(); continue; }
				object y = top.Current;
				if (y is WaitForSeconds w) { co.waitUntil = Time.time + w.seconds; return; }
				if (y is IEnumerator e2) { co.stack.Push(e2); continue; }
				if (y is Coroutine || y is AsyncOperation) { co.waitFor = y; return; }
				// Any other yielded value, null included, resumes the coroutine on the next
				// frame's pass after Update, so a WaitForEndOfFrame also waits a whole frame here,
				// where Unity resumes it at the end of the same frame.
				return;
			}
			co.done = true;
		}

		static void Triggers()
		{
			var colliders = components.OfType<Collider>().Where(c => !c.destroyed && c.enabled && !c.gameObject.asset && c.gameObject.activeInHierarchy).ToList();
			var movers = colliders.Where(c => c is CharacterController || c.GetComponent<Rigidbody>() != null).ToList();
			var now = new HashSet<(Collider, Collider)>();
			foreach (Collider m in movers)
				foreach (Collider t in colliders)
					if (t.isTrigger && t.gameObject != m.gameObject && m.bounds.Intersects(t.bounds)) now.Add((m, t));
			foreach (var p in now)
			{
				string msg = touching.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter";
				Send(p.Item2.gameObject, msg, p.Item1);
				if (p.Item1) Send(p.Item1.gameObject, msg, p.Item2);
			}
			foreach (var p in touching.Where(p => !now.Contains(p)).ToList())
			{
				if (p.Item2) Send(p.Item2.gameObject, "OnTriggerExit", p.Item1);
				if (p.Item1) Send(p.Item1.gameObject, "OnTriggerExit", p.Item2);
			}
			touching = now;
		}

		/// <summary>Rigid bodies fall under gravity until they touch another collider; touching pairs where one side
		/// has a Rigidbody get OnCollisionEnter/Stay/Exit. No rotation, bounce or friction.</summary>
		static void Bodies()
		{
			var colliders = components.OfType<Collider>().Where(c => !c.destroyed && c.enabled && !c.isTrigger && !c.gameObject.asset && c.gameObject.activeInHierarchy).ToList();
			var bodies = colliders.Where(c => c.GetComponent<Rigidbody>() != null).ToList();
			var now = new HashSet<(Collider, Collider)>();
			foreach (Collider b in bodies)
			{
				Rigidbody body = b.GetComponent<Rigidbody>();
				if (!body.isKinematic)
				{
					if (body.useGravity) body.velocity += Physics.gravity * step;
					body.velocity *= Mathf.Clamp01(1f - body.drag * step);
					body.transform.position += body.velocity * step;
				}
				foreach (Collider o in colliders)
				{
					// A body ignores colliders in its own hierarchy, and it is stopped and moved
					// back one step only when the other collider has no Rigidbody, so two bodies
					// pass through each other while still getting collision messages, where Unity
					// would push them apart.
					if (o.transform.root == b.transform.root || !b.bounds.Intersects(o.bounds)) continue;
					now.Add((b, o));
					if (!body.isKinematic && body.velocity.sqrMagnitude > 0 && o.GetComponent<Rigidbody>() == null)
					{
						body.transform.position -= body.velocity * step;
						body.velocity = Vector3.zero;
					}
				}
			}
			foreach (var p in now)
			{
				string msg = contacts.Contains(p) || contacts.Contains((p.Item2, p.Item1)) ? "OnCollisionStay" : "OnCollisionEnter";
				// The Collision given carries only the other collider, with no contact points or
				// relative velocity as Unity's has.
				Send(p.Item1.gameObject, msg, new Collision { collider = p.Item2 });
				Send(p.Item2.gameObject, msg, new Collision { collider = p.Item1 });
			}
			foreach (var p in contacts.Where(p => !now.Contains(p)).ToList())
			{
				if (p.Item1 && p.Item2) { Send(p.Item1.gameObject, "OnCollisionExit", new Collision { collider = p.Item2 }); Send(p.Item2.gameObject, "OnCollisionExit", new Collision { collider = p.Item1 }); }
			}
			contacts = now;
		}
		static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

		static void MouseEvents()
		{
			// The pointer target is whatever the host puts in pointed; nothing is raycast from the
			// mouse position as Unity does for OnMouse messages.
			GameObject now = pointed && pointed.activeInHierarchy ? pointed : null;
			if (hovered != now) { if (hovered) Send(hovered, "OnMouseExit", null); if (now) Send(now, "OnMouseEnter", null); hovered = now; }
			if (now) Send(now, "OnMouseOver", null);
			if (Input.GetMouseButtonDown(0) && now) { pressed = now; Send(now, "OnMouseDown", null); }
			else if (Input.GetMouseButton(0) && pressed) Send(pressed, "OnMouseDrag", null);
			if (Input.GetMouseButtonUp(0) && pressed) { GameObject p = pressed; pressed = null; Send(p, "OnMouseUp", null); if (p == now) Send(p, "OnMouseUpAsButton", null); }
		}

		static void Send(GameObject g, string method, object arg)
		{
			if (!g) return;
			foreach (Component c in g.components.ToList()) if (c is MonoBehaviour && !c.destroyed) Call(c, method, arg, true);
		}

		internal static void Register(GameObject g) { if (!g.asset) scene.Add(g); }

		internal static void Added(Component c)
		{
			components.Add(c);
			if (c.gameObject.asset) return;
			if (buildingLevel) pendingAwake.Add(c);
			else if (c.gameObject.activeInHierarchy) Wake(c);
		}

		static void Wake(Component c)
		{
			c.awoken = true;
			Call(c, "Awake", null, false);
			if (c is Behaviour b && b.enabled && !c.destroyed) Call(c, "OnEnable", null, false);
		}

		internal static void ActiveChanged(GameObject g, bool nowActive)
		{
			if (g.asset || buildingLevel) return;
			Walk(g.transform, nowActive, true);
		}

		static void Walk(Transform t, bool nowActive, bool top)
		{
			if (!top && !t.gameObject.activeSelfFlag) return;
			foreach (Component c in t.gameObject.components.ToList())
			{
				if (c.destroyed) continue;
				if (nowActive)
				{
					if (!c.awoken) Wake(c);
					else if (c is Behaviour b && b.enabled) Call(c, "OnEnable", null, false);
				}
				else if (c.awoken && c is Behaviour b && b.enabled)
				{
					Call(c, "OnDisable", null, false);
					foreach (Coroutine co in coroutines.Where(co => co.owner == c)) co.done = true;
				}
			}
			foreach (Transform child in t.children.ToList()) Walk(child, nowActive, false);
		}

		internal static void DestroyNow(Object o)
		{
			if (!o) return;
			if (o is GameObject g)
			{
				foreach (Transform child in g.transform.children.ToList()) DestroyNow(child.gameObject);
				foreach (Component c in g.components.ToList()) DestroyNow(c);
				if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
				g.destroyed = true;
				scene.Remove(g);
				if (pointed == g) pointed = null;
			}
			else if (o is Component c)
			{
				if (c.awoken && c is Behaviour b && b.enabled && c.gameObject.activeInHierarchy) Call(c, "OnDisable", null, false);
				if (c.awoken) Call(c, "OnDestroy", null, false);
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				components.Remove(c);
				invokes.RemoveAll(i => i.owner == c);
				foreach (Coroutine co in coroutines.Where(co => co.owner == c)) co.done = true;
				if (c is Transform) DestroyNow(c.gameObject);
			}
			else o.destroyed = true;
		}

		internal static GameObject Find(string path)
		{
			bool rootOnly = path.StartsWith("/");
			string[] parts = path.TrimStart('/').Split(new[] { '/' }, 2);
			foreach (GameObject g in scene.ToList())
			{
				if (g.destroyed || g.name != parts[0] || !g.activeInHierarchy || (rootOnly && g.transform.parent != null)) continue;
				if (parts.Length == 1) return g;
				Transform t = g.transform.Find(parts[1]);
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}

		internal static Object[] FindOfType(Type type, bool all)
		{
			IEnumerable<Object> found;
			if (typeof(GameObject).IsAssignableFrom(type)) found = scene.Where(g => !g.destroyed && (all || g.activeInHierarchy));
			else if (typeof(Component).IsAssignableFrom(type) || type.IsInterface)
				found = components.Where(c => !c.destroyed && type.IsInstanceOfType(c) && (all || (!c.gameObject.asset && c.gameObject.activeInHierarchy)));
			else if (type == typeof(Material))
				found = components.OfType<Renderer>().Where(r => !r.destroyed).SelectMany(r => r.materials).Where(m => m != null).Distinct();
			else found = Resources.cache.Values.Where(type.IsInstanceOfType);
			Object[] list = found.ToArray();
			Array a = Array.CreateInstance(type.IsInterface ? typeof(Object) : type, list.Length);
			Array.Copy(list, a, list.Length);
			return (Object[])a;
		}

		internal static Object LoadPrefab(string path)
		{
			Object o;
			if (prefabCache.TryGetValue(path, out o)) return o;
			Func<GameObject> build;
			if (!prefabs.TryGetValue(path, out build)) return null;
			bool was = buildingAsset;
			buildingAsset = true;
			try { o = build(); }
			finally { buildingAsset = was; }
			prefabCache[path] = o;
			return o;
		}

		internal static MethodInfo FindMethod(Type type, string name, int args)
		{
			var key = (type, name, args);
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && t != typeof(Component) && found == null; t = t.BaseType)
			{
				var ms = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Where(m => m.Name == name).ToList();
				found = ms.FirstOrDefault(m => m.GetParameters().Length == args) ?? ms.FirstOrDefault(m => m.GetParameters().Length == 0 || m.GetParameters().All(p => p.IsOptional));
			}
			methods[key] = found;
			return found;
		}

		/// <summary>Calls a message on a component the way the engine does; true when it has that method.</summary>
		internal static bool Call(Component c, string name, object arg, bool message)
		{
			MethodInfo m = FindMethod(c.GetType(), name, arg != null || message && name.StartsWith("OnTrigger") ? 1 : 0);
			if (m == null) return false;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : ps.Select((p, i) => i == 0 && arg != null ? arg : p.HasDefaultValue ? p.DefaultValue : null).ToArray();
			try
			{
				object r = m.Invoke(c, args);
				if (r is IEnumerator e && c is MonoBehaviour mb) StartCoroutine(mb, e, name);
			}
			catch (TargetInvocationException e) { Report(e.InnerException); }
			return true;
		}

		internal static void Report(Exception e)
		{
			errors.Add(e);
			string text = e.GetType().Name + ": " + e.Message + "\n" + string.Join("\n", (e.StackTrace ?? "").Split('\n').Take(2));
			// Each exception is kept in errors, but one whose type, message and first two stack
			// lines match a text already printed is not printed again, where Unity logs each one.
			if (reported.Add(text)) output(text);
		}
		static HashSet<string> reported = new HashSet<string>();

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			// When the original is neither a GameObject nor a Component, only a Material is
			// copied; any other asset comes back as the same object, where Unity's Instantiate
			// returns a copy.
			if (src == null) return original is Material m ? new Material(m) : original;
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			var made = new List<Component>();
			GameObject root = CloneObject(src, null, map, made);
			root.name = src.name + "(Clone)";
			if (position.HasValue) { root.transform.position = position.Value; root.transform.rotation = rotation.Value; }
			foreach (Component c in made) Remap(c, map);
			foreach (Component c in made) c.Cloned();
			foreach (Component c in made) Added(c);
			return map[original];
		}

		static GameObject CloneObject(GameObject src, Transform parent, Dictionary<Object, Object> map, List<Component> made)
		{
			bool was = buildingAsset;
			buildingAsset = false;
			GameObject g = new GameObject(src.name);
			buildingAsset = was;
			g.tag = src.tag; g.layer = src.layer; g.activeSelfFlag = src.activeSelfFlag;
			Transform t = g.transform;
			t.localPosition = src.transform.localPosition; t.localRotation = src.transform.localRotation; t.localScale = src.transform.localScale;
			t.SetParentKeepLocal(parent);
			map[src] = g; map[src.transform] = t;
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component n;
				if (c.GetType().Namespace == "UnityEngine") n = (Component)c.ShallowClone();
				else
				{
					n = (Component)Activator.CreateInstance(c.GetType());
					for (Type ty = c.GetType(); ty != typeof(MonoBehaviour) && ty != null; ty = ty.BaseType)
						foreach (FieldInfo f in ty.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
							if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsNotSerialized && !f.IsInitOnly) f.SetValue(n, CopyValue(f.GetValue(c)));
					((Behaviour)n).enabled = ((Behaviour)c).enabled;
				}
				n.awoken = n.started = n.destroyed = false;
				g.Attach(n);
				map[c] = n;
				made.Add(n);
			}
			foreach (Transform child in src.transform.children) CloneObject(child.gameObject, t, map, made);
			return g;
		}

		static object CopyValue(object v)
		{
			if (v is Array a) return a.Clone();
			if (v is IList l && v.GetType().IsGenericType) return Activator.CreateInstance(v.GetType(), l);
			return v;
		}

		static void Remap(Component c, Dictionary<Object, Object> map)
		{
			for (Type ty = c.GetType(); ty != null && ty != typeof(Object); ty = ty.BaseType)
				foreach (FieldInfo f in ty.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					object v = f.GetValue(c);
					Object mapped;
					if (v is Object o && map.TryGetValue(o, out mapped)) f.SetValue(c, mapped);
					else if (v is Object[] arr) for (int i = 0; i < arr.Length; i++) { if (arr[i] is Object e && map.TryGetValue(e, out mapped)) arr[i] = mapped; }
					else if (v is IList list && v.GetType().IsGenericType && !(v is Array))
						for (int i = 0; i < list.Count; i++) if (list[i] is Object e && map.TryGetValue(e, out mapped)) list[i] = mapped;
				}
		}
	}
}
