// Stand-in for the Unity 4 engine's MonoBehaviour: coroutines and Invoke, run by Engine's loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class YieldInstruction { }
	public class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float s) { seconds = s; } }
	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
	}

	public class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal string method;
		internal IEnumerator root;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal float waitUntil = -1;
		internal object waitFor;
		internal bool done;
		internal int frame;
	}

	internal class Invocation { public MonoBehaviour owner; public string method; public float time, rate; }

	public class MonoBehaviour : Behaviour
	{

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }
		public Coroutine StartCoroutine(string method) { return StartCoroutine(method, null); }
		public Coroutine StartCoroutine(string method, object value)
		{
			var m = Engine.FindMethod(GetType(), method, value != null ? 1 : 0);
			return Engine.StartCoroutine(this, (IEnumerator)m.Invoke(this, value != null ? new[] { value } : null), method);
		}
		public void StopCoroutine(string method) { foreach (Coroutine c in Engine.coroutines.Where(c => c.owner == this && c.method == method)) c.done = true; }
		public void StopAllCoroutines() { foreach (Coroutine c in Engine.coroutines.Where(c => c.owner == this)) c.done = true; }

		public void Invoke(string method, float time) { Engine.invokes.Add(new Invocation { owner = this, method = method, time = Time.time + time, rate = -1 }); }
		public void InvokeRepeating(string method, float time, float rate) { Engine.invokes.Add(new Invocation { owner = this, method = method, time = Time.time + time, rate = rate }); }
		public void CancelInvoke() { Engine.invokes.RemoveAll(i => i.owner == this); }
		public void CancelInvoke(string method) { Engine.invokes.RemoveAll(i => i.owner == this && i.method == method); }
		public bool IsInvoking(string method) { return Engine.invokes.Any(i => i.owner == this && i.method == method); }

		public static void print(object message) { Debug.Log(message); }
	}
}
