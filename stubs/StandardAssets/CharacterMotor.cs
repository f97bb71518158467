// Stand-in for the first-person controller's motor, with only the members Player.cs and
// FPSInputController use: it walks its CharacterController on the ground and has no jump.
using UnityEngine;

public class CharacterMotorMovement {
	public float maxForwardSpeed = 6f;
	public float maxSidewaysSpeed = 6f;
	public float maxBackwardsSpeed = 6f;
	public float maxGroundAcceleration = 30f;
	public float gravity = 10f;
	public Vector3 velocity;
}

public class CharacterMotorJumping {
	public bool enabled = true;
}

public class CharacterMotor : MonoBehaviour {

	public CharacterMotorMovement movement = new CharacterMotorMovement ();
	public CharacterMotorJumping jumping = new CharacterMotorJumping ();
	[System.NonSerialized]
	public Vector3 inputMoveDirection = Vector3.zero;
	/// <summary>
	/// Held only: there is no jump.
	/// </summary>
	[System.NonSerialized]
	public bool inputJump;
	private CharacterController controller;

	void Start () {
		controller = (CharacterController) GetComponent (typeof(CharacterController));
	}

	void FixedUpdate () {
		// The horizontal velocity turns toward the input by at most the acceleration, so a
		// velocity given through SetVelocity carries on and fades.
		Vector3 v = movement.velocity;
		Vector3 desired = inputMoveDirection * movement.maxForwardSpeed;
		Vector3 change = new Vector3 (desired.x - v.x, 0f, desired.z - v.z);
		float most = movement.maxGroundAcceleration * Time.fixedDeltaTime;
		if (change.magnitude > most) {
			change = change.normalized * most;
		}
		v = v + change;
		v.y -= movement.gravity * Time.fixedDeltaTime;
		controller.Move (v * Time.fixedDeltaTime);
		if (controller.isGrounded) {
			v.y = 0f;
		}
		movement.velocity = v;
	}

	public void SetVelocity (Vector3 velocity) {
		movement.velocity = velocity;
		gameObject.SendMessage ("OnExternalVelocity");
	}
}
