/*
 * Places an object on a multi-segment Bezier curve and can turn it to face its direction of
 * travel. OnEnable resets to the first segment and seeds the previous point. Each Update then
 * derives a parameter inside the current segment, either from elapsed time or from the normalized
 * position field. It moves the object to that point and rotates it along the step taken since the
 * last frame. At the end of a segment it advances to the next; after the last segment it restarts
 * through OnEnable when looping, or disables itself.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CurveConstrain : MonoBehaviour
{
	public Curve curve;
	public float position = 0f;
	public float time = 1f;
	public bool loop = false;
	public bool constrainPosition = true;
	public bool constrainRotation = true;
	public bool animate = true;


	private float elapsed = 0f;
	private int currentSegment = 0;
	private float timeForSegment = 1;

	private Vector3 _old_p;
	private Vector3 _new_p;


	void OnEnable() {
		// fix errors on scene load.
		if (animate) {
			elapsed = 0f;
			currentSegment = 0;
			if(curve != null) {
				timeForSegment = time/curve.curveCount;
				_old_p = curve.transform.TransformPoint (curve.CalculateBezierPoint (currentSegment, 0f));
				_new_p = _old_p;
			}
		}

	}

	void Update () {
		// Edit mode runs Update before a curve is assigned.
		if(curve == null) return;

		if(animate) {
			elapsed += Time.deltaTime;
		} else {
			// Maps the 0..1 position to a segment and a fraction inside it: position 0.6 on 2
			// segments gives segment 1 and elapsed 0.2 of a segment, so p is 0.2.
			currentSegment = (int)(position*curve.curveCount);
			var overallCurveTime = 1f / Mathf.Round(curve.curveCount);
			elapsed = ((position / overallCurveTime) - Mathf.Round(currentSegment)) * timeForSegment;
		}


		var p = Mathf.Clamp01(elapsed / timeForSegment);

		if(constrainPosition) {
			_new_p = curve.transform.TransformPoint(curve.CalculateBezierPoint(currentSegment, p));
			transform.position = _new_p;
		}

		// Without movement there is no direction, so the rotation is kept.
		if(constrainRotation && !_new_p.Equals(_old_p)) {
			Vector3 movement = _new_p - _old_p;
			transform.rotation = Quaternion.LookRotation(movement);
		}

		_old_p = _new_p;

		// Clamp01 returns exactly 1 once elapsed reaches timeForSegment, so this exact comparison
		// detects the end of a segment.
		if(p == 1f) {
			currentSegment ++;
			elapsed = 0f;
			if(currentSegment >= curve.curveCount) {
				if(loop) {
					OnEnable();
				}
				else enabled = false;
			}
		}
	}

	/// <summary>
	/// Cubic Bernstein form, so t of 0 returns p0 and t of 1 returns p3.
	/// </summary>
	public static Vector3 CalculateBezierPoint(float t, Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3) {
		var u = (1f - t);
		var tt = t * t;
		var uu = u * u;
		var uuu = uu * u;
		var ttt = tt * t;

		var p = uuu * p0;
		p += 3 * uu * t * p1;
		p += 3 * u * tt * p2;
		p += ttt * p3;

		return p;
	}
}
