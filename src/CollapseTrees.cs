/*
 * Makes the trees under this trigger fall the first time the player walks in, then turns the
 * trigger into a fire volume. Every child except the fire markers gets a coroutine that adds
 * physics and ramps up its drag. The first tree's coroutine also replaces this object's collider
 * with a new trigger box that carries a FireVolume copied from the scene's large volume.
 */
using UnityEngine;
using System.Collections;

public class CollapseTrees : MonoBehaviour 
{
	public FireVolume firevol;
	private bool triggered;
	private int runtimes = 0;
	
	void Start()
	{
		firevol = GameObject.Find("FireVolumeLarge").GetComponent<FireVolume>();
	}
	
	void OnTriggerEnter (Collider other)
	{
		if(other.gameObject == Game.values.player)
		{
			//Check to see if already ran Collapsing emitter, 
			if(triggered)
				return;
		
			//Need to do this because collapse emitter will fire multiple times
			triggered = true;
			
			//Make the trees fall
			foreach(Transform t in transform)
			{
				if(t.name == "Fire Medium" || t.name == "Fire Small")
				{
					continue;
				}
				else
				{
					// Only the first tree, while runtimes is still 0, gets init true, so the
					// collider and FireVolume swap happens once.
					if(runtimes == 0)
						StartCoroutine(Collapse(t, true));		
					else
						StartCoroutine(Collapse(t));
					
					runtimes++;
				}
			}
		}
	}
	
	IEnumerator Collapse(Transform t, bool init = false)
	{
		yield return null;
		
		t.gameObject.AddComponent<Rigidbody>();
		t.gameObject.AddComponent<TreeHitGround>();
		
		t.rigidbody.mass = 100f;
		t.rigidbody.velocity = new Vector3(0f, -1, 0f);
		t.rigidbody.constraints = RigidbodyConstraints.FreezeRotationY;
		
		StartCoroutine(Drag(t));
		
		if(init)
		{
			Destroy(collider);
			yield return null;
			
			BoxCollider col = gameObject.AddComponent<BoxCollider>();
			yield return null;
			
			col.isTrigger = true;
			yield return null;
			
			FireVolume vol = gameObject.AddComponent<FireVolume>();
			yield return null;

			vol.fire_texture = firevol.fire_texture;
			vol.alphaTickDown = firevol.alphaTickDown;
			vol.fireTickTime = firevol.fireTickTime;
			vol.fireDamage = firevol.fireDamage;
		}
	}
	
	IEnumerator Drag(Transform t)
	{
		// Drag rises by 0.05 each frame, so it reaches 100 after about 2000 frames and the fall
		// slows to a stop.
		while(t.rigidbody.drag < 100f)
		{
			t.rigidbody.drag += 0.05f;
			yield return null;
		}
	}
}
