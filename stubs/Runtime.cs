// Stand-in for the Unity engine (not the engine itself): time, keys, audio, scenes, saved ints,
// the log, animators, navigation agents and renderers.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public static class Time {
		/// <summary>
		/// The engine's fixed step, scaled by timeScale.
		/// </summary>
		public static float deltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1f;
	}

	public enum KeyCode { Escape = 27 }

	public static class Input {
		public static bool GetKey (KeyCode key) {
			return Engine.keysHeld.Contains (key);
		}
	}

	public static class AudioListener {
		public static bool pause;
	}

	public static class Application {
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }

		/// <summary>
		/// The scene of that name in the build list loads at the end of the frame.
		/// </summary>
		public static void LoadLevel (string name) {
			LoadLevel (Array.IndexOf (Engine.buildList, name));
		}

		public static void LoadLevel (int index) {
			if (index < 0 || index >= Engine.buildList.Length) {
				Debug.Log ("Level " + index + " couldn't be loaded: it is not in the build list");
				return;
			}
			Engine.levelToLoad = index;
		}

		public static void Quit () {
			Console.WriteLine ("Application: quit");
		}

		public static void OpenURL (string url) {
			Console.WriteLine ("Application: open " + url);
		}
	}

	/// <summary>
	/// Saved ints, kept for as long as the program runs.
	/// </summary>
	public static class PlayerPrefs {
		static readonly Dictionary<string, int> ints = new Dictionary<string, int> ();

		public static int GetInt (string key) {
			int value;
			return ints.TryGetValue (key, out value) ? value : 0;
		}

		public static void SetInt (string key, int value) {
			ints [key] = value;
		}
	}

	/// <summary>
	/// The engine's log, on standard error.
	/// </summary>
	public static class Debug {
		public static void Log (object message) {
			Console.Error.WriteLine (message);
		}

		public static void DrawRay (Vector3 start, Vector3 dir, Color color) {
		}
	}

	public class Animator : Behaviour {
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool> ();

		public void SetBool (string name, bool value) {
			bools [name] = value;
		}

		public bool GetBool (string name) {
			bool value;
			return bools.TryGetValue (name, out value) && value;
		}
	}

	/// <summary>
	/// Walks straight along the ground toward its destination at speed, facing where it goes, and
	/// stops within stoppingDistance.
	/// </summary>
	public class NavMeshAgent : Behaviour {
		public float speed;
		public float stoppingDistance;
		bool hasPath;
		Vector3 destination;

		public float remainingDistance { get { return hasPath ? Way ().magnitude : 0f; } }

		public bool SetDestination (Vector3 target) {
			destination = target;
			hasPath = true;
			return true;
		}

		Vector3 Way () {
			Vector3 from = transform.position;
			return new Vector3 (destination.x - from.x, 0, destination.z - from.z);
		}

		internal void Move (float deltaTime) {
			Vector3 way = Way ();
			float distance = way.magnitude;
			if (!hasPath || distance <= stoppingDistance || distance == 0) {
				return;
			}
			transform.rotation = Quaternion.LookRotation (way);
			transform.position = transform.position + way * (Math.Min (speed * deltaTime, distance) / distance);
		}
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material material = new Material ();
	}

	public class Material {
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color> ();

		public Color GetColor (string name) {
			Color color;
			return colors.TryGetValue (name, out color) ? color : new Color (0, 0, 0, 0);
		}

		public void SetColor (string name, Color color) {
			colors [name] = color;
		}
	}
}
