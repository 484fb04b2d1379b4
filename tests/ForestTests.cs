/*
 * Checks level 5, the forest, whose landmarks and pages are spawned copies found by name. The
 * tests cover the layout, hardcore lighting, page collection waking the stalker, sanity drain and
 * capture, the forced escape, and the points of interest. Landed and Drain set up the stalker and
 * measure how much sanity it costs by distance.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ForestTests
{
	/// <summary>
	/// Keeps only spawned copies: names starting with the prefix and ending in "(Clone)", so the
	/// scene's originals are left out.
	/// </summary>
	static GameObject[] Named(string prefix) { return Engine.Scene.Where(g => g.name.StartsWith(prefix) && g.name.EndsWith("(Clone)")).ToArray(); }

	static PlayerScript View() { return Play.Get<PlayerScript>("FPS/Main Camera"); }

	/// <summary>
	/// Stands 3 units on -z from the page, then looks at and clicks it by the path parent/page, one
	/// level deep.
	/// </summary>
	static void TakePage(GameObject page)
	{
		Vector3 at = page.transform.position;
		Play.Find("FPS").transform.position = at + new Vector3(0, 0, -3);
		Play.Do("look " + page.transform.parent.name + "/" + page.name, "click " + page.transform.parent.name + "/" + page.name);
	}

	[Fact]
	public void TheForestIsLaidOutWithItsLandmarksPagesAndThePlayerAtASpawn()
	{
		Play.Behind(5);
		Play.Do("wait 1");
		// Two large landmarks, one of them the info centre, and 6 small ones make 8, each holding
		// one of the 8 pages.
		GameObject[] large = Named("Landmark_L_");
		Assert.Equal(2, large.Length);
		Assert.Contains(large, g => g.name == "Landmark_L_InfoCentre(Clone)");
		Assert.Equal(6, Named("Landmark_S_").Length);
		Assert.Equal(8, Named("Page").Length);
		Assert.All(Named("Page"), p => Assert.StartsWith("Landmark_", p.transform.parent.name));
		// The player spawns at x 280 or 320.
		Assert.Contains(Play.Find("FPS").transform.position.x, new[] { 280f, 320f });
		Assert.Equal(ObjectiveManager.objectives.FINDCLUES, ObjectiveManager.objective);
		Assert.True(Play.Get<inventory_player_flashlight>("FPS/Main Camera/Player Flashlight").isOn());
		// All 8 landmarks join the dynamic cull group, and 8 entries cull at 100.
		Assert.Equal(8, DistanceCull.dynamicCullGroup.Count(g => g != null && g.name.StartsWith("Landmark_")));
		Assert.Equal(8, DistanceCull.dynamicCullDistance.Count(d => d == 100f));
		Assert.NotEmpty(Named("Landmark_S_")[0].GetComponentsInChildren<Light>());
	}

	[Fact]
	public void InHardcoreTheLandmarksLoseTheirLights()
	{
		// With a pref name, Behind first sets Hardcore to 1 in the opening level, then starts
		// level 5 in the same prefs folder.
		Play.Behind(5, "Hardcore");
		Play.Do("wait 1");
		// The prefix "Landmark_" matches both sizes, so 8.
		Assert.Equal(8, Named("Landmark_").Length);
		Assert.All(Named("Landmark_"), l => Assert.Empty(l.GetComponentsInChildren<Light>()));
		Assert.NotNull(Play.Get<Light>("Sun"));
		inventory_player_flashlight torch = Play.Get<inventory_player_flashlight>("FPS/Main Camera/Player Flashlight");
		Assert.True(torch.isOn());
		Play.Do("wait 3");
		Assert.True(torch.fBatteryLife < 100f);
		// The HUD bar's x scale tracks the battery: at 97 it would be 0.97, to three decimals.
		Assert.Equal(torch.fBatteryLife / 100f, Play.Find("BatteryLife").transform.localScale.x, 3);
	}

	[Fact]
	public void PagesCountAndTheFirstClosesTheGateAndWakesTheStalker()
	{
		Play.Behind(5);
		Play.Do("wait 1");
		GameObject[] pages = Named("Page");
		SlenderMan slender = Play.Get<SlenderMan>("SlenderMan");
		Assert.False(slender.enabled);
		TakePage(pages[0]);
		Assert.Equal(1, View().progress);
		Assert.Equal("1 of 8 Pages Collected", Play.Text("lower_center"));
		Assert.Equal(ObjectiveManager.objectives.FINDPAGES, ObjectiveManager.objective);
		Assert.True(Play.Find("Forest Gate").activeSelf);
		Assert.False(Play.Find("Forest Fence").activeSelf);
		Assert.False(slender.enabled);
		// The stalker stays off after the first page and wakes 31 seconds later.
		Play.Do("wait 31");
		Assert.True(slender.enabled);
	}

	/// <summary>
	/// Enables the stalker, makes it pick a place at once with CalculateMove(2) and gives it 2
	/// seconds to arrive.
	/// </summary>
	static SlenderMan Landed()
	{
		Play.Behind(5);
		Play.Do("wait 1");
		SlenderMan slender = Play.Get<SlenderMan>("SlenderMan");
		slender.isEnabled(true);
		slender.CalculateMove(2);
		Play.Do("wait 2");
		return slender;
	}

	/// <summary>
	/// Places the stalker the given distance along +z from the player and looks at it. Sanity is
	/// reset to 100 after 0.1 seconds, so the loss returned is for exactly one second of watching.
	/// </summary>
	static float Drain(SlenderMan slender, float distance)
	{
		slender.transform.position = Play.Find("FPS").transform.position + new Vector3(0, 0, distance);
		Play.Do("look SlenderMan", "wait 0.1");
		View().Sanity = 100;
		Play.Do("wait 1");
		return 100 - View().Sanity;
	}

	[Fact]
	public void TheStalkerLandsOnTheRangeRingAndDrainsSanityByDistanceWhenSeen()
	{
		SlenderMan slender = Landed();
		PlayerScript view = View();
		Assert.True(slender.ported);
		float d = Vector3.Distance(slender.transform.position, Play.Find("FPS").transform.position);
		// The landing distance must lie between 0.7 times minrange and 1.42 times maxrange.
		Assert.InRange(d, view.minrange * 0.7f, view.maxrange * 1.42f);
		Assert.False(slender.isHidden());
		float near = Drain(slender, 8), far = Drain(slender, 25);
		Assert.True(near > far && far > 0);
		// With precision 1 the ratio of the drain at 8 to the drain at 18 must round to 2.0, that
		// is lie from 1.95 up to 2.05.
		Assert.Equal(2f, near / Drain(slender, 18), 1);
		// Switching the flashlight off with f lowers the drain at 8 units.
		Play.Do("key f", "wait 0.5");
		Assert.True(Drain(slender, 8) < near);
	}

	[Fact]
	public void WithinReachTheStalkerCatchesThePlayerWhoseSanityRunsOut()
	{
		SlenderMan slender = Landed();
		List<string> log = Play.Log();
		// Looking away at Lake for 25 seconds lets the stalker act unseen.
		Play.Do("look Lake", "wait 25");
		Vector3 at = slender.transform.position;
		// At 3.8 units it chases without catching and logs the dramatic sound; at 1.6 it catches,
		// and 4 seconds later the player has lost.
		Play.Do("move " + at.x + " 1 " + (at.z - 3.8f), "look SlenderMan", "wait 0.1");
		Assert.True(slender.chasing);
		Assert.False(View().caught);
		Assert.Contains("sound: Dramatic1 (FPS)", log);
		Play.Do("move " + at.x + " 1 " + (at.z - 1.6f), "look SlenderMan", "wait 0.1");
		Assert.True(View().caught);
		Play.Do("wait 4");
		Assert.True(View().lost);
	}

	[Fact]
	public void LosingAfterAllPagesForcesTheEscapeToTheFacility()
	{
		Play.Behind(5);
		Play.Do("wait 1");
		GameObject[] pages = Named("Page");
		TakePage(pages[0]);
		TakePage(pages[1]);
		// Taking the second page leaves no EnableSlender call pending on the first.
		Assert.False(pages[0].GetComponent<interaction_player_page>().IsInvoking("EnableSlender"));
		for (int i = 2; i < 8; i++) TakePage(pages[i]);
		Assert.Equal(8, View().progress);
		// After the eighth page the stalker stays off, yet 12 seconds later the player is caught.
		Assert.False(Play.Get<SlenderMan>("SlenderMan").enabled);
		Play.Do("wait 12");
		Assert.True(View().caught);
		// Steps up to 500 frames until caught clears; the escape then puts the player between z
		// 329 and 332 without losing.
		for (int i = 0; i < 500 && View().caught; i++) Engine.Step();
		Play.Do("wait 0.1");
		Assert.InRange(Play.Find("FPS").transform.position.z, 329f, 332f);
		Assert.False(View().lost);
		// Caught again while the escape runs: the run goes on, with no extra teleport.
		Vector3 running = Play.Find("FPS").transform.position;
		View().Sanity = 0;
		Play.Do("wait 0.1");
		Assert.InRange(Vector3.Distance(running, Play.Find("FPS").transform.position), 0f, 10f);
		Play.Do("wait 20");
		// After 20 more seconds level 6 is loaded.
		Assert.Equal(6, Application.loadedLevel);
	}

	[Fact]
	public void ThePointsOfInterestShowTheirTextOnceAndTheirSoundsLoop()
	{
		Play.Behind(5);
		// Reaching Slide unlocks an achievement and stores Slide as 1.
		Play.Do("wait 1", "goto Slide", "wait 0.1");
		Assert.StartsWith("Achievement Unlocked", Play.Text("upper_center"));
		Assert.Equal(1, PlayerPrefs.GetInt("Slide"));
		Play.Do("goto Swingset", "wait 0.1");
		Assert.StartsWith("I remember playing", Play.Text("lower_center"));
		// Clears the text, steps away and reaches Swingset again; the text must stay empty, as it
		// shows only once.
		Play.Get<TextMesh>("GUITextCam/lower_center").text = "";
		Play.Do("move 300 1 280", "goto Swingset", "wait 0.1");
		Assert.Equal("", Play.Text("lower_center"));
		AudioSource lake = Play.Get<AudioSource>("Lake");
		Assert.True(lake.loop && lake.isPlaying);
		Assert.True(Play.Get<AudioSource>("Campfire").isPlaying && Play.Get<AudioSource>("Flare").isPlaying);
	}
}
