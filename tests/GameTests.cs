// One test a job, through the level as example/ builds it and the stand-in's player loop. The
// engine's state is shared, so the tests run one at a time.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Every test rebuilds the level through Level.Load or PlayerLoop.Clear, because the objects, input
/// and time are static and shared.
/// </summary>
public class GameTests {

	/// <summary>
	/// Takes the first loaded object with that name and its first component assignable to T.
	/// </summary>
	static T Get<T> (string name) where T : Component {
		return (T) GameObject.Find (name).GetComponent (typeof(T));
	}

	static Player player { get { return Get<Player> ("Player"); } }
	static CharacterMotor motor { get { return Get<CharacterMotor> ("Player"); } }
	static EnemyControlSM enemy1 { get { return Get<EnemyControlSM> ("Enemy1"); } }

	/// <summary>
	/// Returns the names of the textures drawn in the last frame, back to front. Unnamed textures
	/// are skipped.
	/// </summary>
	static string[] Drawn () {
		return PlayerLoop.draws.Where (t => t.name != null).Select (t => t.name).ToArray ();
	}

	/// <summary>
	/// Moves the object onto the ground plane at world (x, z). The trigger pass sees the new
	/// position on the next frame.
	/// </summary>
	static void Put (string name, float x, float z) {
		GameObject.Find (name).transform.position = new Vector3 (x, 0f, z);
	}

	static Vector3 Where (string name) {
		return GameObject.Find (name).transform.position;
	}

	/// <summary>
	/// Plays frames until the condition holds, failing after the given seconds.
	/// </summary>
	static void Until (Func<bool> condition, float seconds) {
		// Checks the condition before each frame, so nothing plays when it already holds. At most
		// seconds / 0.02 frames run; for example, 2 seconds allows 100 frames.
		for (int i = 0; i < seconds / Time.deltaTime && !condition (); i++) {
			PlayerLoop.Frame ();
		}
		Assert.True (condition ());
	}

	static string Log (Action action) {
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter ();
		Console.SetOut (log);
		try {
			action ();
		} finally {
			Console.SetOut (console);
		}
		return log.ToString ();
	}

	/// <summary>
	/// Loads the level and clicks through the opening until play starts.
	/// </summary>
	static void Begin () {
		Level.Load ();
		// 2.2 seconds is 110 frames. Each of the two clicks then lands in the next frame's input.
		PlayerLoop.Play (2.2f);
		PlayerLoop.Click ();
		PlayerLoop.Play (2.2f);
		PlayerLoop.Click ();
		Until (() => !player.paused, 2f);
	}

	[Fact]
	public void OpeningPlaysSlidesAClickSkipsAndPlayStarts () {
		Level.Load ();
		// 2.2 seconds is 110 frames, enough for the first slide to be drawn while everything is
		// still paused.
		PlayerLoop.Play (2.2f);
		Assert.Equal (new[] { "slide1" }, Drawn ());
		Assert.True (player.paused);
		Assert.Equal (EnemyControlSM.State.paused, enemy1.state);
		PlayerLoop.Click ();
		PlayerLoop.Play (2.2f);
		Assert.Equal (new[] { "slide2" }, Drawn ());
		PlayerLoop.Play (6.5f);
		Assert.False (player.paused);
		Assert.Equal (EnemyControlSM.State.chase, enemy1.state);
		Assert.Equal (new[] { "enemyHint" }, Drawn ());
	}

	[Fact]
	public void HintsShowInTurnEachOnceAndGoAfterTheirTime () {
		Begin ();
		Assert.Equal (new[] { "enemyHint" }, Drawn ());
		// With sensitivityX 1, this turns the player 170 degrees in one frame, from a yaw of 180
		// to 350.
		PlayerLoop.MoveAxisOnce ("Mouse X", 170f);
		PlayerLoop.Play (0.04f);
		Assert.Equal (new[] { "runHint" }, Drawn ());
		// (40, 25) is the trunk's centre, so the trunk trigger begins on the next frame.
		Put ("Player", 40f, 25f);
		PlayerLoop.Play (0.1f);
		Assert.Equal (new[] { "treeHint" }, Drawn ());
		// (0, 70) is the middle of the river.
		Put ("Player", 0f, 70f);
		PlayerLoop.Frame ();
		Assert.Equal (new[] { "swimHint" }, Drawn ());
		Put ("Player", 40f, 25f);
		// After 6.1 seconds no hint is drawn, and stepping into the river again does not bring the
		// swim hint back.
		PlayerLoop.Play (6.1f);
		Assert.Empty (Drawn ());
		Put ("Player", 0f, 70f);
		PlayerLoop.Frame ();
		Assert.Empty (Drawn ());
	}

