// Replacement (small, written from its callers) for the iTween tweening asset and its visual path editor's
// iTweenPath: each tween is a component on its target, advanced each frame by the engine loop, and sends its
// oncomplete message when done.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInSine, easeOutSine, easeInOutSine, easeInCubic, easeOutCubic, easeInOutCubic, easeInExpo, easeOutExpo, easeInOutExpo, easeInBounce, easeOutBounce, easeInOutBounce, easeInOutElastic }
	/// <summary>
	/// This stub has no loop value; iTween's LoopType also has loop.
	/// </summary>
	public enum LoopType { none, pingPong }

	static List<iTween> running = new List<iTween>();
	public string type, tweenName;
	public float time = 1f, delay, elapsed;
	public EaseType easeType = EaseType.easeOutExpo;
	public LoopType loopType;
	Hashtable args;
	bool local, unscaled, begun, reverse;
	Vector3 from, to;
	Vector3[] path;
	float fromAlpha, toAlpha;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		// Arguments are paired as key then value. An odd trailing argument is dropped silently
		// here, whereas iTween logs an error and returns null.
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args); }
	public static void MoveFrom(GameObject target, Hashtable args) { Launch(target, "movefrom", args); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, "rotate", args); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", args); }
	public static void FadeTo(GameObject target, Hashtable args) { Launch(target, "fade", args); }

	/// <summary>Turns the target a step toward looking at the point, reaching it over the given time.</summary>
	public static void LookUpdate(GameObject target, Vector3 point, float time)
	{
		Quaternion look = Quaternion.LookRotation(point - target.transform.position);
		target.transform.rotation = Quaternion.Slerp(target.transform.rotation, look, time > 0 ? Time.deltaTime / time : 1f);
	}

	/// <summary>Stops every tween in the scene.</summary>
	public static void Stop() { foreach (iTween t in running.ToList()) t.Finish(false); }
	public static void StopByName(string name) { foreach (iTween t in running.Where(t => t.tweenName == name).ToList()) t.Finish(false); }

	static void Launch(GameObject target, string type, Hashtable args)
	{
		if (target == null) return;
		foreach (iTween old in running.Where(t => t && t.gameObject == target && t.type == type).ToList()) old.Finish(false);
		iTween tw = target.AddComponent<iTween>();
		tw.type = type;
		tw.args = args;
		tw.tweenName = args["name"] as string;
		tw.time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
		tw.delay = args.ContainsKey("delay") ? Convert.ToSingle(args["delay"]) : 0f;
		if (args["easetype"] is EaseType e) tw.easeType = e;
		if (args["looptype"] is LoopType l) tw.loopType = l;
		tw.local = args.ContainsKey("islocal") && (bool)args["islocal"];
		tw.unscaled = args.ContainsKey("ignoretimescale") && (bool)args["ignoretimescale"];
		running.Add(tw);
		if (type == "movefrom")
		{
			// The target starts at the given place and goes back to where it is now.
			tw.to = tw.Position;
			tw.Position = tw.Target(tw.to);
			tw.from = tw.Position;
			tw.begun = true;
		}
	}

	Vector3 Position
	{
		get { return local ? transform.localPosition : transform.position; }
		set { if (local) transform.localPosition = value; else transform.position = value; }
	}
	Vector3 Euler
	{
		get { return local ? transform.localEulerAngles : transform.eulerAngles; }
		set { if (local) transform.localEulerAngles = value; else transform.eulerAngles = value; }
	}

	/// <summary>The end point from the "position"/"rotation"/"scale" and "x"/"y"/"z" keys, over the start.</summary>
	Vector3 Target(Vector3 start)
	{
		string key = type == "rotate" ? "rotation" : type == "scale" ? "scale" : "position";
		object v = args[key];
		Vector3 r = v is Transform t ? (type == "rotate" ? t.eulerAngles : type == "scale" ? t.localScale : local ? t.localPosition : t.position) : v is Vector3 p ? p : start;
		if (args.ContainsKey("x")) r.x = Convert.ToSingle(args["x"]);
		if (args.ContainsKey("y")) r.y = Convert.ToSingle(args["y"]);
		if (args.ContainsKey("z")) r.z = Convert.ToSingle(args["z"]);
		return r;
	}

	void Begin()
	{
		begun = true;
		switch (type)
		{
			case "move":
				path = args["path"] as Vector3[];
				from = Position;
				to = path != null && path.Length > 0 ? path[path.Length - 1] : Target(from);
				break;
			case "rotate":
				from = Euler;
				to = Target(from);
				for (int i = 0; i < 3; i++) to[i] = from[i] + Mathf.DeltaAngle(from[i], to[i]);
				break;
			case "scale":
				from = transform.localScale;
				to = Target(from);
				break;
			case "fade":
				Renderer r = GetComponentInChildren<Renderer>();
				fromAlpha = r != null ? r.material.color.a : 1f;
				toAlpha = Convert.ToSingle(args["alpha"]);
				break;
		}
	}

	void Update()
	{
		float dt = unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
		if (delay > 0) { delay -= dt; return; }
		if (!begun) Begin();
		elapsed += dt;
		float t = time > 0 ? Mathf.Clamp01(elapsed / time) : 1f;
		Apply(Ease(reverse ? 1f - t : t));
		if (t < 1f) return;
		if (loopType == LoopType.none) { Finish(true); return; }
		elapsed = 0f;
		if (loopType == LoopType.pingPong) reverse = !reverse;
	}

	void Apply(float k)
	{
		switch (type)
		{
			case "move":
			case "movefrom":
				Position = path != null && path.Length > 1 ? Along(path, k) : from + (to - from) * k;
				object look = args["looktarget"];
				if (look is Transform lt) transform.LookAt(lt.position);
				else if (look is Vector3 lp) transform.LookAt(lp);
				break;
			case "rotate": Euler = from + (to - from) * k; break;
			case "scale": transform.localScale = from + (to - from) * k; break;
			case "fade":
				foreach (Renderer r in GetComponentsInChildren<Renderer>())
				{
					Color c = r.material.color;
					c.a = fromAlpha + (toAlpha - fromAlpha) * k;
					r.material.color = c;
				}
				break;
		}
	}

	/// <summary>
	/// The stub moves along the path's straight segments at even speed by distance, whereas iTween
	/// follows a curved spline through the nodes.
	/// </summary>
	static Vector3 Along(Vector3[] points, float k)
	{
		float total = 0;
		for (int i = 1; i < points.Length; i++) total += Vector3.Distance(points[i - 1], points[i]);
		float d = total * k;
		for (int i = 1; i < points.Length; i++)
		{
			float seg = Vector3.Distance(points[i - 1], points[i]);
			if (d <= seg || i == points.Length - 1) return Vector3.Lerp(points[i - 1], points[i], seg > 0 ? d / seg : 1f);
			d -= seg;
		}
		return points[points.Length - 1];
	}

	void Finish(bool complete)
	{
		running.Remove(this);
		Destroy(this);
		if (!complete || !args.ContainsKey("oncomplete")) return;
		GameObject target = args["oncompletetarget"] as GameObject ?? gameObject;
		target.SendMessage((string)args["oncomplete"], args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
	}

	float Ease(float t)
	{
		switch (easeType)
		{
			case EaseType.linear: return t;
			case EaseType.easeInSine: return 1f - Mathf.Cos(t * Mathf.PI / 2f);
			case EaseType.easeOutSine: return Mathf.Sin(t * Mathf.PI / 2f);
			case EaseType.easeInOutSine: return -(Mathf.Cos(Mathf.PI * t) - 1f) / 2f;
			case EaseType.easeInCubic: return t * t * t;
			case EaseType.easeOutCubic: return 1f - Mathf.Pow(1f - t, 3f);
			case EaseType.easeInOutCubic: return t < 0.5f ? 4f * t * t * t : 1f - Mathf.Pow(-2f * t + 2f, 3f) / 2f;
			case EaseType.easeInExpo: return t == 0 ? 0 : Mathf.Pow(2f, 10f * t - 10f);
			case EaseType.easeOutExpo: return t == 1 ? 1 : 1f - Mathf.Pow(2f, -10f * t);
			case EaseType.easeInOutExpo: return t == 0 || t == 1 ? t : t < 0.5f ? Mathf.Pow(2f, 20f * t - 10f) / 2f : (2f - Mathf.Pow(2f, -20f * t + 10f)) / 2f;
			case EaseType.easeOutBounce: return Bounce(t);
			case EaseType.easeInBounce: return 1f - Bounce(1f - t);
			case EaseType.easeInOutBounce: return t < 0.5f ? (1f - Bounce(1f - 2f * t)) / 2f : (1f + Bounce(2f * t - 1f)) / 2f;
			case EaseType.easeInOutElastic:
				float c = 2f * Mathf.PI / 4.5f;
				return t == 0 || t == 1 ? t : t < 0.5f ? -(Mathf.Pow(2f, 20f * t - 10f) * Mathf.Sin((20f * t - 11.125f) * c)) / 2f : Mathf.Pow(2f, -20f * t + 10f) * Mathf.Sin((20f * t - 11.125f) * c) / 2f + 1f;
		}
		return t;
	}

	static float Bounce(float t)
	{
		if (t < 1f / 2.75f) return 7.5625f * t * t;
		if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
		if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
		t -= 2.625f / 2.75f;
		return 7.5625f * t * t + 0.984375f;
	}
}

/// <summary>A named path of nodes, set on the object in the level setup.</summary>
public class iTweenPath : MonoBehaviour
{
	static Dictionary<string, iTweenPath> paths = new Dictionary<string, iTweenPath>();
	public string pathName = "";
	public List<Vector3> nodes = new List<Vector3>();

	void OnEnable() { paths[pathName] = this; }

	public static Vector3[] GetPath(string name)
	{
		iTweenPath p;
		return paths.TryGetValue(name, out p) && p ? p.nodes.ToArray() : null;
	}
}
