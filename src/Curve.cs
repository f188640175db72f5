using UnityEngine;

/// <summary>
/// A path of cubic Bezier segments through control points local to the transform: segment i runs
/// from points[3i] to points[3i + 3], pulled by the two points between.
/// </summary>
public class Curve : MonoBehaviour {
	public Vector3[] points = new Vector3[0];

	public int curveCount {
		get { return (points.Length - 1) / 3; }
	}

	/// <summary>
	/// The point a fraction t along the segment, local to the transform.
	/// </summary>
	public Vector3 CalculateBezierPoint(int segment, float t) {
		int i = segment * 3;
		return CurveConstrain.CalculateBezierPoint(t, points[i], points[i + 1], points[i + 2], points[i + 3]);
	}
}
