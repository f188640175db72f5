// Stand-in for the game engine's base object (UnityEngine.Object). The engine is not rebuilt:
// this keeps the name, the engine's rule that a destroyed object compares equal to null, and
// Destroy with a delay (carried out by EngineLoop).
namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;

		public static void Destroy(Object obj, float t = 0f) {
			if (obj) EngineLoop.ScheduleDestroy(obj, t);
		}

		internal virtual void DestroyNow() {
			destroyed = true;
		}

		static bool IsNull(Object o) {
			return ReferenceEquals(o, null) || o.destroyed;
		}

		public static implicit operator bool(Object o) {
			return !IsNull(o);
		}

		public static bool operator ==(Object a, Object b) {
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		public override bool Equals(object other) {
			return base.Equals(other);
		}

		public override int GetHashCode() {
			return base.GetHashCode();
		}

		public override string ToString() {
			return name;
		}
	}
}
