// Stand-in for the Unity engine (not the engine itself): the host's side, which Unity does on its
// own: the build list and how each scene's objects are made, loading scenes, running frames, the
// keys held and prefabs kept out of the scene.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public static class Engine {
		public const float fixedStep = 0.02f;

		/// <summary>
		/// Scene names by build index.
		/// </summary>
		public static string[] buildList = new string[0];

		/// <summary>
		/// Makes the objects of the named scene when it loads.
		/// </summary>
		public static Action<string> sceneMaker;

		public static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode> ();

		/// <summary>
		/// Every object of the loaded scene, and its prefabs.
		/// </summary>
		public static readonly List<GameObject> objects = new List<GameObject> ();

		internal static readonly Dictionary<GameObject, float> destroyTimers = new Dictionary<GameObject, float> ();
		internal static int levelToLoad = -1;

		/// <summary>
		/// An object that scripts can instantiate, kept out of the scene: it never runs or collides.
		/// </summary>
		public static GameObject Prefab (string name) {
			GameObject prefab = new GameObject (name);
			prefab.inScene = false;
			return prefab;
		}

		/// <summary>
		/// One frame: Start for scripts that have not started, FixedUpdate (while time runs), Update,
		/// the agents' steps, then what was destroyed goes (OnDestroy) and a scene asked for loads.
		/// </summary>
		public static void RunFrame () {
			Time.deltaTime = fixedStep * Time.timeScale;
			foreach (MonoBehaviour script in Scripts ()) {
				if (!script.started && Runs (script)) {
					script.started = true;
					Call (script, "Start");
				}
			}
			if (Time.timeScale > 0) {
				Call ("FixedUpdate");
			}
			Call ("Update");
			foreach (GameObject obj in objects.ToArray ()) {
				NavMeshAgent agent = obj.GetComponent<NavMeshAgent> ();
				if (agent != null && agent.enabled && obj.activeInHierarchy) {
					agent.Move (Time.deltaTime);
				}
			}
			foreach (GameObject obj in new List<GameObject> (destroyTimers.Keys)) {
				destroyTimers [obj] -= Time.deltaTime;
				if (destroyTimers [obj] <= 0) {
					Remove (obj);
				}
			}
			if (levelToLoad >= 0) {
				Load (levelToLoad);
			}
		}

		static void Load (int index) {
			foreach (GameObject obj in objects) {
				Destroyed (obj);
			}
			objects.Clear ();
			destroyTimers.Clear ();
			levelToLoad = -1;
			Application.loadedLevel = index;
			Application.loadedLevelName = buildList [index];
			sceneMaker (buildList [index]);
		}

		/// <summary>
		/// Destroys the object and everything under it.
		/// </summary>
		static void Remove (GameObject target) {
			destroyTimers.Remove (target);
			foreach (GameObject obj in objects.ToArray ()) {
				for (Transform t = obj.transform; t != null; t = t.parent) {
					if (t.gameObject == target) {
						Destroyed (obj);
						objects.Remove (obj);
						break;
					}
				}
			}
		}

		/// <summary>
		/// Marks the object destroyed and calls OnDestroy on its scripts that have started.
		/// </summary>
		static void Destroyed (GameObject obj) {
			obj.destroyed = true;
			foreach (Component component in obj.components) {
				MonoBehaviour script = component as MonoBehaviour;
				if (script != null && script.started) {
					Call (script, "OnDestroy");
				}
			}
		}

		static List<MonoBehaviour> Scripts () {
			List<MonoBehaviour> scripts = new List<MonoBehaviour> ();
			foreach (GameObject obj in objects.ToArray ()) {
				foreach (Component component in obj.components) {
					if (component is MonoBehaviour) {
						scripts.Add ((MonoBehaviour)component);
					}
				}
			}
			return scripts;
		}

		static bool Runs (MonoBehaviour script) {
			return script.enabled && script.gameObject.activeInHierarchy;
		}

		static void Call (string methodName) {
			foreach (MonoBehaviour script in Scripts ()) {
				if (script.started && Runs (script)) {
					Call (script, methodName);
				}
			}
		}

		static void Call (MonoBehaviour script, string methodName) {
			MethodInfo method = script.GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null) {
				Call (script, method, null);
			}
		}

		internal static void Call (Component target, MethodInfo method, object[] args) {
			method.Invoke (target, BindingFlags.DoNotWrapExceptions, null, args, null);
		}
	}
}
