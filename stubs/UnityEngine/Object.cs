// A plain stand-in for Unity's engine, written for this project's calls: not Unity.
// Objects, the scene's game objects, their components and transforms.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Object {

		internal bool destroyed;

		public virtual string name { get; set; }

		internal virtual bool Alive { get { return !destroyed; } }

		// A destroyed object compares equal to null, as in Unity.
		public static bool operator == (Object a, Object b) {
			bool aGone = (object)a == null || !a.Alive;
			bool bGone = (object)b == null || !b.Alive;
			return aGone || bGone ? aGone && bGone : ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b) {
			return !(a == b);
		}

		public override bool Equals (object other) {
			return this == other as Object;
		}

		public override int GetHashCode () {
			return base.GetHashCode ();
		}

		// Copies a game object with its children and components, which start in the next frame.
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject copy = Copy ((GameObject)original, null);
			copy.transform.position = position;
			return copy;
		}

		static GameObject Copy (GameObject original, Transform parent) {
			GameObject copy = new GameObject (original.name);
			copy.tag = original.tag;
			copy.layer = original.layer;
			copy.transform.parent = parent;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localScale = original.transform.localScale;
			foreach (Component component in original.components) {
				Component clone = (Component)component.MemberwiseClone ();
				clone.gameObject = copy;
				copy.components.Add (clone);
			}
			foreach (Transform child in original.transform.children) {
				Copy (child.gameObject, copy.transform);
			}
			return copy;
		}

		/// <summary>
		/// Removes the object and its children at once, unlike Unity, which delays destruction
		/// until after the current Update loop. Only a game object can be passed here, while Unity
		/// also destroys components.
		/// </summary>
		public static void Destroy (Object obj) {
			GameObject gameObject = (GameObject)obj;
			gameObject.transform.parent = null;
			foreach (GameObject each in gameObject.Hierarchy ().ToList ()) {
				each.destroyed = true;
				Engine.Scene.Remove (each);
			}
		}
	}

	public class GameObject : Object {

		public string tag = "Untagged";
		public int layer;
		public readonly Transform transform = new Transform ();
		internal readonly List<Component> components = new List<Component> ();

		public GameObject (string name) {
			this.name = name;
			transform.gameObject = this;
			Engine.Scene.Add (this);
		}

		internal IEnumerable<GameObject> Hierarchy () {
			yield return this;
			foreach (Transform child in transform.children) {
				foreach (GameObject each in child.gameObject.Hierarchy ()) {
					yield return each;
				}
			}
		}

		/// <summary>
		/// Sends no message, unlike Unity, which calls Awake as the component is added; here the
		/// first call a script gets is Start, in the next Frame.
		/// </summary>
		public T AddComponent<T> () where T : Component, new() {
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () where T : Component {
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T[] GetComponentsInChildren<T> () where T : Component {
			return Hierarchy ().SelectMany (each => each.components.OfType<T> ()).ToArray ();
		}

		public static GameObject Find (string name) {
			return Engine.Scene.FirstOrDefault (each => each.name == name);
		}

		public static GameObject FindGameObjectWithTag (string tag) {
			return Engine.Scene.FirstOrDefault (each => each.tag == tag);
		}

		public static GameObject[] FindGameObjectsWithTag (string tag) {
			return Engine.Scene.Where (each => each.tag == tag).ToArray ();
		}
	}

	public class Component : Object {

		public GameObject gameObject { get; internal set; }

		internal override bool Alive { get { return gameObject.Alive; } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public Transform transform { get { return gameObject.transform; } }

		public string tag { get { return gameObject.tag; } }

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody> (); } }

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T> ();
		}

		public T[] GetComponentsInChildren<T> () where T : Component {
			return gameObject.GetComponentsInChildren<T> ();
		}
	}

	public class Behaviour : Component {
	}

	public class MonoBehaviour : Behaviour {
	}

	// Positions only: a child keeps its offset from its parent; no rotation, and scale is a value.
	public class Transform : Component {

		internal Vector3 localPosition;
		internal readonly List<Transform> children = new List<Transform> ();
		Transform parentTransform;

		public Vector3 localScale = new Vector3 (1f, 1f, 1f);

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 world = position;
				if (parentTransform != null) {
					parentTransform.children.Remove (this);
				}
				parentTransform = value;
				if (value != null) {
					value.children.Add (this);
				}
				position = world;
			}
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild (int index) {
			return children [index];
		}
	}
}