	[Fact]
	public void AClickSprintsForBoostTime () {
		Begin ();
		PlayerLoop.Click ();
		// 0.1 seconds is 5 frames, and 14 is the sprint speed against the walking 6.
		PlayerLoop.Play (0.1f);
		Assert.Equal (14f, motor.movement.maxForwardSpeed);
		Assert.Equal (14f, motor.movement.maxSidewaysSpeed);
		Assert.Equal (14f, motor.movement.maxBackwardsSpeed);
		PlayerLoop.Play (0.2f);
		Assert.Equal (6f, motor.movement.maxForwardSpeed);
	}

	[Fact]
	public void EnemiesCatchAStillPlayerWhoDiesAndStartsAgain () {
		Begin ();
		// The player stands still at the origin while both enemies close in from z -60.
		Until (() => player.dead, 10f);
		Until (() => Drawn ().Contains ("deathSlide"), 10f);
		PlayerLoop.Play (1f);
		PlayerLoop.Click ();
		PlayerLoop.Play (1.5f);
		Assert.Contains ("deathSlide", Drawn ());
		Until (() => !player.dead, 6f);
		// Passing 3 as precision compares the distances rounded to 3 decimals.
		Assert.Equal (0f, Vector3.Distance (Where ("Player"), Vector3.zero), 3);
		Assert.Equal (0f, Vector3.Distance (Where ("Enemy2"), new Vector3 (30f, 0f, -60f)), 3);
		Assert.Equal (EnemyControlSM.State.chase, enemy1.state);
		Assert.Equal (EnemyControlSM.State.chase, Get<EnemyControlSM> ("Enemy2").state);
		Assert.True (Get<HintDisplay> ("HintDisplay").showHints);
		Assert.False (player.paused);
	}

	[Fact]
	public void TheTreeKeepsThePlayerSafeWhileEitherColliderHoldsThem () {
		Begin ();
		// (43, 26) is 3.16 from the trunk's centre, inside its 4.5 reach, and also inside the
		// branches' box.
		Put ("Player", 43f, 26f);
		PlayerLoop.Play (0.04f);
		Assert.True (player.isSafe);
		Assert.Equal (EnemyControlSM.State.patrolNav, enemy1.state);
		GameObject goal = Get<WaypointNavigator> ("Enemy1").goal;
		Assert.Contains (goal.name, new[] { "W5", "W6" });
		// (45.5, 28) is 6.26 from the trunk's centre, so only the branches' box holds the player
		// here.
		Put ("Player", 45.5f, 28f);
		PlayerLoop.Frame ();
		Assert.True (player.isSafe);
		// (50, 20) is 11.2 from the trunk and 4 units past the box's x edge, so neither collider
		// holds the player.
		Put ("Player", 50f, 20f);
		PlayerLoop.Play (0.04f);
		Assert.False (player.isSafe);
		Assert.Equal (EnemyControlSM.State.chaseNav, enemy1.state);
		AgentChaser chaser = Get<AgentChaser> ("Enemy1");
		Assert.Equal ("Waypoint", chaser.target.tag);
		Until (() => enemy1.state == EnemyControlSM.State.chase, 30f);
		Assert.InRange (Vector3.Distance (Where ("Enemy1"), Where ("Player")), 14.5f, 15f);

		// Leaving the tree on the frame an enemy reaches its patrol goal.
		Put ("Player", 43f, 26f);
		WaypointNavigator navigator = Get<WaypointNavigator> ("Enemy1");
		Until (() => enemy1.state == EnemyControlSM.State.patrolNav && navigator.nextStep == navigator.goal, 30f);
		// Placing the enemy exactly on its goal makes it reach the goal on the same frame the
		// player leaves the tree.
		Put ("Enemy1", navigator.goal.transform.position.x, navigator.goal.transform.position.z);
		Put ("Player", 0f, 40f);
		PlayerLoop.Frame ();
		Assert.Equal (EnemyControlSM.State.chaseNav, enemy1.state);
	}

	/// <summary>
	/// Builds a bare tagged object on the x axis, with none of the level's components.
	/// </summary>
	static GameObject Point (string name, float x, string tag) {
		GameObject point = new GameObject (name);
		point.tag = tag;
		point.transform.position = new Vector3 (x, 0f, 0f);
		return point;
	}

