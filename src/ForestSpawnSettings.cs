/*
 * Holds only an inspector-assigned gate object and has no behaviour of its own.
 */
using UnityEngine;

public class ForestSpawnSettings : MonoBehaviour {
	
	public GameObject gate;
}
