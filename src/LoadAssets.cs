using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using static DebugScript;

/// <summary>
/// Turns on every inactive child of "Level Design" one per frame, then every disabled Behaviour in
/// the scene.
/// </summary>
public class LoadAssets : MonoBehaviour
{
	// Private variables
	private int i;

	void Awake()
	{
		Transform assets = GameObject.Find("Level Design").transform;
		DebugConsole.Print(assets.GetChildCount());
		StartCoroutine(EnableAllAssets(assets));
	}
	
	// Enables all inactive objects in the map, which effectively loads the scripts
	private IEnumerator EnableAllAssets(Transform ld)
	{
		// i advances only when the child is active, so each inactive child is retried until
		// activation holds.
		while (i < ld.GetChildCount())
		{
			
			if (ld.GetChild(i).gameObject.activeSelf)
			{
				i++;
				DebugConsole.Print("Assets Percentage Loaded: " + (i/(float)ld.GetChildCount())*100);
				
				// LoadScripts stops this coroutine and resets i, so the child pass ends here.
				if (i >= ld.GetChildCount())
				{
					LoadScripts();
				}
				
				yield return null;
			}
			else
			{
				yield return StartCoroutine(EnableAsset(ld.GetChild(i).gameObject));	
			}
		}
	}
	
	private IEnumerator EnableAsset(GameObject gameObj)
	{
		while (gameObj.activeSelf == false)
		{
			gameObj.SetActive(true);
			yield return null;
		}
	}
	
	// Find all scripts in the scene
	private void LoadScripts()
	{
		StopAllCoroutines();
		i = 0;
		
		// The Behaviour list is taken once the children are active, so their components are
		// included.
		Behaviour[] scripts = FindSceneObjectsOfType(typeof(Behaviour)) as Behaviour[];
		StartCoroutine(EnableAllScripts(scripts));
	}
	
	// Goes through all the scripts present
	private IEnumerator EnableAllScripts(Behaviour[] scripts)
	{
		while (i < scripts.Length)
		{
			if (scripts[i].enabled)
			{
				i++;
				
				DebugConsole.Print("Scripts Percentage Loaded: " + (i/(float)scripts.Length)*100);
				yield return null;
			}
			else
			{
				yield return StartCoroutine(EnableScript(scripts[i]));	
			}
		}
	}
	
	private IEnumerator EnableScript(Behaviour script)
	{
		while (script.enabled == false)
		{
			DebugConsole.Print("Loading" + script.name);
			
			script.enabled = true;
			yield return null;
		}
	}
}
