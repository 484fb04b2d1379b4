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
	private int loaded;

	void Awake()
	{
		Transform assets = GameObject.Find("Level Design").transform;
		DebugConsole.Print(assets.GetChildCount());
		StartCoroutine(EnableAllAssets(assets));
	}
	
	// Enables all inactive objects in the map, which effectively loads the scripts
	private IEnumerator EnableAllAssets(Transform levelDesign)
	{
		// loaded advances only when the child is active, so each inactive child is retried until
		// activation holds.
		while (loaded < levelDesign.GetChildCount())
		{
			
			if (levelDesign.GetChild(loaded).gameObject.activeSelf)
			{
				loaded++;
				DebugConsole.Print("Assets Percentage Loaded: " + (loaded/(float)levelDesign.GetChildCount())*100);
				
				// LoadScripts stops this coroutine and resets loaded, so the child pass ends here.
				if (loaded >= levelDesign.GetChildCount())
				{
					LoadScripts();
				}
				
				yield return null;
			}
			else
			{
				yield return StartCoroutine(EnableAsset(levelDesign.GetChild(loaded).gameObject));	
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
		loaded = 0;
		
		// The Behaviour list is taken once the children are active, so their components are
		// included.
		Behaviour[] scripts = FindSceneObjectsOfType(typeof(Behaviour)) as Behaviour[];
		StartCoroutine(EnableAllScripts(scripts));
	}
	
	// Goes through all the scripts present
	private IEnumerator EnableAllScripts(Behaviour[] scripts)
	{
		while (loaded < scripts.Length)
		{
			if (scripts[loaded].enabled)
			{
				loaded++;
				
				DebugConsole.Print("Scripts Percentage Loaded: " + (loaded/(float)scripts.Length)*100);
				yield return null;
			}
			else
			{
				yield return StartCoroutine(EnableScript(scripts[loaded]));	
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