	[Fact]
	public void WaypointMapRoutesAlongLinks () {
		Level.Load ();
		// One frame runs every behaviour's Start before the map is queried.
		PlayerLoop.Frame ();
		WaypointMap map = WaypointMap.instance;
		GameObject[] w = Enumerable.Range (1, 6).Select (i => GameObject.Find ("W" + i)).ToArray ();
		Assert.Same (w[1], map.GetNextStep (w[0], w[5]));
		Assert.Same (w[2], map.GetNextStep (w[1], w[5]));
		Assert.Same (w[4], map.GetNextStep (w[5], w[0]));
		// When the start and the goal are the same waypoint, the next step is that waypoint.
		Assert.Same (w[3], map.GetNextStep (w[3], w[3]));

		PlayerLoop.Clear ();
		// A to B and B to C are one-way links here: C links to nothing.
		GameObject a = Point ("A", 0f, "Waypoint"), b = Point ("B", 10f, "Waypoint"), c = Point ("C", 20f, "Waypoint");
		a.AddComponent<Waypoint> ().links = new[] { b };
		b.AddComponent<Waypoint> ().links = new[] { c };
		c.AddComponent<Waypoint> ().links = new GameObject[0];
		Point ("Near", 0f, "SafeRegion");
		GameObject far = Point ("Far", 100f, "SafeRegion");
		new GameObject ("WaypointMap").AddComponent<WaypointMap> ();
		WaypointNavigator walker = Point ("Walker", 1f, "Untagged").AddComponent<WaypointNavigator> ();
		walker.minDistance = 2f;
		PlayerLoop.Frame ();
		map = WaypointMap.instance;
		Assert.Same (b, map.GetNextStep (a, c));
		Assert.Same (a, map.GetNextStep (c, a));
		// From (12, 0, 3), A is 12.4 away, B is 3.6 and C is 8.5, so B is nearest.
		Assert.Same (b, map.GetNearestWaypoint (new Vector3 (12f, 0f, 3f)));
		// From x 60, Near at x 0 is 60 away and Far at x 100 is 40, so Far is nearer.
		Assert.Same (far, map.GetNearestSafeRegion (new Vector3 (60f, 0f, 0f)));

		walker.SetGoal (c);
		List<string> steps = new List<string> ();
		// Each pass teleports the walker onto its next step and plays a frame. The cap of 5 passes
		// ends the loop if the goal is never reached.
		while (!walker.goalReached && steps.Count < 5) {
			walker.transform.position = walker.nextStep.transform.position;
			PlayerLoop.Frame ();
			steps.Add (walker.currentStep.name);
		}
		Assert.Equal (new[] { "B", "C" }, steps);
	}

	[Fact]
	public void TheRiverMakesThePlayerSwimAndPausesEnemies () {
		Begin ();
		// At z 62, the player's 0.5 reach is still short of the river's near edge at z 65.
		Put ("Player", 0f, 62f);
		// Because the player faces 180 degrees, Vertical -1 walks toward +z and into the river.
		PlayerLoop.HoldAxis ("Vertical", -1f);
		Until (() => player.swimming, 1f);
		Assert.Equal (4f, motor.movement.maxForwardSpeed);
		Assert.Equal (2f, motor.movement.gravity);
		Assert.False (motor.jumping.enabled);
		Assert.Equal (0.01f, Get<Light> ("Flashlight").intensity);
		Assert.True (RenderSettings.fog);
		PlayerLoop.Play (0.5f);
		Assert.True (Where ("Player").x < -3f);
		PlayerLoop.Click ();
		PlayerLoop.Frame ();
		Assert.True (motor.inputJump);
		// Within 0.1 seconds, which is 5 frames, the player must rise above the ground plane.
		Until (() => Where ("Player").y > 0f, 0.1f);
		Until (() => !player.swimming, 5f);
		Assert.Equal (6f, motor.movement.maxForwardSpeed);
		Assert.Equal (10f, motor.movement.gravity);
		Assert.True (motor.jumping.enabled);
		Assert.Equal (1f, Get<Light> ("Flashlight").intensity);
		Assert.False (RenderSettings.fog);

		// (0, 70) puts the enemy's controller inside the river's box.
		Put ("Enemy1", 0f, 70f);
		PlayerLoop.Frame ();
		Assert.Equal (EnemyControlSM.State.paused, enemy1.state);
	}

