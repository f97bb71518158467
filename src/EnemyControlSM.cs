using UnityEngine;

public class EnemyControlSM : MonoBehaviour {

	public GameObject player;
	public enum State {idle, patrolNav, patrolNavRandom, chase, chaseNav, paused};
	
	[System.NonSerialized]
	public State state;
	
	/// <summary>
	/// Holds the state saved by Pause. Two Pause calls in a row save paused here, and Unpause then
	/// leaves the enemy paused.
	/// </summary>
	State unpauseState;
	
	private Waypoint closestWaypoint;
	private AgentChaser chaser;
	
	private Player playerControl;
	private WaypointNavigator navigator;
	
	public float directChaseDistance = 15f;
	
	// Use this for initialization
	void Start () {
		chaser = (AgentChaser) GetComponent(typeof(AgentChaser));
		playerControl = (Player) player.GetComponent(typeof(Player));
		navigator = (WaypointNavigator) GetComponent(typeof(WaypointNavigator));
		
		// Start overwrites state, so a Pause before this runs would be lost.
		state = State.chase;
	}
	
	// Update is called once per frame
	void Update () {
		// enemy is idle
		if (state == State.idle) {
			// With no target AgentChaser only applies gravity.
			chaser.target = null;
			// transition to chaser if player is not safe
			if (!playerControl.isSafe) {
				state = State.chaseNav;
			}
		
		// enemy directly chases player
		} else if (state == State.chase) {
				chaser.target = player;
				// transition to patrol if player is safe
				if (playerControl.isSafe) {
					state = State.patrolNav;
				}
				
				// chaser is patrolling the safe region
			} else if (state == State.patrolNav) {
				// A new waypoint is chosen only while the player is safe and when there is none or
				// it was reached, so each patrol leg is walked to the end.
				if (playerControl.isSafe && (navigator.goal == null || navigator.goalReached)) {
				// Needs the player's safeRegion set and nearbyWaypoints non-empty.
				int r = Random.Range(0, playerControl.safeRegion.nearbyWaypoints.Length);
				// target a random waypoint in the safe region
				GameObject goal = playerControl.safeRegion.nearbyWaypoints[r];
				navigator.SetGoal(goal);
				}
				// The chaser follows the next step on the route, not the goal itself.
				chaser.target = navigator.nextStep;

				// transition to chase if player is no longer safe
				if (!playerControl.isSafe) {
					state = State.chaseNav;
				}

		} else if (state == State.patrolNavRandom) {
			if (navigator.goal == null || navigator.goalReached) {
				navigator.SetRandomGoal();
			}
			chaser.target = navigator.nextStep;
			if (!playerControl.isSafe) {
				state = State.chaseNav;
			}
			
		}else if (state == State.chaseNav) {
				bool switchToChase = false;
				// chase is approaches the player
			GameObject goal = playerControl.closestWaypoint;
			// The goal follows the player's nearest waypoint, which Player refreshes every physics
			// step.
			if (navigator.goal != goal || navigator.goal == null) {

				navigator.SetGoal(goal);
			}
			if (navigator.goalReached) {
				// Reaching the goal counts only if it is still the player's nearest waypoint;
				// otherwise the route is planned again.
				if (goal == navigator.goal) {
					Debug.Log("reached goal - starting chase");
					switchToChase = true;
				} else {
					navigator.SetGoal(goal);
				}
			}
			chaser.target = navigator.nextStep;


				// switch transition to patrol
				float distToPlayer = Vector3.Distance(player.transform.position, this.transform.position);
				// Priority: safety sends the enemy to patrol before distance or a reached goal can
				// start a direct chase; within 15 units it chases directly.
				if (playerControl.isSafe) {
					state = State.patrolNav;
				} else if (distToPlayer <= directChaseDistance) {
					state = State.chase;
				} else if (switchToChase) {
					state = State.chase;						
				}
		
		} else if (state == State.paused) {
			chaser.target = null;
		}
	
	}
	

	
	void OnDrawGizmos() {
		Gizmos.matrix = transform.localToWorldMatrix;
		Gizmos.color = Color.red;
		Gizmos.DrawIcon(transform.position, "enemyIcon.png");
		
	}
	
	public void Reset() {
		// Sets chase without touching unpauseState.
		state = State.chase;
	}
	
	public void Pause() {
		this.unpauseState = this.state;
		state = State.paused;
	}
	
	public void Unpause() {
		state = unpauseState;
	}
	
}
