/*
 * Marks a navigation node. Its outgoing links form the graph that WaypointMap searches, and the
 * links are drawn as editor gizmos.
 */
using UnityEngine;

public class Waypoint : MonoBehaviour {

	/// <summary>
	/// These are one-way edges. The path search follows only this waypoint's own list, so a two-way
	/// connection must be listed on both ends.
	/// </summary>
	public GameObject[] links;
	/// <summary>
	/// WaypointMap assigns this at startup as the index into its waypoint array.
	/// </summary>
	[System.NonSerialized]
	public int id;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnDrawGizmos() {
		Gizmos.color = Color.blue;
		Gizmos.matrix = transform.localToWorldMatrix;
		Gizmos.DrawSphere(Vector3.zero, 3f);
		Gizmos.matrix = Matrix4x4.identity;

		if(links != null) {
			for(int i = 0; i < links.Length; i++) {
				Gizmos.DrawLine(transform.position, links[i].transform.position);
			}
		}
	}
}
