/*
 * Steers its CharacterController each physics step straight toward target at a fixed speed until
 * within range, then stops moving horizontally and raises arrived.
 */
using UnityEngine;

public class AgentChaser : MonoBehaviour {

	public GameObject target;
	public float range = 10f;
	public float speed = 8f;
	public bool arrived;
	private CharacterController controller;

	// Use this for initialization
	void Start () {
		controller = (CharacterController) GetComponent (typeof(CharacterController));	
	}
	
	void FixedUpdate () {
		Vector3 d = Vector3.zero;
		
		if (target != null) {
			float distToTarget = Vector3.Distance (transform.position, target.transform.position);
			if (distToTarget > range) {
				d = target.transform.position - transform.position;
				d.Normalize ();
			} else {
				arrived = true;
			}
		}
		// Airborne steps replace the vertical component with -10, so at speed 8 the body sinks 80
		// units per second.
		if (!controller.isGrounded) {
			d.y = -10f;
		}
		
		controller.Move (d * speed * Time.fixedDeltaTime);
	}
	
	private void SetTarget(GameObject target, float range) {
		this.target = target;
		this.range = range;
		this.arrived = false;
	}
}
