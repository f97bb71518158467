// Stand-in for the engine's object model: objects, components and transforms, with only the
// members the game's scripts, the controller stand-ins and example/ use.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

	public class Object {
		public string name;

		public static implicit operator bool (Object o) {
			return !ReferenceEquals (o, null);
		}
	}

	public class GameObject : Object {
		/// <summary>
		/// The loaded objects in creation order; PlayerLoop.Clear empties it.
		/// </summary>
		internal static List<GameObject> loaded = new List<GameObject> ();

		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component> ();

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			loaded.Add (this);
		}

		public T AddComponent<T> () where T : Component, new() {
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			MonoBehaviour behaviour = component as MonoBehaviour;
			if (behaviour) {
				PlayerLoop.behaviours.Add (behaviour);
			}
			return component;
		}

		public Component GetComponent (Type type) {
			return components.Find (type.IsInstanceOfType);
		}

		public void SendMessage (string methodName) {
			foreach (Component c in components.ToArray ()) {
				if (c is MonoBehaviour) {
					PlayerLoop.Send ((MonoBehaviour) c, methodName);
				}
			}
		}

		public static GameObject Find (string name) {
			return loaded.Find (o => o.name == name);
		}

		public static GameObject[] FindGameObjectsWithTag (string tag) {
			return loaded.FindAll (o => o.tag == tag).ToArray ();
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		public string tag {
			get { return gameObject.tag; }
		}

		/// <summary>
		/// The object's first Collider, or null.
		/// </summary>
		public Collider collider {
			get { return (Collider) GetComponent (typeof(Collider)); }
		}

		public Component GetComponent (Type type) {
			return gameObject.GetComponent (type);
		}

		/// <summary>
		/// Looks on this object first, then depth first through its children.
		/// </summary>
		public Component GetComponentInChildren (Type type) {
			Component found = GetComponent (type);
			foreach (Transform child in transform) {
				found = found ?? child.GetComponentInChildren (type);
			}
			return found;
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;
	}

	/// <summary>
	/// Keeps a child's offset and rotation relative to its parent, so the child moves with it.
	/// There is no scale.
	/// </summary>
	public class Transform : Component, IEnumerable {
		private Vector3 localPosition;
		private Quaternion localRotation = Quaternion.identity;
		private Transform parentTransform;
		private List<Transform> children = new List<Transform> ();

		public Vector3 position {
			get { return parentTransform ? parentTransform.rotation * localPosition + parentTransform.position : localPosition; }
			set { localPosition = parentTransform ? Quaternion.Inverse (parentTransform.rotation) * (value - parentTransform.position) : value; }
		}

		public Quaternion rotation {
			get { return parentTransform ? parentTransform.rotation * localRotation : localRotation; }
			set { localRotation = parentTransform ? Quaternion.Inverse (parentTransform.rotation) * value : value; }
		}

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
		}

		/// <summary>
		/// Setting the parent keeps the world position and rotation.
		/// </summary>
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				if (parentTransform) {
					parentTransform.children.Remove (this);
				}
				parentTransform = value;
				if (value) {
					value.children.Add (this);
				}
				position = p;
				rotation = r;
			}
		}

		public Matrix4x4 localToWorldMatrix {
			get { return new Matrix4x4 (position, rotation); }
		}

		/// <summary>
		/// Searches direct children only.
		/// </summary>
		public Transform Find (string name) {
			return children.Find (c => c.gameObject.name == name);
		}

		public IEnumerator GetEnumerator () {
			return children.GetEnumerator ();
		}
	}
}
