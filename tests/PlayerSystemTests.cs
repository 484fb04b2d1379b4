/*
 * Exercises the player's systems: highlighting and clicking tagged objects, key breakage in the
 * inventory, the flashlight's battery and beam modes, crouching, progress-driven ranges and fog,
 * sanity effects, the audio buses and footsteps, and small scene helpers. House() starts level 4
 * and waits 4.5 s before the test acts. Other tests start level 5 directly or clear the inventory.
 * Most checks read component fields after timed waits, so they depend on the game's rates and
 * durations as much as on its logic.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayerSystemTests
{
	static void House() { Play.Behind(4); Play.Do("wait 4.5"); }

	[Fact]
	public void LookingAtATaggedObjectInReachHighlightsItAndTheButtonClicksIt()
	{
		House();
		Vector3 at = Play.Find("Flashlight").transform.position;
		// From 6 units away the object is out of reach, so it gets no highlight component and the
		// click picks nothing up.
		Play.Do("move " + at.x + " 1 " + (at.z - 6), "look Flashlight", "click Flashlight");
		Assert.Null(Play.Get<HighlightableObject>("Flashlight"));
		Assert.False(inventory_player_manager.HasItem("Flashlight"));
		// At 3 units but untagged, the click must still fail, so both reach and the tag are
		// required.
		Play.Find("Flashlight").tag = "Untagged";
		Play.Do("move " + at.x + " 1 " + (at.z - 3), "look Flashlight", "click Flashlight");
		Assert.False(inventory_player_manager.HasItem("Flashlight"));
		Play.Find("Flashlight").tag = "Flashlight";
		Play.Do("wait 0.1");
		Assert.True(Play.Get<HighlightableObject>("Flashlight").highlighted);
		Assert.True(Highlighting.initialized);
		Play.Do("click Flashlight");
		Assert.True(inventory_player_manager.HasItem("Flashlight"));
	}

	[Fact]
	public void TheInventoryCountsAndRemovesItemsAndAUsedKeyBreaksOneTimeInSix()
	{
		Play.ClearInventory();
		// A fixed seed makes the run repeatable. At one break in six, 600 uses give about 100
		// breaks, and 70 to 130 allows for spread.
		Random.seed = 7;
		int broken = 0;
		for (int i = 0; i < 600; i++)
		{
			inventory_player_manager.AddItem("Key");
			// A key that is still held after use did not break, so it is removed and the next pass
			// starts with none.
			inventory_player_manager.UseItem("Key");
			if (!inventory_player_manager.HasItem("Key")) broken++;
			else inventory_player_manager.RemoveItem("Key");
		}
		Assert.InRange(broken, 70, 130);
	}

	[Fact]
	public void TheFlashlightNeedsItsItemAndInHardcoreItsBatteryDrainsDimsAndDies()
	{
		House();
		inventory_player_flashlight torch = Play.Get<inventory_player_flashlight>("FPS/Main Camera/Player Flashlight");
		Play.Do("key f");
		Assert.Equal("You don't have a flashlight", Play.Text("lower_center"));
		PlayerPrefs.SetInt("Hardcore", 1);
		inventory_player_manager.AddItem("Flashlight");
		// With 52 units and Hardcore on, the battery must read 48 after 7.1 s, and the light must
		// already be dimmer than 1.
		torch.fBatteryLife = 52;
		Play.Do("key f", "wait 0.5");
		Assert.True(torch.isOn());
		Assert.True(Play.Get<vp_FPSPlayer>("FPS").weaponRaised);
		Assert.Equal(1f, torch.light.intensity);
		// e narrows the beam to 15 degrees with range 250; q restores 50 degrees with range 150.
		Play.Do("key e");
		Assert.True(torch.isLined());
		Assert.Equal(15f, torch.light.spotAngle);
		Assert.Equal(250f, torch.light.range);
		Play.Do("key q");
		Assert.False(torch.isLined());
		Assert.Equal(50f, torch.light.spotAngle);
		Assert.Equal(150f, torch.light.range);
		Play.Do("wait 7.1");
		Assert.Equal(48f, torch.fBatteryLife);
		Assert.True(torch.light.intensity < 1f);
		// With 1 unit left, the battery reaches 0 within 2.1 s and the torch switches off.
		torch.fBatteryLife = 1;
		Play.Do("wait 2.1");
		Assert.False(torch.isOn());
		Assert.Equal(0f, torch.fBatteryLife);
		Play.Do("wait 0.5", "key f");
		Assert.Equal("Your flashlight is dead", Play.Text("lower_center"));
		// Clearing the row shows that the later press prints the message again, rather than it
		// being left over.
		Play.Get<TextMesh>("GUITextCam/lower_center").text = "";
		Play.Do("wait 4", "key f");
		Assert.Equal("Your flashlight is dead", Play.Text("lower_center"));
		Play.Do("key e");
		Assert.False(torch.isLined());
	}

	[Fact]
	public void CrouchingLowersAndSlowsThePlayer()
	{
		House();
		Transform player = Play.Find("FPS").transform;
		float standing = Play.Find("FPS/Main Camera").transform.position.y, z = player.position.z;
		Play.Do("hold w 1");
		float walked = player.position.z - z;
		z = player.position.z;
		Play.Do("hold left ctrl+w 1");
		// Walking while crouched must cover 40 to 60 percent of the distance walked standing over
		// the same 1 s hold.
		Assert.InRange(player.position.z - z, walked * 0.4f, walked * 0.6f);
		Play.Do("hold left ctrl 0.5");
		Assert.True(Play.Find("FPS/Main Camera").transform.position.y < standing - 0.4f);
		Play.Do("wait 0.1");
		// 0.1 s after ctrl is released, the camera must be back at standing height to two
		// decimals.
		Assert.Equal(standing, Play.Find("FPS/Main Camera").transform.position.y, 2);
	}

	[Fact]
	public void ProgressShrinksTheRangesThickensTheFogAndBeingCaughtLoses()
	{
		Play.Behind(5);
		PlayerScript view = Play.Get<PlayerScript>("FPS/Main Camera");
		Play.Do("wait 0.1");
		float fog = RenderSettings.fogDensity;
		view.ProgressChange(1, 99);
		// At progress 1 the max range drops by a twelfth of 100, to about 91.67, and the min range
		// reads 70.
		Assert.Equal(100f - 100f / 12f, view.maxrange, 2);
		Assert.Equal(70f, view.minrange, 2);
		// After progress 8 the min range must bottom out at 15 with a fog target of 0.1. One
		// second later the real density has risen by only 0.01, so the fog eases toward its
		// target.
		for (int i = 2; i <= 8; i++) view.ProgressChange(i, 99);
		Assert.Equal(15f, view.minrange);
		Assert.Equal(0.1f, Play.Get<DenserFog>("Intro").targetfog, 3);
		Play.Do("wait 1");
		Assert.Equal(fog + 0.01f, RenderSettings.fogDensity, 3);
		// At progress 0, zero sanity must end the game within 0.1 s.
		view.progress = 0;
		view.Sanity = 0;
		Play.Do("wait 0.1");
		Assert.True(view.lost);
	}

	[Fact]
	public void LowSanityGlitchesTheScreenAndRaisesTheSanitySounds()
	{
		Play.Behind(5);
		PlayerScript view = Play.Get<PlayerScript>("FPS/Main Camera");
		NoiseEffect noise = Play.Get<NoiseEffect>("GUICrossCam");
		float calm = noise.grainIntensityMax;
		Play.Do("wait 1");
		Assert.Equal(calm, noise.grainIntensityMax);
		view.Sanity = 5;
		Play.Do("wait 1");
		AudioEngine sound = Play.Get<AudioEngine>("Intro");
		// At sanity 5 the san3 channel must be above half volume, and the grain maximum must have
		// moved off its calm value.
		Assert.True(sound.san3.Volume() > 0.5f);
		Assert.NotEqual(calm, noise.grainIntensityMax);
	}

	[Fact]
	public void ABusPlaysOnItsTargetReusesVoicesAndTheFootstepsFollowTheGround()
	{
		House();
		AudioEngine sound = Play.Get<AudioEngine>("Intro");
		GameObject target = new GameObject("Speaker");
		// Playing on a fresh object must give it an AudioSource. Playing again after the clip ends
		// reuses that source, so exactly one remains.
		sound.hurt.Play(0.5f, target);
		AudioSource source = target.GetComponent<AudioSource>();
		Assert.Equal("Hurt1", source.clip.name);
		Assert.InRange(source.pitch, 1f, 1.1f);
		Assert.True(sound.hurt.isPlaying());
		Play.Do("wait 0.5");
		Assert.False(sound.hurt.isPlaying());
		sound.hurt.Play(0.5f, target);
		Assert.Single(target.GetComponents<AudioSource>());
		// Once its clip is over, the channel that another container takes is no longer the first's.
		Play.Do("wait 0.5");
		sound.camwind.Play(1f, target);
		Assert.False(sound.hurt.isPlaying());
		sound.hurt.Stop();
		Assert.True(sound.camwind.isPlaying());
		// A crossfade fades out every other channel of the bus, down to silence.
		sound.music1.Play();
		Play.Do("wait 5");
		sound.music2.Play();
		Play.Do("wait 0.5");
		// music3 starts 0.5 s after music2; 5 s later both earlier tracks must be silent.
		sound.music3.Play();
		Play.Do("wait 5");
		Assert.False(sound.music1.isPlaying());
		Assert.False(sound.music2.isPlaying());
		Assert.True(sound.music3.isPlaying());
		List<string> log = Play.Log();
		Play.Do("hold w 1.1");
		// On the starting ground, 1.1 s of walking gives three Dirt1 steps. At x 30 the clips
		// change: two Walk1 steps in 0.6 s, then three Run1 steps in 0.6 s of sprinting.
		Assert.Equal(3, log.FindAll(l => l == "sound: Dirt1 (FPS)").Count);
		Play.Do("move 30 1 0", "hold w 0.6", "hold w+left shift 0.6");
		Assert.Equal(2, log.FindAll(l => l == "sound: Walk1 (FPS)").Count);
		Assert.Equal(3, log.FindAll(l => l == "sound: Run1 (FPS)").Count);
		Play.Do("move 0 20 0");
		Assert.Equal("Terrain", Play.Get<vp_FPSPlayer>("FPS").surface.name);
	}

	[Fact]
	public void TheHelpersDustScrollingNodesAndTheTooLongTimerDoTheirWork()
	{
		Play.Behind(5);
		Play.Do("wait 0.5");
		Assert.All(Play.Find("Pathing Network").GetComponentsInChildren<MeshRenderer>(), r => Assert.False(r.enabled));
		Assert.NotEqual(Vector2.zero, Play.Find("Lake").renderer.material.mainTextureOffset);
		PlayerScript view = Play.Get<PlayerScript>("FPS/Main Camera");
		Assert.Equal(view.transform.position, Play.Find("Dust").transform.position);
		view.ProgressChange(2, 99);
		// At progress 2 the dust alpha is 0.0625 + 2 × 0.045 = 0.1525.
		Assert.Equal(0.0625f + 2 * 0.045f, Play.Get<ParticleSystem>("Dust").startColor.a, 3);
		// A toolongtimer of 1 must, within 0.1 s, enable SlenderMan and set level to 1.
		view.toolongtimer = 1;
		Play.Do("wait 0.1");
		Assert.True(Play.Get<SlenderMan>("SlenderMan").enabled);
		Assert.Equal(1, view.level);
	}

	[Fact]
	public void TheLightBlendFollowsThePlayersDistance()
	{
		Play.Behind(4);
		Light sun = Play.Get<Light>("Sun");
		Play.Do("wait 0.5");
		Assert.Equal(1f, sun.intensity, 2);
		// Moving out to z 55 must drop the sun below half intensity.
		Play.Do("move 0 1 15", "wait 0.2", "move 0 1 55", "wait 0.2");
		Assert.True(sun.intensity < 0.5f);
	}
}
