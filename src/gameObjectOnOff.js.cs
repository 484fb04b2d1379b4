/*
 * ToggleGameObjects calls SetActive(false) on each object in the gameObjects array.
 */
using UnityEngine;

public class gameObjectOnOff : MonoBehaviour
{
	public GameObject[] gameObjects;
	public void ToggleGameObjects(bool toggle)
	{
		foreach (GameObject listed in gameObjects)
		{
			listed.SetActive(false);
		}
	}
}
