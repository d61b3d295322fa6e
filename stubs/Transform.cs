// Stand-in for the Unity engine (not the engine itself): Transform, where a child moves and turns
// with its parent.
namespace UnityEngine {

	public class Transform : Component {
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		/// <summary>
		/// Set by the host when it builds a scene; the child keeps its local position and rotation.
		/// </summary>
		public Transform parent;

		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : parent.rotation.Inverse () * (value - parent.position); }
		}

		public Quaternion rotation {
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : parent.rotation.Inverse () * value; }
		}

		public Vector3 up { get { return rotation * Vector3.up; } }

		public Transform root {
			get {
				Transform top = this;
				while (top.parent != null) {
					top = top.parent;
				}
				return top;
			}
		}

		/// <summary>
		/// Moves along the object's own axes.
		/// </summary>
		public void Translate (Vector3 translation) {
			position = position + rotation * translation;
		}

		public void LookAt (Vector3 worldPosition) {
			Vector3 forward = worldPosition - position;
			if (forward.magnitude > 0) {
				rotation = Quaternion.LookRotation (forward);
			}
		}

		public Vector3 TransformDirection (Vector3 direction) {
			return rotation * direction;
		}
	}
}
