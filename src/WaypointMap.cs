/*
 * Builds a next-hop routing table over every object tagged Waypoint when the scene starts. Each
 * waypoint is given an id equal to its array index, and Dijkstra's search is run from every
 * waypoint. The first hop of each shortest route is stored, so GetNextStep is a single table
 * lookup. Objects tagged SafeRegion are cached for nearest-distance queries. The static instance
 * is set only after this work finishes, so navigators must not query it before this Start has run.
 */
using UnityEngine;
using System.Collections.Generic;

public class WaypointMap : MonoBehaviour {
	
	/// <summary>
	/// This stays null until Start completes.
	/// </summary>
	public static WaypointMap instance;

	/// <summary>
	/// Entry [i, j] is the id of the first waypoint to move to from i toward j. It holds i when j
	/// equals i, and j itself when j is unreachable from i.
	/// </summary>
	private int[,] pathingGrid;
	private GameObject[] waypoints;
	private GameObject[] safeRegions;
	
	// Use this for initialization
	void Start () {
		GeneratePathingGrid();
		safeRegions = GameObject.FindGameObjectsWithTag("SafeRegion");

		instance = this;
	}

	public GameObject GetRandomWaypoint() {
		return waypoints[Random.Range(0, waypoints.Length)];
	}

	public GameObject GetNearestWaypoint(Vector3 position) {
		// Iterate through waypoints and find the closest one.
		float closestDist = float.MaxValue;
		GameObject closestWaypoint = null;
		for(int i = 0; i < waypoints.Length; i++) {
			float thisDist = Vector3.Distance(position, waypoints[i].transform.position);
			if(thisDist < closestDist) {
				closestWaypoint = waypoints[i];
				closestDist = thisDist;
			}
		}
		// This is null when there are no waypoints.
		return closestWaypoint;
	}

	public GameObject GetNearestSafeRegion(Vector3 position) {
		float closestDist = float.MaxValue;
		GameObject closestSafeRegion = null;
		for(int i = 0; i < safeRegions.Length; i++) {
			float thisDist = Vector3.Distance(position, safeRegions[i].transform.position);
			if(thisDist < closestDist) {
				closestSafeRegion = safeRegions[i];
				closestDist = thisDist;
			}
		}

		return closestSafeRegion;
	}

	public GameObject GetNextStep(GameObject currentPoint, GameObject goal) {
		Waypoint currentW = (Waypoint)currentPoint.GetComponent(typeof(Waypoint));
		Waypoint goalW = (Waypoint)goal.GetComponent(typeof(Waypoint));
		// Ids equal array indices because GeneratePathingGrid assigned them in the same order.
		int index = pathingGrid[currentW.id, goalW.id];
		return waypoints[index];
	}

	private void GeneratePathingGrid() {
		waypoints = GameObject.FindGameObjectsWithTag("Waypoint");

		// Assign IDs to all the waypoints.
		for(int i = 0; i < waypoints.Length; i++) {
			Waypoint w = (Waypoint)waypoints[i].GetComponent(typeof(Waypoint));
			w.id = i;
		}

		pathingGrid = new int[waypoints.Length, waypoints.Length];

		for(int i = 0; i < waypoints.Length; i++) {
			for(int j = 0; j < waypoints.Length; j++) {
				pathingGrid[i, j] = -1;
			}
		}

		for(int i = 0; i < waypoints.Length; i++) {
			// Each call fills one row, the one for source i.
			DijkstrasPath(waypoints, i);
		}

		// Logs the whole table, one row per waypoint name, as tab-separated hop ids.
		string all = string.Empty;
		for(int i = 0; i < waypoints.Length; i++) {
			string row = waypoints[i].name + ":\t";
			for(int j = 0; j < waypoints.Length; j++) {
				row += pathingGrid[i, j] + "\t";
			}
			all += row + "\n";
		}
		Debug.Log(all);
	}

	/// <summary>
	/// Dijkstra's algorithm with a linear scan for the closest unvisited node, giving quadratic
	/// cost per source. Edge weights are the straight-line distances between linked waypoints.
	/// </summary>
	private void DijkstrasPath(GameObject[] waypoints, int source) {
		float[] distance = new float[waypoints.Length];
		for(int i = 0; i < distance.Length; i++) {
			distance[i] = float.MaxValue;
		}
		int[] previous = new int[waypoints.Length];
		for(int i = 0; i < previous.Length; i++) {
			previous[i] = -1;
		}

		List<Waypoint> unvisited = new List<Waypoint>();
		for(int i = 0; i < waypoints.Length; i++) {
			unvisited.Add((Waypoint)waypoints[i].GetComponent(typeof(Waypoint)));
		}

		distance[source] = 0;

		while(unvisited.Count > 0) {
			Waypoint u = unvisited[0];
			float minDist = distance[u.id];
			for(int i = 1; i < unvisited.Count; i++) {
				if(distance[unvisited[i].id] < minDist) {
					minDist = distance[unvisited[i].id];
					u = unvisited[i];
				}
			}

			// Every remaining node is unreachable from the source.
			if(minDist == float.MaxValue) {
				// There is nothing left to explore. Leave.
				break;
			}

			unvisited.Remove(u);

			for(int i = 0; i < u.links.Length; i++) {
				Waypoint v = (Waypoint)u.links[i].GetComponent(typeof(Waypoint));

				float alt = distance[u.id] + Vector3.Distance(u.transform.position, v.transform.position);
				if(alt < distance[v.id]) {
					distance[v.id] = alt;
					previous[v.id] = u.id;
				}
			}
		}

		// Walks each destination's predecessor chain back toward the source, keeping the node just
		// before the source. For the chain 0→1→2 with source 0 and destination 2, step goes 2, 1,
		// 0, so lastStep is 1 and grid[0,2] = 1.
		for(int j = 0; j < waypoints.Length; j++) {
			Waypoint destination = (Waypoint)waypoints[j].GetComponent(typeof(Waypoint));

			int step = destination.id;
			int lastStep = step;
			while(step != source && step != -1) {
				lastStep = step;
				step = previous[step];
			}

			if(step == source) {
				pathingGrid[source, destination.id] = lastStep;
			} else {
				// The chain ended at -1, so the destination is unreachable.
				pathingGrid[source, destination.id] = destination.id;
			}
		}

	}
}
