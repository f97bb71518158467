// Stand-in for the engine's services: time, input, the screen and its GUI, gizmos, lights and
// logging, with only the members the game, the controller stand-ins and example/ use. The host
// (PlayerLoop) sets time and input for each frame and keeps what GUI and Gizmos draw.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public static class Time {
		public const float deltaTime = 0.02f;
		public const float fixedDeltaTime = 0.02f;
		public static float time { get; internal set; }
	}

	public enum KeyCode { P, Escape }

	/// <summary>
	/// Answers what the host set for the current frame.
	/// </summary>
	public static class Input {
		internal static bool mouseButtonDown;
		internal static KeyCode? keyDown;
		internal static Dictionary<string, float> heldAxes = new Dictionary<string, float> ();
		internal static Dictionary<string, float> frameAxes = new Dictionary<string, float> ();

		public static bool GetMouseButtonDown (int button) {
			return button == 0 && mouseButtonDown;
		}

		public static bool GetKeyDown (KeyCode key) {
			return keyDown == key;
		}

		public static float GetAxis (string axisName) {
			float value;
			if (!frameAxes.TryGetValue (axisName, out value)) {
				heldAxes.TryGetValue (axisName, out value);
			}
			return value;
		}
	}

	public static class Application {
		/// <summary>
		/// Recorded for the host, which stops on it.
		/// </summary>
		public static void Quit () {
			PlayerLoop.quit = true;
		}
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine (message);
		}
	}

	public static class Screen {
		public const int width = 1920;
		public const int height = 1080;
		public static bool showCursor = true;
	}

	/// <summary>
	/// Keeps only the pixels that are set; there is no image data.
	/// </summary>
	public class Texture2D : Object {
		private Dictionary<(int, int), Color> pixels = new Dictionary<(int, int), Color> ();

		public Texture2D (int width, int height) {
		}

		public void SetPixel (int x, int y, Color color) {
			pixels[(x, y)] = color;
		}

		public Color GetPixel (int x, int y) {
			Color color;
			pixels.TryGetValue ((x, y), out color);
			return color;
		}

		public void Apply () {
		}
	}

	public class GUIStyleState {
		public Texture2D background;
	}

	public class GUIStyle {
		public GUIStyleState normal = new GUIStyleState ();
	}

	/// <summary>
	/// Each draw goes to the frame's draw list with the depth in force; a smaller depth draws on top.
	/// </summary>
	public static class GUI {
		public static int depth;

		public static void Label (Rect position, Texture2D image, GUIStyle style) {
			PlayerLoop.drawing.Add ((depth, image));
		}

		public static void DrawTexture (Rect position, Texture2D image) {
			PlayerLoop.drawing.Add ((depth, image));
		}
	}

	/// <summary>
	/// Each call prints one line: the shape, its colour and its points in world space.
	/// </summary>
	public static class Gizmos {
		public static Color color;
		public static Matrix4x4 matrix;

		public static void DrawLine (Vector3 from, Vector3 to) {
			Print ("line", matrix.MultiplyPoint (from) + " " + matrix.MultiplyPoint (to));
		}

		public static void DrawSphere (Vector3 center, float radius) {
			Print ("sphere", matrix.MultiplyPoint (center) + FormattableString.Invariant ($" radius {radius}"));
		}

		public static void DrawWireSphere (Vector3 center, float radius) {
			Print ("wire sphere", matrix.MultiplyPoint (center) + FormattableString.Invariant ($" radius {radius}"));
		}

		public static void DrawWireCube (Vector3 center, Vector3 size) {
			Print ("wire cube", matrix.MultiplyPoint (center) + " size " + size);
		}

		/// <summary>
		/// An icon stands at a world position.
		/// </summary>
		public static void DrawIcon (Vector3 center, string name) {
			Print ("icon " + name, center.ToString ());
		}

		private static void Print (string shape, string points) {
			Console.WriteLine ("gizmo " + shape + " " + color + " " + points);
		}
	}

	public class Light : Behaviour {
		public float intensity = 1f;
	}

	public static class RenderSettings {
		public static bool fog;
	}
}