	[Fact]
	public void TheSafeHouseWinsAndQuits () {
		Begin ();
		Put ("Player", 0f, 120f);
		// Log captures what Debug.Log prints, since this Debug.Log writes to the console.
		string log = Log (() => Until (() => Drawn ().Contains ("winSlide"), 5f));
		Assert.Contains ("WIN!", log);
		Assert.False (PlayerLoop.quit);
		Until (() => PlayerLoop.quit, 10f);
	}

	[Fact]
	public void PResetsToTheStartsAndEscapeQuits () {
		Begin ();
		PlayerLoop.HoldAxis ("Vertical", 1f);
		PlayerLoop.Play (1f);
		Assert.True (Vector3.Distance (Where ("Player"), Vector3.zero) > 3f);
		// Press sets the key for the next frame only, and Frame plays that one frame.
		PlayerLoop.Press (KeyCode.P);
		PlayerLoop.Frame ();
		Assert.Equal (0f, Vector3.Distance (Where ("Player"), Vector3.zero), 3);
		Assert.Equal (0f, Vector3.Distance (Where ("Enemy1"), new Vector3 (0f, 0f, -60f)), 3);
		Assert.False (PlayerLoop.quit);
		PlayerLoop.Press (KeyCode.Escape);
		PlayerLoop.Frame ();
		Assert.True (PlayerLoop.quit);
	}

	[Fact]
	public void EnemyStatesPauseIdleAndRandomPatrol () {
		Begin ();
		// Setting the state directly skips whatever would normally lead into chaseNav.
		enemy1.state = EnemyControlSM.State.chaseNav;
		enemy1.Pause ();
		PlayerLoop.Frame ();
		Assert.Null (Get<AgentChaser> ("Enemy1").target);
		enemy1.Unpause ();
		Assert.Equal (EnemyControlSM.State.chaseNav, enemy1.state);

		Put ("Player", 40f, 25f);
		enemy1.state = EnemyControlSM.State.idle;
		PlayerLoop.Play (0.04f);
		Assert.Equal (EnemyControlSM.State.idle, enemy1.state);
		enemy1.state = EnemyControlSM.State.patrolNavRandom;
		WaypointNavigator navigator = Get<WaypointNavigator> ("Enemy1");
		PlayerLoop.Frame ();
		Assert.Equal ("Waypoint", navigator.goal.tag);
		Assert.Same (navigator.nextStep, Get<AgentChaser> ("Enemy1").target);
		GameObject goal = navigator.goal;
		Until (() => navigator.currentStep == goal, 30f);
		Assert.Equal ("Waypoint", navigator.goal.tag);
		Assert.False (navigator.goalReached);

		enemy1.state = EnemyControlSM.State.idle;
		Put ("Player", 0f, 30f);
		PlayerLoop.Frame ();
		Assert.Equal (EnemyControlSM.State.chaseNav, enemy1.state);
	}

	[Fact]
	public void GizmosDrawCollidersWaypointsTheTreeAndEnemies () {
		Level.Load ();
		string log = Log (PlayerLoop.DrawGizmos);
		// Color.yellow's blue of 0.016 prints as 0.02 with two decimals. Each point is shown in
		// world space.
		Assert.Contains ("gizmo wire sphere RGBA(1.00, 0.92, 0.02, 1.00) (40.0, 0.0, 25.0) radius 4", log);
		Assert.Contains ("gizmo wire cube RGBA(1.00, 0.92, 0.02, 1.00) (44.0, 0.0, 27.0) size (4.0, 4.0, 4.0)", log);
		// W5 sits at (30, 10), and W6 is at (55, 10) for the line after it.
		Assert.Contains ("gizmo sphere RGBA(0.00, 0.00, 1.00, 1.00) (30.0, 0.0, 10.0) radius 3", log);
		Assert.Contains ("gizmo line RGBA(0.00, 0.00, 1.00, 1.00) (30.0, 0.0, 10.0) (55.0, 0.0, 10.0)", log);
		Assert.Contains ("gizmo line RGBA(1.00, 0.00, 1.00, 1.00) (40.0, 0.0, 25.0) (55.0, 0.0, 10.0)", log);
		Assert.Contains ("gizmo icon enemyIcon.png RGBA(1.00, 0.00, 0.00, 1.00) (0.0, 0.0, -60.0)", log);
	}
}
