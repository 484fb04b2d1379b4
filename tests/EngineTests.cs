using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class EngineTests
{
	class Order : MonoBehaviour
	{
		public List<string> calls = new List<string>();
		public float resumed = -1;
		void Start() { calls.Add("Start"); StartCoroutine(Wait()); }
		void Update() { calls.Add("Update"); }
		IEnumerator Wait() { yield return new WaitForSeconds(1f); resumed = Time.time; }
	}

	[Fact]
	public void StartRunsBeforeTheFirstUpdateAndWaitForSecondsCountsScaledTime()
	{
		Play.Start(0);
		Time.timeScale = 0.5f;
		Order o = new GameObject("probe").AddComponent<Order>();
		Engine.Run(1.5f);
		Assert.Equal("Start", o.calls[0]);
		Assert.Equal("Update", o.calls[1]);
		Assert.Equal(-1, o.resumed);
		Engine.Run(0.6f);
		Assert.InRange(o.resumed, 1f, 1.02f);
	}

	[Fact]
	public void FindSeesActiveObjectsOnlyAndDestroyedObjectsCompareToNull()
	{
		Play.Start(3);
		Engine.Step();
		Assert.Null(GameObject.Find("Stage Menu"));
		Assert.NotNull(Play.Find("Stage Menu"));
		Assert.NotNull(GameObject.Find("Main Menu/Button - Start"));
		DebugScript console = DebugScript.DebugConsole;
		Application.LoadLevel(3);
		Engine.Step();
		Assert.True(console == null);
		Assert.NotNull(DebugScript.DebugConsole);
	}

	[Fact]
	public void LoadLevelKeepsTheObjectsMarkedDontDestroyOnLoad()
	{
		Play.Start(3);
		Engine.Step();
		GameObject loader = GameObject.Find("Loader");
		Assert.NotNull(loader.GetComponent<LoadingScreen>());
		Application.LoadLevel(3);
		Engine.Run(0.1f);
		Assert.Same(loader, GameObject.Find("Loader"));
		Assert.Single(Object.FindObjectsOfType(typeof(LoadingScreen)));
	}
}
