/*
 * Awake logs a test angle, then fans out count copies of trail under this transform, each with a
 * randomly turned first child.
 */
using UnityEngine;

public class RotationTrail : MonoBehaviour {

	public int count = 0;
	public Transform trail;
	public Vector3 speed = Vector3.zero;
	public Vector3 speed2 = Vector3.zero;
	Transform[] trans;
	void Awake(){
		Vector2 v1 = new Vector2 (0, -1), v2 = new Vector2 (0, 1);
		// For v1 (0,-1) and v2 (0,1) the second test holds, so dif is 0 and the logged angle is 0
		// + 180.
		int dif = v1.x > v2.x && v1.y <= v2.y ? 0 : v2.x >= v1.x && v1.y < v2.y ? 0 : v1.x < v2.x && v2.y >= v1.y ? 90 : 270;

		AE.Utils.print (" angle between " + v1 + " , " + v2 + " is " + (dif + Vector2.Angle(v1, v2)));

		trans = new Transform[count];
		for (int i = 0; i < count; i++) {
			// The trail itself is entry 0; with count 0 the array is empty and trail stays
			// untouched.
			Transform child = i == 0 ? trail : Instantiate (trail.gameObject).transform;
			child.parent = transform;
			child.localPosition = Vector3.zero;
			child.GetChild(0).localEulerAngles = UnityEngine.Random.onUnitSphere * 360;
			trans [i] = child;
		}
	}

	void Update () {
		foreach (Transform t in trans) {
			// Each copy spins by speed per second and its first child by speed2 per second.
			t.Rotate(speed * Time.deltaTime);
			t.GetChild(0).Rotate(speed2 * Time.deltaTime);
		}
	}
}
