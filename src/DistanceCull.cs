using UnityEngine;

/// <summary>
/// The objects spawned at runtime that are culled by distance, with the distance of each; filled by
/// SpawnController.
/// </summary>
public static class DistanceCull
{
	public static GameObject[] dynamicCullGroup;
	public static float[] dynamicCullDistance;
}
