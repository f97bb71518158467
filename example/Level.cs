// The level, built as the engine's scene would load it: every object with its inspector values.
// The slide and hint art is missing, so each texture is a blank placeholder named after its field.
using System.Linq;
using UnityEngine;

public static class Level {

	/// <summary>
	/// Unloads whatever was loaded and builds the level anew; its Start messages run on the first
	/// frame.
	/// </summary>
	public static void Load () {
		// Clear runs first so that objects, behaviours, held input, time, fog and the quit flag
		// from an earlier load do not carry over. The tests call Load once per test.
		PlayerLoop.Clear ();
		GameObject manager = Make ("GameManager", "Untagged", 0f, 0f, 0f, null);
		GameManager gameManager = manager.AddComponent<GameManager> ();
		manager.AddComponent<CameraFade> ();

		GameObject presentations = Make ("Presentations", "Untagged", 0f, 0f, 0f, null);
		OpeningPresentation opening = presentations.AddComponent<OpeningPresentation> ();
		opening.slide1 = Blank ("slide1");
		opening.slide2 = Blank ("slide2");
		presentations.AddComponent<DeathPresentation> ().deathSlide = Blank ("deathSlide");
		presentations.AddComponent<WinPresentation> ().winSlide = Blank ("winSlide");

		HintDisplay hints = Make ("HintDisplay", "Untagged", 0f, 0f, 0f, null).AddComponent<HintDisplay> ();
		hints.enemyHint = Blank ("enemyHint");
		hints.runHint = Blank ("runHint");
		hints.treeHint = Blank ("treeHint");
		hints.swimHint = Blank ("swimHint");

		Make ("WaypointMap", "Untagged", 0f, 0f, 0f, null).AddComponent<WaypointMap> ();

		GameObject player = Make ("Player", "Player", 0f, 0f, 0f, null);
		// The player faces 180 degrees about y, so FPSInputController turns the Vertical axis
		// around. Euler(0, 180, 0) maps (0, 0, 1) to (0, 0, -1), so Vertical +1 walks toward the
		// enemies at z -60, and Vertical -1 walks toward the river at z 70 and the safe house at z
		// 120.
		player.transform.rotation = Quaternion.Euler (0f, 180f, 0f);
		// The trigger pass counts a trigger as touched when its distance from the controller's
		// centre is below this radius.
		player.AddComponent<CharacterController> ().radius = 0.5f;
		player.AddComponent<CharacterMotor> ();
		player.AddComponent<FPSInputController> ();
		player.AddComponent<MouseLook> ();
		player.AddComponent<Player> ();
		// The camera is given in world coordinates, so it ends up 1.6 above the player. Make sets
		// the position before the parent, and the parent setter keeps the world position.
		Make ("Main Camera", "Untagged", 0f, 1.6f, 0f, player.transform);
		// Status and the tests find this Light through the player. The river test expects the
		// intensity to drop from 1 to 0.01 while the player swims.
		Make ("Flashlight", "Untagged", 0f, 0f, 0f, player.transform).AddComponent<Light> ().intensity = 1f;
		GameObject death = Make ("DeathCollider", "Untagged", 0f, 0f, 0f, player.transform);
		// A controller of radius 0.5 overlaps this 1.5 sphere once its centre is within 2 units of
		// the player's position, because the distance minus 1.5 must fall below 0.5.
		Trigger<SphereCollider> (death).radius = 1.5f;
		death.AddComponent<DeathCollider> ();

		// Each row is an (x, z) pair on the ground plane. The rows become W1 to W6 in order.
		float[,] points = { { 0f, -60f }, { 0f, -30f }, { 0f, 5f }, { 30f, -30f }, { 30f, 10f }, { 55f, 10f } };
		GameObject[] w = new GameObject[points.GetLength (0)];
		for (int i = 0; i < w.Length; i++) {
			w[i] = Make ("W" + (i + 1), "Waypoint", points[i, 0], 0f, points[i, 1], null);
			// Links start as an empty array rather than null, because Link appends to it.
			w[i].AddComponent<Waypoint> ().links = new GameObject[0];
		}
		// These links give two routes from W2 to W5. The route through W3 is about 35 + 30.4 =
		// 65.4 long, and the route through W4 is 30 + 40 = 70.
		Link (w[0], w[1]);
		Link (w[1], w[2]);
		Link (w[1], w[3]);
		Link (w[3], w[4]);
		Link (w[2], w[4]);
		Link (w[4], w[5]);

		// Both enemies start at z -60, at x 0 and x 30.
		GameObject[] enemies = { Enemy ("Enemy1", 0f, player), Enemy ("Enemy2", 30f, player) };

		GameObject tree = Make ("Tree", "SafeRegion", 40f, 0f, 25f, null);
		// W5 at (30, 10) and W6 at (55, 10) are the waypoints listed as near the tree.
		tree.AddComponent<SafeRegion> ().nearbyWaypoints = new GameObject[] { w[4], w[5] };
		tree.AddComponent<DrawCollisionGizmos> ();
		GameObject trunk = Make ("Trunk", "Untagged", 40f, 0f, 25f, tree.transform);
		// The player is safe inside the trunk when within 4 + 0.5 = 4.5 of (40, 25).
		Trigger<SphereCollider> (trunk).radius = 4f;
		trunk.AddComponent<SafeRegionCollider> ();
		GameObject branches = Make ("Branches", "Untagged", 44f, 0f, 27f, tree.transform);
		// The box spans x 42 to 46 and z 25 to 29, plus the 0.5 controller reach. For example,
		// (45.5, 28) is 6.26 from the trunk's centre, so it is outside the trunk but inside this
		// box.
		Trigger<BoxCollider> (branches).size = new Vector3 (4f, 4f, 4f);
		branches.AddComponent<SafeRegionCollider> ();

		GameObject river = Make ("River", "Untagged", 0f, 0f, 70f, null);
		// The river spans all x from -200 to 200 and z from 65 to 75. A walking player reaches it
		// from z 64.5.
		Trigger<BoxCollider> (river).size = new Vector3 (400f, 10f, 10f);
		river.AddComponent<RiverCollider> ();

		GameObject safeHouse = Make ("SafeHouse", "Untagged", 0f, 0f, 120f, null);
		Trigger<BoxCollider> (safeHouse).size = new Vector3 (10f, 10f, 10f);
		safeHouse.AddComponent<SafeHouseCollider> ();

		// These references are wired only after every object exists. No Start has run yet, so
		// assigning them last is early enough.
		gameManager.player = player;
		gameManager.enemies = enemies;
		gameManager.presentations = presentations;
		hints.player = player;
	}

