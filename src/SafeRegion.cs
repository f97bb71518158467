/*
 * Counts the child colliders that currently touch the player through ColliderEnter and
 * ColliderExit. The player is marked safe in this region on entry and unsafe once the count drops
 * to zero. nearbyWaypoints are the patrol targets that enemies pick from.
 */
using UnityEngine;

public class SafeRegion : MonoBehaviour {
	
	public GameObject[] nearbyWaypoints;
	
	private int numChildrenCollision;
	
	
	// Use this for initialization
	void Start () {
		numChildrenCollision = 0;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void ColliderEnter (Collider other){
		numChildrenCollision++;
		if (numChildrenCollision > 0) {
			Player player = (Player) other.gameObject.GetComponent (typeof(Player));
			player.SetSafeRegion(this);
			Debug.Log ("is safe");
		}
	}
	
	public void ColliderExit (Collider other){
		numChildrenCollision--;
		// Overlapping children keep the player safe: with two touched, leaving one leaves a count
		// of 1 and nothing changes.
		if (numChildrenCollision <= 0) {
			Player player = (Player) other.gameObject.GetComponent (typeof(Player));
			player.SetSafeRegion(null);
			Debug.Log ("is not safe");
		}
	}
	
	void OnDrawGizmos() {
		Gizmos.matrix = Matrix4x4.identity;
		Gizmos.color = Color.magenta;
		if (nearbyWaypoints != null) {
			for (int i = 0; i < nearbyWaypoints.Length; i++) {
				Gizmos.DrawLine(transform.position, nearbyWaypoints[i].transform.position);
			}
		}
	}
}
