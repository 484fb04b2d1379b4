// Replacement (small, written from its callers) for the A* pathfinding asset: AstarPath builds a graph of its
// child nodes that see each other; Seeker finds the shortest path over it (A*) and calls back the next frame.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Pathfinding;

public enum PathLog { None, Normal }

public class AstarPath : MonoBehaviour
{
	public static AstarPath active;
	public PathLog logPathResults = PathLog.Normal;
	internal Vector3[] nodes = new Vector3[0];
	internal List<int>[] links = new List<int>[0];

	void Awake() { active = this; Scan(); }

	/// <summary>Takes every child of this object as a node and links the nodes that see each other.</summary>
	public void Scan()
	{
		nodes = GetComponentsInChildren<Transform>().Where(t => t != transform).Select(t => t.position).ToArray();
		links = new List<int>[nodes.Length];
		for (int i = 0; i < nodes.Length; i++)
		{
			links[i] = new List<int>();
			for (int j = 0; j < nodes.Length; j++)
				if (i != j && !Blocked(nodes[i], nodes[j])) links[i].Add(j);
		}
	}

	static bool Blocked(Vector3 a, Vector3 b)
	{
		RaycastHit hit;
		return Physics.Linecast(a, b, out hit) && !hit.collider.isTrigger && !(hit.collider is CharacterController);
	}

	internal int Nearest(Vector3 p)
	{
		int best = -1;
		for (int i = 0; i < nodes.Length; i++) if (best < 0 || (nodes[i] - p).sqrMagnitude < (nodes[best] - p).sqrMagnitude) best = i;
		return best;
	}

	/// <summary>A* over the node graph; null when the goal can't be reached.</summary>
	internal List<int> Search(int start, int goal)
	{
		var cost = new Dictionary<int, float> { { start, 0f } };
		var from = new Dictionary<int, int>();
		var open = new List<int> { start };
		while (open.Count > 0)
		{
			int cur = open.OrderBy(n => cost[n] + Vector3.Distance(nodes[n], nodes[goal])).First();
			if (cur == goal)
			{
				var path = new List<int> { cur };
				while (from.ContainsKey(cur)) { cur = from[cur]; path.Insert(0, cur); }
				return path;
			}
			open.Remove(cur);
			foreach (int next in links[cur])
			{
				float c = cost[cur] + Vector3.Distance(nodes[cur], nodes[next]);
				float old;
				if (cost.TryGetValue(next, out old) && old <= c) continue;
				cost[next] = c; from[next] = cur;
				if (!open.Contains(next)) open.Add(next);
			}
		}
		return null;
	}
}

public class Seeker : MonoBehaviour
{
	Path pending;
	OnPathDelegate callback;

	/// <summary>Searches from start to end; the callback gets the path on the next frame.</summary>
	public Path StartPath(Vector3 start, Vector3 end, OnPathDelegate callback)
	{
		Path p = new Path();
		AstarPath graph = AstarPath.active;
		int a = graph != null ? graph.Nearest(start) : -1, b = graph != null ? graph.Nearest(end) : -1;
		List<int> route = a >= 0 && b >= 0 ? graph.Search(a, b) : null;
		if (route == null) p.error = true;
		else
		{
			var points = new List<Vector3> { start };
			points.AddRange(route.Select(i => graph.nodes[i]));
			points.Add(end);
			p.vectorPath = points.ToArray();
		}
		if (graph != null && graph.logPathResults != PathLog.None) Debug.Log("Path " + (p.error ? "failed" : "found with " + p.vectorPath.Length + " points"));
		pending = p;
		this.callback = callback;
		return p;
	}

	void Update()
	{
		if (pending == null) return;
		Path p = pending;
		pending = null;
		callback(p);
	}
}

namespace Pathfinding
{
	public delegate void OnPathDelegate(Path p);

	public class Path
	{
		public bool error;
		public Vector3[] vectorPath = new Vector3[0];
	}
}
