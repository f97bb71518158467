/*
 * Holds player state and adjusts a CharacterMotor. On land, a click raises all move speeds to
 * boostSpeed for boostTime. In water, a click sets the motor's inputJump, and for strokeTime the
 * physics step adds strokeAccel upward, while a current drives the x velocity. EnterWater and
 * ExitWater swap gravity, speed, jumping, light and fog. Enemies, hints and presentations read the
 * safe-region, waypoint, death and pause state, and Die leads to the death presentation after
 * deathWait seconds.
 */
using UnityEngine;

public class Player : MonoBehaviour {

	[System.NonSerialized]
	public bool isSafe;
	[System.NonSerialized]
	public GameObject closestWaypoint;
	[System.NonSerialized]
	public SafeRegion safeRegion;
	
	[System.NonSerialized]
	public bool dead;
	
	[System.NonSerialized]
	public bool paused;
	
	private CharacterMotor motor;
	private FPSInputController inputController;
	private MouseLook mouseLook;
	private float normalSpeed;
	
	public float boostTime = 0.2f;
	public float boostSpeed = 14f;
	private float timer;
	private bool boosting;
	
	public float strokeTime = 0.1f;
	public float swimGravity = 2f;
	public float swimSpeed = 4f;
	[System.NonSerialized]
	public bool swimming;
	/// <summary>
	/// Added to y velocity while stroking and y is below 6: a y of 0 becomes 30.
	/// </summary>
	public float strokeAccel = 30f;
	private bool stroking;
	public float currentSpeed = -12f;
	public float currentAccel = 0.4f;
	private float current;
	private float normalGravity;
	public float swimLightIntensity = 0.01f;
	private float normalLightIntensity;
	private bool swimClick;
	
	public float deathWait = 4f;
	private float deathTimer;
	private bool deathCall;
	
	// Use this for initialization
	void Start () {
		isSafe = false;
		motor = (CharacterMotor) GetComponent(typeof(CharacterMotor));
		inputController = (FPSInputController) GetComponent(typeof(FPSInputController));
		mouseLook = (MouseLook) GetComponent(typeof(MouseLook));
		// Land values are captured once here so ExitWater can restore them.
		normalSpeed = motor.movement.maxForwardSpeed;
		normalGravity = motor.movement.gravity;
		
		Debug.Log ("normal: " + normalSpeed);

		stroking = false;
		swimming = false;
		current = 0f;
		Light light = (Light) GetComponentInChildren (typeof(Light));
		
		normalLightIntensity = light.intensity;
	}
	
	// Update is called once per frame
	void Update () {
		if (!swimming) {
			if (boosting) {
				this.timer += Time.deltaTime;
				if (timer > boostTime) {
					boosting = false;
						SetMotorSpeed (normalSpeed);
				}
			}
			if (Input.GetMouseButtonDown(0)) {
				boosting = true;
				timer = 0f;
				SetMotorSpeed(boostSpeed);
			}
		} else {
			if (stroking) {
				timer += Time.deltaTime;
				if (timer > strokeTime) {
					stroking = false;
				}
				
			}
			if (Input.GetMouseButtonDown(0)) {
				stroking = true;
				timer = 0f;
				motor.inputJump = true;
			}	
		}
		// deathCall makes StartDeath fire once per death; Die clears it and Reset does not, so
		// only the next Die re-arms it.
		if (dead) {
			deathTimer += Time.deltaTime;
			if (deathTimer > deathWait && deathCall == false) {
				deathCall = true;
				GameManager.instance.StartDeath();
			}
		}
	}
	
	void FixedUpdate () {
		// Refreshed every physics step for the enemies that navigate toward it.
		closestWaypoint = WaypointMap.instance.GetNearestWaypoint(this.transform.position);
		
		if (swimming) {	
			Vector3 v = motor.movement.velocity;
			current += currentAccel;
			// With the defaults, current goes from 0 to 0.4, which is above -12, so it is set to
			// -12; each later step adds 0.4 and is clamped back, holding x at -12.
			if (current > currentSpeed) {
				current = currentSpeed;
			}
			v.x = current;
			// Limits a stroke to one boost while rising: once the first step lifts y above 6,
			// later steps of the same stroke add nothing.
			if (stroking && v.y < 6f) {
				v.y = v.y + strokeAccel;
			}
			motor.SetVelocity (v);
		}
			
		
	}
	
	public void SetSafeRegion(SafeRegion region) {
		if (region != null) {
			this.isSafe = true;
			this.safeRegion = region;
		} else {
			this.isSafe = false;
			this.safeRegion = null;
		}
	}
	
	private void SetMotorSpeed(float speed) {
		motor.movement.maxForwardSpeed = speed;
		motor.movement.maxBackwardsSpeed = speed;
		motor.movement.maxSidewaysSpeed = speed;
	}
	
	/// <summary>
	/// Finds the child named Main Camera on each call and moves only its world y.
	/// </summary>
	public void SetCameraY (float ny) {
		Vector3 v = this.transform.Find ("Main Camera").transform.position;
		v.y = ny;
		this.transform.Find("Main Camera").transform.position = v;
	}
	
	public void SetLightIntensity (float intensity) {
		Light light = (Light) GetComponentInChildren (typeof(Light));
		light.intensity = intensity;
	}
	
	public void EnterWater () {
		swimming = true;
		motor.movement.gravity = swimGravity;
		motor.jumping.enabled = false;
		SetMotorSpeed(swimSpeed);
		SetLightIntensity(swimLightIntensity);
		RenderSettings.fog = true;
	}
	
	public void ExitWater () {
		swimming = false;
		motor.movement.gravity = normalGravity;
		motor.jumping.enabled = true;
		SetMotorSpeed(normalSpeed);
		SetLightIntensity(normalLightIntensity);
		RenderSettings.fog = false;
	}
	
	public void OnExternalVelocity() {
		Debug.Log ("received");
	}
	
	public void Reset() {
		dead = false;
		deathTimer = 0f;
		inputController.enabled = true;
	}
	
	/// <summary>
	/// Zeroes velocity and disables input; Update starts the death presentation deathWait seconds
	/// later.
	/// </summary>
	public void Die() {
		dead = true;
		deathCall = false;
		motor.SetVelocity(Vector3.zero);
		inputController.enabled = false;
	}
	
	/// <summary>
	/// paused also stops HintDisplay from advancing hints.
	/// </summary>
	public void Pause() {
		this.paused = true;
		this.inputController.enabled = false;
		this.mouseLook.enabled = false;
	}
	
	public void Unpause() {
		this.paused = false;
		this.inputController.enabled = true;
		this.mouseLook.enabled = true;
	}
}
