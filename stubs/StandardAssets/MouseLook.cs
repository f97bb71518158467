// Stand-in for the first-person controller's mouse look: it turns its object about y by the
// Mouse X axis times sensitivityX, in degrees.
using UnityEngine;

public class MouseLook : MonoBehaviour {

	public float sensitivityX = 1f;

	void Update () {
		transform.rotation = Quaternion.Euler (0f, Input.GetAxis ("Mouse X") * sensitivityX, 0f) * transform.rotation;
	}
}
