/*
 * Swings the gate to 40 degrees and removes this trigger when the player enters carrying the
 * flashlight; without the flashlight nothing happens.
 */
using UnityEngine;

public class OpenGate : MonoBehaviour {
 	public Transform gate;

    void OnTriggerEnter(Collider other){
 		if(other.gameObject == Game.values.player && inventory_player_manager.HasItem("Flashlight"))
		{
			gate.rotation = Quaternion.Euler(0,40,0);
            gameObject.SetActive(false);
		}
    }

}
