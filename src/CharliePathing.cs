/*
 * Wanders this object back and forth along the node array with chained 8 s iTween moves, until
 * TrackPlayer switches it to chasing the player. Enabling schedules PathAround, which teleports to
 * a random node and starts the chain. Each tween's oncomplete calls PathNextNode again, and Update
 * restarts the chain after the game is unpaused.
 */
using UnityEngine;

public class CharliePathing : MonoBehaviour {
	public GameObject[] nodes;
	private int currentnode;
	private bool trackplayer;
	private bool paused = true;
	
	void OnEnable(){
		// OnEnable fires again on every enable; TrackPlayer cancels the fresh path it schedules.
		Invoke("PathAround", 1f);
	}
	
	
	private void PathAround(){
		currentnode = Random.Range(0, nodes.Length);
		transform.position = nodes[currentnode].transform.position;
		PathNextNode();
	}
	
	private void PathNextNode(){		
		// The step goes forward on a coin flip unless at the last node, otherwise back, and
		// forward only from node 0; at the last node it therefore always steps back.
		if(Random.value > 0.5f && currentnode < nodes.Length-1){
			currentnode++;
		}else if(currentnode > 0){
			currentnode--;
		}else{
			currentnode++;
		}
		
		// The name lets TrackPlayer cancel this tween with StopByName.
		iTween.MoveTo(gameObject, iTween.Hash("name", "CharliePath", "position", nodes[currentnode].transform, "time", 8, "oncomplete", "PathNextNode", "easetype", iTween.EaseType.linear));		
	}
	
	public void TrackPlayer(){
		iTween.StopByName("CharliePath");
		trackplayer = true;
		enabled = true;
		CancelInvoke("PathAround");
	}
	
	void Update(){
		// paused starts true, so the first unpaused Update also starts a PathNextNode chain.
		if(Game.values.controls.isPaused() && !trackplayer)
			paused = true;
		if(paused && !Game.values.controls.isPaused() && !trackplayer){
			paused = false;
			PathNextNode();
		}
		if(trackplayer){
			// The lerp factor is 3·deltaTime, so at 60 fps each frame closes about 5% of the
			// remaining gap to the player.
			transform.position = Vector3.Lerp(transform.position, Game.values.player.transform.position, 3 * Time.deltaTime);
		}
	}
}
