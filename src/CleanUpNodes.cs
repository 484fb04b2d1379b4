/*
 * Hides every mesh renderer on this object and its children at start, leaving the objects active.
 */
using UnityEngine;

public class CleanUpNodes : MonoBehaviour
{
	private GameObject pathingNetwork;

	private void Start ()
	{
		MeshRenderer[] pathingNodes = transform.GetComponentsInChildren<MeshRenderer>();
		foreach (MeshRenderer renderer in pathingNodes)
		{
			renderer.enabled = false;
		}
	}
}
