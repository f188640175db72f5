// Stand-in for the game engine's axis-aligned box: a centre and half-size (extents).
namespace UnityEngine {
	public struct Bounds {
		public Vector3 center, extents;

		public Bounds(Vector3 center, Vector3 size) {
			this.center = center;
			extents = size * 0.5f;
		}

		/// <summary>Grows the box to hold the other one.</summary>
		public void Encapsulate(Bounds other) {
			Vector3 a = center - extents, b = other.center - other.extents, c = center + extents, d = other.center + other.extents;
			Vector3 min = new Vector3(Mathf.Min(a.x, b.x), Mathf.Min(a.y, b.y), Mathf.Min(a.z, b.z));
			Vector3 max = new Vector3(Mathf.Max(c.x, d.x), Mathf.Max(c.y, d.y), Mathf.Max(c.z, d.z));
			center = (min + max) * 0.5f;
			extents = (max - min) * 0.5f;
		}

		public override string ToString() {
			return "Center: " + center + ", Extents: " + extents;
		}
	}
}
