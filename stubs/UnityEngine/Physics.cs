// Stand-in for the engine's colliders: trigger volumes and a character controller on the ground
// plane y = 0. There is no physics beyond what PlayerLoop's trigger pass needs.
using System;

namespace UnityEngine {

	public class Collider : Component {
		public bool isTrigger;

		/// <summary>
		/// How far a point lies outside this collider, 0 inside.
		/// </summary>
		internal virtual float Distance (Vector3 point) {
			return float.MaxValue;
		}
	}

	public class SphereCollider : Collider {
		public Vector3 center;
		public float radius = 0.5f;

		internal override float Distance (Vector3 point) {
			return Math.Max (0f, Vector3.Distance (point, transform.position + center) - radius);
		}
	}

	/// <summary>
	/// Axis-aligned, with no scale.
	/// </summary>
	public class BoxCollider : Collider {
		public Vector3 center;
		public Vector3 size = new Vector3 (1f, 1f, 1f);

		internal override float Distance (Vector3 point) {
			Vector3 d = point - transform.position - center;
			return new Vector3 (Outside (d.x, size.x), Outside (d.y, size.y), Outside (d.z, size.z)).magnitude;
		}

		private static float Outside (float offset, float extent) {
			return Math.Max (0f, Math.Abs (offset) - extent / 2f);
		}
	}

	/// <summary>
	/// A sphere of radius about its object's position that stands on the ground plane y = 0.
	/// </summary>
	public class CharacterController : Collider {
		public float radius = 0.5f;

		public bool isGrounded {
			get { return transform.position.y <= 0f; }
		}

		public void Move (Vector3 motion) {
			Vector3 p = transform.position + motion;
			if (p.y < 0f) {
				p.y = 0f;
			}
			transform.position = p;
		}
	}
}
