// A plain stand-in for Unity's engine, written for this project's calls: not Unity.
// The host's loop, which is no Unity API: it holds the scene and the prefabs, creates nothing,
// and calls the behaviours' Start, FixedUpdate and Update each frame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class Engine {

		internal static readonly List<GameObject> Scene = new List<GameObject> ();
		internal static readonly Dictionary<string, GameObject> Prefabs = new Dictionary<string, GameObject> ();
		static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour> ();

		// Runs frames: Start once on each behaviour that has not started, then FixedUpdate, the
		// rigidbodies' motion and Update; objects made during a frame start in the next.
		public static void Frame (int count = 1) {
			for (int frame = 0; frame < count; ++frame) {
				List<MonoBehaviour> behaviours = Scene.SelectMany (each => each.components.OfType<MonoBehaviour> ()).ToList ();
				foreach (MonoBehaviour behaviour in behaviours) {
					if (started.Add (behaviour)) {
						Send (behaviour, "Start");
					}
				}
				foreach (MonoBehaviour behaviour in behaviours) {
					Send (behaviour, "FixedUpdate");
				}
				foreach (Rigidbody body in Scene.SelectMany (each => each.components.OfType<Rigidbody> ()).ToList ()) {
					body.transform.position += body.velocity * Time.deltaTime;
				}
				foreach (MonoBehaviour behaviour in behaviours) {
					Send (behaviour, "Update");
				}
				Time.time += Time.deltaTime;
				Input.held.CopyTo (Input.heldBefore, 0);
			}
		}

		// Unity's messages are private methods found by name; a destroyed object gets none.
		static void Send (MonoBehaviour behaviour, string message) {
			MethodInfo method = behaviour.GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null && behaviour.Alive) {
				method.CreateDelegate<Action> (behaviour) ();
			}
		}

		// Puts the mouse at a pixel, with the left button held or not.
		public static void Mouse (float x, float y, bool held) {
			Input.mousePosition = new Vector3 (x, y, 0f);
			Input.held [0] = held;
		}

		// Takes the object and its children out of the scene, for Resources.Load to hand out.
		public static void RegisterPrefab (string name, GameObject prefab) {
			foreach (GameObject each in prefab.Hierarchy ()) {
				Scene.Remove (each);
			}
			Prefabs [name] = prefab;
		}

		public static void Clear () {
			Scene.Clear ();
			Prefabs.Clear ();
			started.Clear ();
			Time.time = 0f;
			Mouse (0f, 0f, false);
			Input.heldBefore [0] = false;
			PlayerPrefs.Clear ();
		}
	}
}
