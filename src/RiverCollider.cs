/*
 * Water trigger: a Player entering starts swimming and leaving stops it, while an enemy entering
 * is paused, with no matching change on exit.
 */
using UnityEngine;

public class RiverCollider : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter (Collider other){
		Player player = (Player) other.gameObject.GetComponent(typeof(Player));
		if (player) {
			player.EnterWater();
		}
		
		EnemyControlSM enemy = (EnemyControlSM) other.gameObject.GetComponent(typeof(EnemyControlSM));
		if (enemy) {
			enemy.Pause ();
		}
	}
	
	void OnTriggerExit (Collider other){
		Player player = (Player) other.gameObject.GetComponent(typeof(Player));
		if (player) {
			player.ExitWater();
		}
	}
}
