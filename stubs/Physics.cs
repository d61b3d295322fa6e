// Stand-in for the Unity engine (not the engine itself): colliders as plain shapes (spheres and
// upright capsules), ray and sphere queries against them, and rigidbodies pushed by explosions.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	/// <summary>
	/// A sphere of radius around center, in the object's own space.
	/// </summary>
	public class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 center;
		public float radius = 0.5f;

		public Rigidbody attachedRigidbody {
			get {
				for (Transform t = transform; t != null; t = t.parent) {
					Rigidbody body = t.GetComponent<Rigidbody> ();
					if (body != null) {
						return body;
					}
				}
				return null;
			}
		}

		/// <summary>
		/// The shape is every point within radius of the segment from bottom to top, in world space.
		/// </summary>
		internal virtual void Segment (out Vector3 bottom, out Vector3 top) {
			bottom = top = transform.position + transform.rotation * center;
		}

		internal float Distance (Vector3 point) {
			Vector3 bottom, top;
			Segment (out bottom, out top);
			Vector3 axis = top - bottom;
			float length = Vector3.Dot (axis, axis);
			float along = length > 0 ? Math.Clamp (Vector3.Dot (point - bottom, axis) / length, 0f, 1f) : 0f;
			return Vector3.Distance (point, bottom + axis * along) - radius;
		}
	}

	public class SphereCollider : Collider {
	}

	/// <summary>
	/// An upright capsule: height from end to end along the world's up axis.
	/// </summary>
	public class CapsuleCollider : Collider {
		public float height = 2f;

		internal override void Segment (out Vector3 bottom, out Vector3 top) {
			base.Segment (out bottom, out top);
			Vector3 half = Vector3.up * Math.Max (0f, height / 2 - radius);
			bottom = bottom - half;
			top = top + half;
		}
	}

	public class Rigidbody : Component {
		public Vector3 velocity;

		/// <summary>
		/// Pushes away from the explosion (lowered by upwardsModifier, which lifts the push), less
		/// with distance and not at all past radius.
		/// </summary>
		public void AddExplosionForce (float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier) {
			float distance = Vector3.Distance (transform.position, explosionPosition);
			if (distance > explosionRadius) {
				return;
			}
			Vector3 away = transform.position - (explosionPosition - Vector3.up * upwardsModifier);
			velocity = velocity + away.normalized * (explosionForce * (1 - distance / explosionRadius));
		}
	}

	public struct RaycastHit {
		public Collider collider { get; internal set; }
		public Transform transform { get { return collider.transform; } }
	}

	public struct LayerMask {
		public int value;

		public static implicit operator LayerMask (int value) {
			LayerMask mask;
			mask.value = value;
			return mask;
		}
	}

	public static class Physics {

		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo) {
			return Raycast (origin, direction, out hitInfo, float.PositiveInfinity, -1);
		}

		/// <summary>
		/// The nearest collider on layerMask that the ray meets within maxDistance; one that holds the
		/// origin is not met.
		/// </summary>
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) {
			hitInfo = new RaycastHit ();
			Vector3 ray = direction.normalized;
			float nearest = maxDistance;
			foreach (Collider collider in Colliders ()) {
				if ((layerMask & (1 << collider.gameObject.layer)) == 0 || collider.Distance (origin) <= 0) {
					continue;
				}
				float distance = Enter (collider, origin, ray);
				if (distance >= 0 && distance <= nearest) {
					nearest = distance;
					hitInfo.collider = collider;
				}
			}
			return hitInfo.collider != null;
		}

		public static Collider[] OverlapSphere (Vector3 position, float radius) {
			List<Collider> touched = new List<Collider> ();
			foreach (Collider collider in Colliders ()) {
				if (collider.Distance (position) <= radius) {
					touched.Add (collider);
				}
			}
			return touched.ToArray ();
		}

		static IEnumerable<Collider> Colliders () {
			foreach (GameObject obj in Engine.objects.ToArray ()) {
				if (!obj.activeInHierarchy) {
					continue;
				}
				foreach (Component component in obj.components) {
					Collider collider = component as Collider;
					if (collider != null && collider.enabled) {
						yield return collider;
					}
				}
			}
		}

		/// <summary>
		/// How far along the ray (from outside) it enters the shape: the nearest of the side and the
		/// two end spheres, or -1.
		/// </summary>
		static float Enter (Collider collider, Vector3 origin, Vector3 ray) {
			Vector3 bottom, top;
			collider.Segment (out bottom, out top);
			float r = collider.radius;
			float best = Math.Min (EnterSphere (bottom, r, origin, ray), EnterSphere (top, r, origin, ray));
			Vector3 axis = top - bottom;
			Vector3 offset = origin - bottom;
			float axisAxis = Vector3.Dot (axis, axis);
			float axisRay = Vector3.Dot (axis, ray);
			float axisOffset = Vector3.Dot (axis, offset);
			float a = axisAxis - axisRay * axisRay;
			float b = axisAxis * Vector3.Dot (ray, offset) - axisOffset * axisRay;
			float c = axisAxis * Vector3.Dot (offset, offset) - axisOffset * axisOffset - r * r * axisAxis;
			float h = b * b - a * c;
			if (axisAxis > 0 && a > 1e-6f && h >= 0) {
				float t = (-b - MathF.Sqrt (h)) / a;
				float along = axisOffset + t * axisRay;
				if (t >= 0 && along > 0 && along < axisAxis) {
					best = Math.Min (best, t);
				}
			}
			return best == float.PositiveInfinity ? -1 : best;
		}

		static float EnterSphere (Vector3 center, float radius, Vector3 origin, Vector3 ray) {
			Vector3 offset = origin - center;
			float b = Vector3.Dot (offset, ray);
			float h = b * b - (Vector3.Dot (offset, offset) - radius * radius);
			float t = h < 0 ? -1 : -b - MathF.Sqrt (h);
			return t >= 0 ? t : float.PositiveInfinity;
		}
	}
}
