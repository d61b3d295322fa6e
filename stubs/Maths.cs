// Stand-in for the Unity engine (not the engine itself): Vector3, Quaternion and Color, the maths
// done by System.Numerics.
using N = System.Numerics;

namespace UnityEngine {

	public struct Vector3 {
		public float x;
		public float y;
		public float z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		internal Vector3 (N.Vector3 v) : this (v.X, v.Y, v.Z) {
		}

		internal N.Vector3 numerics { get { return new N.Vector3 (x, y, z); } }
		internal float magnitude { get { return numerics.Length (); } }
		/// <summary>
		/// A vector shorter than 1e-5 is scaled to length one here, where Unity gives the zero
		/// vector.
		/// </summary>
		internal Vector3 normalized { get { return magnitude > 0 ? this * (1f / magnitude) : this; } }

		public static Vector3 forward { get { return new Vector3 (0, 0, 1); } }
		public static Vector3 right { get { return new Vector3 (1, 0, 0); } }
		internal static Vector3 up { get { return new Vector3 (0, 1, 0); } }

		public static Vector3 operator + (Vector3 a, Vector3 b) {
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b) {
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator * (Vector3 a, float d) {
			return new Vector3 (a.x * d, a.y * d, a.z * d);
		}

		public static float Distance (Vector3 a, Vector3 b) {
			return (a - b).magnitude;
		}

		internal static float Dot (Vector3 a, Vector3 b) {
			return N.Vector3.Dot (a.numerics, b.numerics);
		}

		public override string ToString () {
			return string.Format ("({0:F2}, {1:F2}, {2:F2})", x, y, z);
		}
	}

	public struct Quaternion {
		N.Quaternion q;

		Quaternion (N.Quaternion q) {
			this.q = q;
		}

		internal static Quaternion identity { get { return new Quaternion (N.Quaternion.Identity); } }

		/// <summary>
		/// A turn of angle degrees about axis.
		/// </summary>
		public static Quaternion AngleAxis (float angle, Vector3 axis) {
			return new Quaternion (N.Quaternion.CreateFromAxisAngle (axis.normalized.numerics, angle * System.MathF.PI / 180f));
		}

		/// <summary>
		/// The turn that points the forward axis along forward, keeping the up axis upward.
		/// </summary>
		internal static Quaternion LookRotation (Vector3 forward) {
			N.Vector3 f = forward.normalized.numerics;
			// A forward straight up or down gives NaN here, where Unity still returns a rotation.
			N.Vector3 r = N.Vector3.Normalize (N.Vector3.Cross (N.Vector3.UnitY, f));
			N.Vector3 u = N.Vector3.Cross (f, r);
			return new Quaternion (N.Quaternion.CreateFromRotationMatrix (new N.Matrix4x4 (r.X, r.Y, r.Z, 0, u.X, u.Y, u.Z, 0, f.X, f.Y, f.Z, 0, 0, 0, 0, 1)));
		}

		internal Quaternion Inverse () {
			return new Quaternion (N.Quaternion.Inverse (q));
		}

		/// <summary>
		/// b's turn, then a's.
		/// </summary>
		public static Quaternion operator * (Quaternion a, Quaternion b) {
			return new Quaternion (a.q * b.q);
		}

		public static Vector3 operator * (Quaternion rotation, Vector3 point) {
			return new Vector3 (N.Vector3.Transform (point.numerics, rotation.q));
		}
	}

	public struct Color {
		public float r;
		public float g;
		public float b;
		public float a;

		public Color (float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white { get { return new Color (1, 1, 1, 1); } }
		public static Color red { get { return new Color (1, 0, 0, 1); } }
	}
}
