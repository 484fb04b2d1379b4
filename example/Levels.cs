// The host's setups of the gameplay levels: the player rig, then what each level's scripts look up.
using System;
using UnityEngine;

public static partial class Setups
{
	static void RegisterLevels()
	{
		Engine.levels[4] = House;
		Engine.levels[5] = Forest;
		Engine.levels[6] = Facility;
		Engine.levels[7] = Flashback;
		Engine.levels[8] = Mountains;
	}

	/// <summary>A path network: AstarPath with a grid of nodes as its children.</summary>
	static GameObject Network(string name, float half)
	{
		GameObject net = Obj(name);
		for (float x = -half; x <= half; x += half / 3)
			for (float z = -half; z <= half; z += half / 3)
				Obj("Node", net.transform, new Vector3(x, 1, z));
		Add<AstarPath>(net);
		return net;
	}

	static void House()
	{
		GameObject logic = Rig<IntroAudio>(new Vector3(0, 1, 0));
		Add<DoorStates>(logic);
		Add<camera_effects_tween>(Obj("Light Settings", logic.transform), t => { t.activationDistance = 50; t.blendedLight = true; t.endingLight = 0.1f; });
	}

	static void Forest()
	{
		Rig<ForestAudio>(new Vector3(0, 1, 0));
		Network("Pathing Network", 60);
	}

	static void Facility()
	{
		GameObject logic = Rig<FacilityAudio>(new Vector3(0, 1, 0));
		Obj("Teleport", null, new Vector3(20, 1, 20));
		Add<camera_effects_tween>(Obj("Light Settings", logic.transform), t => { t.activationDistance = 50; t.blendedLight = true; t.endingLight = 0.1f; });
	}

	static void Flashback()
	{
		Rig<FlashbackAudio>(new Vector3(0, 1, 0));
	}

	static void Mountains()
	{
		Rig<MountainAudio>(new Vector3(0, 1, 0));
		Add<Credits>(Obj("Credits", null, new Vector3(0, 1, 200)), c => c.activationDistance = 30);
	}
}
