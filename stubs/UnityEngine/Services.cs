// A plain stand-in for Unity's engine, written for this project's calls: not Unity.
// The clock, input, randomness, screen, saved prefs, application and resources.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {

	public static class Time {

		public static float time { get; internal set; }

		public static float deltaTime { get { return 0.02f; } }
	}

	// The host sets the mouse through Engine.Mouse.
	public static class Input {

		internal static bool[] held = new bool[3];
		internal static bool[] heldBefore = new bool[3];

		public static Vector3 mousePosition { get; internal set; }

		public static bool GetMouseButton (int button) {
			return held [button];
		}

		// True only in the first frame that the button is held.
		public static bool GetMouseButtonDown (int button) {
			return held [button] && !heldBefore [button];
		}
	}

	public static class Random {

		static readonly System.Random generator = new System.Random ();

		public static float Range (float min, float max) {
			return min + (float)generator.NextDouble () * (max - min);
		}
	}

	public static class Mathf {

		public static float Abs (float f) {
			return System.Math.Abs (f);
		}
	}

	public static class Screen {

		public static int width { get { return 800; } }

		public static int height { get { return 600; } }
	}

	// Kept in PlayerPrefs.txt in the working directory, one key=value a line, read when first used.
	public static class PlayerPrefs {

		const string FileName = "PlayerPrefs.txt";
		static Dictionary<string, int> values;

		static Dictionary<string, int> Values {
			get {
				if (values == null) {
					values = new Dictionary<string, int> ();
					if (File.Exists (FileName)) {
						foreach (string line in File.ReadAllLines (FileName)) {
							string[] pair = line.Split ('=');
							if (pair.Length == 2) {
								values [pair [0].Trim ()] = int.Parse (pair [1]);
							}
						}
					}
				}
				return values;
			}
		}

		// Empties the prefs without reading the file again.
		internal static void Clear () {
			values = new Dictionary<string, int> ();
		}

		public static int GetInt (string key) {
			int value;
			return Values.TryGetValue (key, out value) ? value : 0;
		}

		public static void SetInt (string key, int value) {
			Values [key] = value;
		}

		public static void Save () {
			File.WriteAllLines (FileName, Values.Select (pair => pair.Key + "=" + pair.Value));
		}
	}

	public static class Application {

		// Set by the host.
		public static string loadedLevelName { get; set; }

		public static bool isLoadingLevel { get; set; }

		// No browser page hosts the game here, so the call is printed.
		public static void ExternalCall (string functionName, params object[] args) {
			System.Console.WriteLine ("ExternalCall " + functionName + "(" + string.Join (", ", args) + ")");
		}
	}

	public static class Resources {

		public static Object Load (string path) {
			GameObject prefab;
			return Engine.Prefabs.TryGetValue (path, out prefab) ? prefab : null;
		}
	}
}
