// Stand-in for the engine's host: the player loop that sends the scripts their messages, the
// trigger pass, the input the host sets for a frame, the frame's draw list and the editor's gizmo
// pass. example/ and the tests drive the game through it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class PlayerLoop {
		/// <summary>
		/// Every MonoBehaviour in creation order.
		/// </summary>
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour> ();
		internal static List<(int depth, Texture2D image)> drawing = new List<(int, Texture2D)> ();
		private static List<(CharacterController, Collider)> touching = new List<(CharacterController, Collider)> ();

		/// <summary>
		/// The last frame's draw list, back to front.
		/// </summary>
		public static List<Texture2D> draws = new List<Texture2D> ();
		/// <summary>
		/// Set when Application.Quit was called.
		/// </summary>
		public static bool quit;

		/// <summary>
		/// Unloads every object and resets the engine's state, for loading the level anew.
		/// </summary>
		public static void Clear () {
			GameObject.loaded.Clear ();
			behaviours.Clear ();
			touching.Clear ();
			draws.Clear ();
			Input.heldAxes.Clear ();
			Input.frameAxes.Clear ();
			Input.mouseButtonDown = false;
			Input.keyDown = null;
			Time.time = 0f;
			RenderSettings.fog = false;
			quit = false;
		}

		public static void Click () {
			Input.mouseButtonDown = true;
		}

		public static void Press (KeyCode key) {
			Input.keyDown = key;
		}

		/// <summary>
		/// Holds the axis at value until it is set again.
		/// </summary>
		public static void HoldAxis (string axisName, float value) {
			Input.heldAxes[axisName] = value;
		}

		/// <summary>
		/// Sets the axis for the next frame only.
		/// </summary>
		public static void MoveAxisOnce (string axisName, float value) {
			Input.frameAxes[axisName] = value;
		}

		/// <summary>
		/// Plays the frames that fit in the given seconds, stopping early on Application.Quit.
		/// </summary>
		public static void Play (float seconds) {
			for (int i = 0; i < Math.Round (seconds / Time.deltaTime) && !quit; i++) {
				Frame ();
			}
		}

		/// <summary>
		/// One frame: Start where it has not run yet, FixedUpdate, triggers, Update and OnGUI.
		/// </summary>
		public static void Frame () {
			MonoBehaviour[] all = behaviours.ToArray ();
			foreach (MonoBehaviour b in all) {
				if (!b.started) {
					b.started = true;
					Send (b, "Start");
				}
			}
			SendEnabled (all, "FixedUpdate");
			Triggers ();
			SendEnabled (all, "Update");
			drawing.Clear ();
			foreach (MonoBehaviour b in all) {
				GUI.depth = 0;
				if (b.enabled) {
					Send (b, "OnGUI");
				}
			}
			draws = drawing.OrderByDescending (d => d.depth).Select (d => d.image).ToList ();
			Input.mouseButtonDown = false;
			Input.keyDown = null;
			Input.frameAxes.Clear ();
			Time.time += Time.deltaTime;
		}

		/// <summary>
		/// Draws every behaviour's gizmos once, as the editor's scene view does.
		/// </summary>
		public static void DrawGizmos () {
			foreach (MonoBehaviour b in behaviours.ToArray ()) {
				Gizmos.color = new Color (1f, 1f, 1f, 1f);
				Gizmos.matrix = Matrix4x4.identity;
				Send (b, "OnDrawGizmos");
			}
		}

		private static void SendEnabled (MonoBehaviour[] all, string message) {
			foreach (MonoBehaviour b in all) {
				if (b.enabled) {
					Send (b, message);
				}
			}
		}

		/// <summary>
		/// Calls the script's method of that name, private or public, if it has one.
		/// </summary>
		internal static void Send (MonoBehaviour b, string message, params object[] args) {
			MethodInfo method = b.GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null) {
				method.Invoke (b, args);
			}
		}

		/// <summary>
		/// A controller overlaps a trigger of another object when its sphere reaches into it; each
		/// begin and end goes to the behaviours of both objects.
		/// </summary>
		private static void Triggers () {
			List<Component> components = GameObject.loaded.SelectMany (o => o.components).ToList ();
			List<(CharacterController, Collider)> now = new List<(CharacterController, Collider)> ();
			foreach (CharacterController controller in components.OfType<CharacterController> ()) {
				foreach (Collider trigger in components.OfType<Collider> ()) {
					if (trigger.isTrigger && trigger.gameObject != controller.gameObject
						&& trigger.Distance (controller.transform.position) < controller.radius) {
						now.Add ((controller, trigger));
					}
				}
			}
			foreach ((CharacterController controller, Collider trigger) in now.Except (touching).ToList ()) {
				Both (controller, trigger, "OnTriggerEnter");
			}
			foreach ((CharacterController controller, Collider trigger) in touching.Except (now).ToList ()) {
				Both (controller, trigger, "OnTriggerExit");
			}
			touching = now;
		}

		private static void Both (CharacterController controller, Collider trigger, string message) {
			foreach (MonoBehaviour b in trigger.gameObject.components.OfType<MonoBehaviour> ().ToList ()) {
				Send (b, message, controller);
			}
			foreach (MonoBehaviour b in controller.gameObject.components.OfType<MonoBehaviour> ().ToList ()) {
				Send (b, message, trigger);
			}
		}
	}
}
