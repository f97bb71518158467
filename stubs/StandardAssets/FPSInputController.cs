// Stand-in for the first-person controller's input script: it steers the motor with the
// Horizontal and Vertical axes, relative to where its object faces.
using UnityEngine;

public class FPSInputController : MonoBehaviour {

	private CharacterMotor motor;

	void Start () {
		motor = (CharacterMotor) GetComponent (typeof(CharacterMotor));
	}

	void Update () {
		Vector3 input = new Vector3 (Input.GetAxis ("Horizontal"), 0f, Input.GetAxis ("Vertical"));
		motor.inputMoveDirection = transform.rotation * input;
	}
}