	/// <summary>
	/// Because the position is set before the parent, x, y and z are world coordinates even for
	/// children. Every object made here rests at the given point, with no offset from its parent.
	/// </summary>
	static GameObject Make (string name, string tag, float x, float y, float z, Transform parent) {
		GameObject obj = new GameObject (name);
		obj.tag = tag;
		obj.transform.position = new Vector3 (x, y, z);
		obj.transform.parent = parent;
		return obj;
	}

	/// <summary>
	/// Every collider built through here is a trigger, and PlayerLoop's trigger pass looks only at
	/// colliders with isTrigger set.
	/// </summary>
	static T Trigger<T> (GameObject obj) where T : Collider, new() {
		T collider = obj.AddComponent<T> ();
		collider.isTrigger = true;
		return collider;
	}

	/// <summary>
	/// The name is the only thing that marks the texture. The tests' Drawn and Program's Status
	/// read it to tell which slide or hint was drawn.
	/// </summary>
	static Texture2D Blank (string name) {
		Texture2D texture = new Texture2D (1024, 1024);
		texture.name = name;
		return texture;
	}

	/// <summary>
	/// Each call adds each waypoint to the other's links, so every link is two-way. Linking the
	/// same pair twice would list each one twice.
	/// </summary>
	static void Link (GameObject a, GameObject b) {
		Waypoint wa = (Waypoint) a.GetComponent (typeof(Waypoint));
		Waypoint wb = (Waypoint) b.GetComponent (typeof(Waypoint));
		wa.links = wa.links.Append (b).ToArray ();
		wb.links = wb.links.Append (a).ToArray ();
	}

	/// <summary>
	/// Each enemy starts at z -60 on the given x and is tagged Enemy, so FindGameObjectsWithTag
	/// lists it in Status.
	/// </summary>
	static GameObject Enemy (string name, float x, GameObject player) {
		GameObject enemy = Make (name, "Enemy", x, 0f, -60f, null);
		enemy.AddComponent<CharacterController> ().radius = 0.5f;
		AgentChaser chaser = enemy.AddComponent<AgentChaser> ();
		chaser.range = 1f;
		chaser.speed = 8f;
		enemy.AddComponent<WaypointNavigator> ().minDistance = 2f;
		enemy.AddComponent<EnemyControlSM> ().player = player;
		return enemy;
	}
}
