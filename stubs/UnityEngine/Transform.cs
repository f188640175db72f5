// Stand-in for the game engine's Transform: the parent/children hierarchy of GameObjects and their
// placement: a position, Euler rotation (degrees, applied z, then x, then y) and scale local to the
// parent, and the world position they give. Changing the parent keeps the world position, as the
// engine does.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Transform : Component {
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Vector3 localPosition { get; set; }

		public Vector3 localEulerAngles { get; set; }

		public Vector3 localScale { get; set; } = Vector3.one;

		public Vector3 position {
			get { return parentTransform != null ? parentTransform.TransformPoint(localPosition) : localPosition; }
			set { localPosition = parentTransform != null ? parentTransform.InverseTransformPoint(value) : value; }
		}

		public Transform parent {
			get { return parentTransform; }
			set { SetParent(value); }
		}

		public void SetParent(Transform value) {
			Vector3 world = position;
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = value;
			if (value != null) value.children.Add(this);
			position = world;
		}

		public int childCount {
			get { return children.Count; }
		}

		public Transform GetChild(int index) {
			return children[index];
		}

		/// <summary>A point local to this transform, in the world.</summary>
		public Vector3 TransformPoint(Vector3 point) {
			Vector3 s = localScale;
			Vector3 inParent = Rotate(new Vector3(point.x * s.x, point.y * s.y, point.z * s.z), false) + localPosition;
			return parentTransform != null ? parentTransform.TransformPoint(inParent) : inParent;
		}

		internal Vector3 InverseTransformPoint(Vector3 world) {
			Vector3 inParent = parentTransform != null ? parentTransform.InverseTransformPoint(world) : world;
			Vector3 p = Rotate(inParent - localPosition, true);
			Vector3 s = localScale;
			return new Vector3(s.x != 0f ? p.x / s.x : 0f, s.y != 0f ? p.y / s.y : 0f, s.z != 0f ? p.z / s.z : 0f);
		}

		/// <summary>Turns v by the local rotation (z, x, then y), or back when inverse.</summary>
		Vector3 Rotate(Vector3 v, bool inverse) {
			float sign = inverse ? -1f : 1f;
			Vector3 e = localEulerAngles;
			if (inverse) return Turn(Turn(Turn(v, 1, sign * e.y), 0, sign * e.x), 2, sign * e.z);
			return Turn(Turn(Turn(v, 2, e.z), 0, e.x), 1, e.y);
		}

		static Vector3 Turn(Vector3 v, int axis, float degrees) {
			if (degrees == 0f) return v;
			double r = degrees * Math.PI / 180.0;
			float c = (float)Math.Cos(r), s = (float)Math.Sin(r);
			switch (axis) {
				case 0: return new Vector3(v.x, v.y * c - v.z * s, v.y * s + v.z * c);
				case 1: return new Vector3(v.x * c + v.z * s, v.y, -v.x * s + v.z * c);
				default: return new Vector3(v.x * c - v.y * s, v.x * s + v.y * c, v.z);
			}
		}

		/// <summary>The rotation in the world (the parent's, then the local one).</summary>
		public Quaternion rotation {
			get {
				Quaternion local = Quaternion.Euler(localEulerAngles);
				return parentTransform != null ? parentTransform.rotation * local : local;
			}
			set { localEulerAngles = (parentTransform != null ? Quaternion.Inverse(parentTransform.rotation) * value : value).eulerAngles; }
		}

		/// <summary>Turns the transform by the Euler angles about its own axes.</summary>
		public void Rotate(Vector3 eulers) {
			localEulerAngles = (Quaternion.Euler(localEulerAngles) * Quaternion.Euler(eulers)).eulerAngles;
		}

		public void Rotate(float x, float y, float z) {
			Rotate(new Vector3(x, y, z));
		}
	}
}
