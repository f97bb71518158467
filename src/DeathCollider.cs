/*
 * Kills the parent object's Player when a collider tagged Enemy enters this trigger.
 */
using UnityEngine;

public class DeathCollider : MonoBehaviour {

	Player player;
	// Use this for initialization
	void Start () {
		player = (Player) transform.parent.gameObject.GetComponent (typeof(Player));
	}
	
	void OnTriggerEnter (Collider other){
		if (other.tag == "Enemy") {
			player.Die ();
		}
	}
}
