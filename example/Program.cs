// The host's part of starting the game: loads the level, then plays it from typed input, one
// command a line (the README lists them), until Application.Quit or the end of input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

// With the invariant culture, float.Parse reads "0.5" the same on any machine, and the
// interpolated numbers in Status always use a dot.
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
Level.Load ();
string line;
// The loop ends either when a script calls Application.Quit or when ReadLine returns null at the
// end of input.
while (!PlayerLoop.quit && (line = Console.ReadLine ()) != null) {
	string[] word = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
	// RemoveEmptyEntries turns a blank or all-space line into an empty array. FirstOrDefault then
	// gives null, and the null case ignores the line.
	switch (word.FirstOrDefault ()) {
	case "wait":
		// Play runs Round(seconds / 0.02) frames, so "wait 1" plays 50 frames.
		PlayerLoop.Play (Number (word[1]));
		break;
	case "click":
		PlayerLoop.Click ();
		break;
	case "key":
		// Only the KeyCode names P and Escape parse, case-sensitive. Any other word throws.
		PlayerLoop.Press (Enum.Parse<KeyCode> (word[1]));
		break;
	case "move":
		// Both axes stay held until the next move command. By contrast, mouse sets Mouse X for the
		// next frame only.
		PlayerLoop.HoldAxis ("Horizontal", Number (word[1]));
		PlayerLoop.HoldAxis ("Vertical", Number (word[2]));
		break;
	case "mouse":
		PlayerLoop.MoveAxisOnce ("Mouse X", Number (word[1]));
		break;
	case "status":
		Console.WriteLine (Status ());
		break;
	case "gizmos":
		PlayerLoop.DrawGizmos ();
		break;
	case null:
		break;
	default:
		Console.WriteLine ("unknown command: " + line);
		break;
	}
}
if (PlayerLoop.quit) {
	Console.WriteLine ("quit");
}

static float Number (string text) {
	return float.Parse (text);
}

// Builds one status line from the player, every object tagged Enemy and the last frame's draws.
// The draws are listed back to front, each shown by its texture name or, when unnamed, by its
// pixel at (0, 0).
static string Status () {
	GameObject player = GameObject.Find ("Player");
	Player control = (Player) player.GetComponent (typeof(Player));
	CharacterMotor motor = (CharacterMotor) player.GetComponent (typeof(CharacterMotor));
	Light light = (Light) player.transform.GetComponentInChildren (typeof(Light));
	string text = $"time {Time.time:F2} | player {player.transform.position} yaw {player.transform.eulerAngles.y:F0}"
		+ $" speed {motor.movement.maxForwardSpeed} safe {control.isSafe} swimming {control.swimming} dead {control.dead}"
		+ $" paused {control.paused} light {light.intensity} fog {RenderSettings.fog}";
	foreach (GameObject enemy in GameObject.FindGameObjectsWithTag ("Enemy")) {
		EnemyControlSM sm = (EnemyControlSM) enemy.GetComponent (typeof(EnemyControlSM));
		text += " | " + enemy.name + " " + sm.state + " " + enemy.transform.position;
	}
	return text + " | draws: " + string.Join (", ", PlayerLoop.draws.Select (t => t.name ?? t.GetPixel (0, 0).ToString ()));
}
