// Stand-in for the game engine's rotation quaternion. Euler angles are in degrees and turn about z,
// then x, then y, as Transform's do.
using System;

namespace UnityEngine {
	public struct Quaternion {
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion Euler(Vector3 euler) {
			return Axis(Vector3.up, euler.y) * Axis(Vector3.right, euler.x) * Axis(Vector3.forward, euler.z);
		}

		static Quaternion Axis(Vector3 axis, float degrees) {
			double half = degrees * Math.PI / 360.0;
			float s = (float)Math.Sin(half);
			return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(half));
		}

		/// <summary>The rotation that looks along forward with y up (none for a zero vector).</summary>
		public static Quaternion LookRotation(Vector3 forward) {
			float length = (float)Math.Sqrt(forward.x * forward.x + forward.y * forward.y + forward.z * forward.z);
			if (length == 0f) return Euler(Vector3.zero);
			return Euler(new Vector3(Degrees(Math.Asin(-forward.y / length)), Degrees(Math.Atan2(forward.x, forward.z)), 0f));
		}

		public static Quaternion Inverse(Quaternion q) {
			return new Quaternion(-q.x, -q.y, -q.z, q.w);
		}

		public static Quaternion operator *(Quaternion a, Quaternion b) {
			return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		/// <summary>The Euler angles, each from 0 to 360.</summary>
		public Vector3 eulerAngles {
			get {
				double sx = Math.Max(-1.0, Math.Min(1.0, -2.0 * (y * z - w * x)));
				if (Math.Abs(sx) > 0.9999) return new Vector3(Degrees(Math.Asin(sx)), Degrees(Math.Atan2(-2.0 * (x * z - w * y), 1.0 - 2.0 * (y * y + z * z))), 0f);
				return new Vector3(Degrees(Math.Asin(sx)), Degrees(Math.Atan2(2.0 * (x * z + w * y), 1.0 - 2.0 * (x * x + y * y))),
					Degrees(Math.Atan2(2.0 * (x * y + w * z), 1.0 - 2.0 * (x * x + z * z))));
			}
		}

		static float Degrees(double radians) {
			double d = radians * 180.0 / Math.PI;
			return (float)(d < 0 ? d + 360.0 : d);
		}
	}
}
