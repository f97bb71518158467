/*
 * In the editor, draws yellow wireframes of the box and sphere colliders on this object's direct
 * children, each in its child's own space.
 */
using UnityEngine;

public class DrawCollisionGizmos: MonoBehaviour{
	
	void OnDrawGizmos() {

		foreach (Transform child in transform) {

			// The cast that does not match gives null, which the draw methods skip.
			DrawBoxCollider (child.collider as BoxCollider);
			DrawSphereCollider (child.collider as SphereCollider);
		}
	}
	
	void DrawBoxCollider(BoxCollider box) {
		if (box) {
			Gizmos.color = Color.yellow;
			Gizmos.matrix = box.transform.localToWorldMatrix;
			Gizmos.DrawWireCube(box.center, box.size);
		}
	}
	
	void DrawSphereCollider(SphereCollider sphere) {
		if (sphere) {
			Gizmos.color = Color.yellow;
			Gizmos.matrix = sphere.transform.localToWorldMatrix;
			Gizmos.DrawWireSphere(sphere.center, sphere.radius);
		}
	}
}
