// Stand-in for the Unity engine (not the engine itself): Object, GameObject, Component,
// Behaviour and MonoBehaviour, with messages sent by name as the engine sends them.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;
		internal bool destroyed;

		/// <summary>
		/// False for null and for a destroyed object; a component goes with its object.
		/// </summary>
		public static implicit operator bool (Object obj) {
			Component component = obj as Component;
			if (component != null) {
				obj = component.gameObject;
			}
			return obj != null && !obj.destroyed;
		}

		/// <summary>
		/// Copies a GameObject and its components into the scene, where they start on the next frame.
		/// </summary>
		public static Object Instantiate (Object original) {
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject (source.name + "(Clone)");
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.SetActive (source.activeSelf);
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			foreach (Component component in source.components) {
				if (!(component is Transform)) {
					copy.components.Add (component.CopyTo (copy));
				}
			}
			return copy;
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject copy = (GameObject)Instantiate (original);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		/// <summary>
		/// Removes the object at the end of the frame.
		/// </summary>
		public static void Destroy (Object obj) {
			Destroy (obj, 0f);
		}

		/// <summary>
		/// Removes the object at the end of the frame in which t seconds have passed.
		/// </summary>
		public static void Destroy (Object obj, float t) {
			Engine.destroyTimers [(GameObject)obj] = t;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public int layer;
		internal bool inScene = true;
		internal List<Component> components = new List<Component> ();

		public GameObject (string name) {
			this.name = name;
			activeSelf = true;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public Transform transform { get; private set; }
		public bool activeSelf { get; private set; }

		/// <summary>
		/// Active itself, in the scene (not a prefab) and under active parents.
		/// </summary>
		public bool activeInHierarchy {
			get {
				if (!activeSelf || destroyed) {
					return false;
				}
				return transform.parent == null ? inScene : transform.parent.gameObject.activeInHierarchy;
			}
		}

		public void SetActive (bool value) {
			activeSelf = value;
		}

		public T AddComponent<T> () where T : Component, new () {
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () {
			foreach (Component component in components) {
				if (component is T) {
					return (T)(object)component;
				}
			}
			return default (T);
		}

		public static GameObject FindGameObjectWithTag (string tag) {
			foreach (GameObject obj in Engine.objects) {
				if (obj.tag == tag && obj.activeInHierarchy) {
					return obj;
				}
			}
			return null;
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }

		public T GetComponent<T> () {
			return gameObject.GetComponent<T> ();
		}

		internal Component CopyTo (GameObject owner) {
			Component copy = (Component)MemberwiseClone ();
			copy.gameObject = owner;
			MonoBehaviour script = copy as MonoBehaviour;
			if (script != null) {
				script.started = false;
			}
			return copy;
		}

		public void SendMessage (string methodName) {
			SendMessage (methodName, null, SendMessageOptions.RequireReceiver);
		}

		/// <summary>
		/// Calls methodName, private ones too, on every script of this object whose parameters fit.
		/// </summary>
		public void SendMessage (string methodName, object value, SendMessageOptions options) {
			if (!Send (gameObject, methodName, value) && options == SendMessageOptions.RequireReceiver) {
				Debug.Log ("SendMessage " + methodName + " has no receiver!");
			}
		}

		/// <summary>
		/// As SendMessage, on this object and then on each of its parents.
		/// </summary>
		public void SendMessageUpwards (string methodName, object value, SendMessageOptions options) {
			bool received = false;
			for (Transform t = transform; t != null; t = t.parent) {
				received |= Send (t.gameObject, methodName, value);
			}
			if (!received && options == SendMessageOptions.RequireReceiver) {
				Debug.Log ("SendMessageUpwards " + methodName + " has no receiver!");
			}
		}

		static bool Send (GameObject target, string methodName, object value) {
			if (!target.activeInHierarchy) {
				return false;
			}
			object[] args = value == null ? new object[0] : new object[] { value };
			bool received = false;
			foreach (Component component in target.components.ToArray ()) {
				if (!(component is MonoBehaviour)) {
					continue;
				}
				foreach (MethodInfo method in component.GetType ().GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
					ParameterInfo[] parameters = method.GetParameters ();
					if (method.Name == methodName && parameters.Length == args.Length
						&& (args.Length == 0 || parameters [0].ParameterType.IsInstanceOfType (value))) {
						Engine.Call (component, method, args);
						received = true;
						break;
					}
				}
			}
			return received;
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	/// <summary>
	/// The base of the scripts: the engine calls their Start, FixedUpdate and Update by name.
	/// </summary>
	public class MonoBehaviour : Behaviour {
		internal bool started;
	}

	public class HideInInspector : System.Attribute {
	}
}
