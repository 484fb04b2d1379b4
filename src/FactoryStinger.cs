/*
 * Every half second while its renderer is visible, casts a ray of up to 100 units from the start
 * position toward the player; if the first hit is the "FPS" collider, it plays the distance sound
 * and destroys this object.
 */
using UnityEngine;

public class FactoryStinger : MonoBehaviour {
	
	Vector3 pos;
	Vector3 ppos;
	
	void Start () {
		// The ray origin is fixed here, so later movement of this object does not change it.
		pos = transform.position;
		
		InvokeRepeating("PlayStinger", 0.5f, 0.5f);
	}
	
	void PlayStinger () {
		if (renderer.isVisible) {
			ppos = Game.values.player.transform.position;
			RaycastHit hit = new RaycastHit();
			if (Physics.Raycast(pos, ppos - pos, out hit, 100)) {
				
				if (hit.collider.name == "FPS") {
					Game.values.audioEngine.distance.Play(1,null,"",500);
					Destroy(gameObject);
				}
			}
		}
	}
}
