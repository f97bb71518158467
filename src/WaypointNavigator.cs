/*
 * Steers an object along the waypoint graph toward a goal waypoint. It starts from the nearest
 * waypoint and asks WaypointMap for one hop at a time. The horizontal unit vector to the next hop
 * is published in direction for other code to move along. Reaching within minDistance of a hop
 * advances to the next one, and reaching the goal sets goalReached.
 */
using UnityEngine;

public class WaypointNavigator : MonoBehaviour {
	
	[System.NonSerialized]
	public Vector3 direction;
	[System.NonSerialized]
	public bool goalReached;
	[System.NonSerialized]
	public GameObject nextStep;
	[System.NonSerialized]
	public GameObject currentStep;

	public GameObject goal;
	public float minDistance;
	
	// Use this for initialization
	void Start () {
		goalReached = false;
		direction = Vector3.zero;
	}
	
	// Update is called once per frame
	void Update () {
		if(currentStep == null) {
			currentStep = WaypointMap.instance.GetNearestWaypoint(transform.position);
		}

		if(goal) {
			if(nextStep == null) {
				nextStep = WaypointMap.instance.GetNextStep(currentStep, goal);
			}

			Vector3 dir = nextStep.transform.position - transform.position;
			// Height is dropped so only horizontal separation counts, both for direction and for
			// the arrival check.
			dir.y = 0;
			direction = dir.normalized;

			if(dir.magnitude < minDistance) {
				currentStep = nextStep;
				// When the goal is reached, nextStep stays on the goal, so direction keeps
				// pointing at it.
				if(nextStep != goal) {
					nextStep = WaypointMap.instance.GetNextStep(currentStep, goal);
				} else {
					goalReached = true;
				}
			}
		}
	}

	public void SetGoal(GameObject newGoal) {
		if(!currentStep) {
			currentStep = WaypointMap.instance.GetNearestWaypoint(transform.position);
		}
		goalReached = false;
		goal = newGoal;
		nextStep = WaypointMap.instance.GetNextStep(currentStep, goal);
	}

	public void SetRandomGoal() {
		GameObject newGoal = WaypointMap.instance.GetRandomWaypoint();
		SetGoal(newGoal);
	}
}
