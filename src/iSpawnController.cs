/*
 * Places pickups at random. The Flashlight moves to the first shuffled Spawn-tagged marker and, in
 * the mountains level, the Key moves to the first shuffled Finish-tagged marker. Every marker is
 * then destroyed, and with no markers nothing moves.
 */
using UnityEngine;

public class iSpawnController : MonoBehaviour 
{
	void Start () 
	{
		SpawnFlashlight();

		if(Application.loadedLevel == GameManager.lvl_mountains)
		{
			SpawnKey();
		}
	}
	
	public static void SpawnFlashlight()
	{
		int i = 0;
		GameObject[] spawnArray = SpawnController.ShuffleArrayGameObject(GameObject.FindGameObjectsWithTag("Spawn"));
		
		foreach(GameObject spawn in spawnArray)
		{
			if(i == 0)
			{
				GameObject.Find("Flashlight").transform.position = spawn.transform.position;
				Destroy(spawn);
			}
			else
			{
				Destroy(spawn);
			}
			i++;
		}
	}

	public static void SpawnKey()
	{
		int i = 0;
		GameObject[] keyArray = SpawnController.ShuffleArrayGameObject(GameObject.FindGameObjectsWithTag("Finish"));
		
		foreach(GameObject keyPotential in keyArray)
		{
			if(i == 0)
			{
				GameObject.Find("Key").transform.position = keyPotential.transform.position;
				Destroy(keyPotential);
			}
			else
			{
				Destroy(keyPotential);
			}
			i++;
		}
	}
}
