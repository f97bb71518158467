/*
 * Passes trigger enter and exit events on to the SafeRegion component on this object's parent. It
 * does so only when the other collider's object carries a Player component, so other colliders are
 * ignored.
 */
using UnityEngine;

public class SafeRegionCollider : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider other) {
		Player p = (Player)other.gameObject.GetComponent(typeof(Player));
		if(p) {
			// This requires a parent transform. A parent without a SafeRegion is skipped silently.
			SafeRegion safeRegion = (SafeRegion)transform.parent.GetComponent(typeof(SafeRegion));
			if(safeRegion) {
				safeRegion.ColliderEnter(other);
			}
		}
	}

	void OnTriggerExit(Collider other) {
		Player p = (Player)other.gameObject.GetComponent(typeof(Player));
		if(p) {
			SafeRegion safeRegion = (SafeRegion)transform.parent.GetComponent(typeof(SafeRegion));
			if(safeRegion) {
				safeRegion.ColliderExit(other);
			}
		}
	}

}
