/*
 * Each frame draws segments AB and CD with small squares on their ends and moves X to where they
 * cross.
 */
using UnityEngine;
using AE;

public class TestSegmentsIntersection : MonoBehaviour {

	public Transform A; 
	public Transform B;
	public Transform C;
	public Transform D;
	public Transform X;

	void Update () {
		// Lines drawn without a duration last one frame, so they are redrawn every Update.
		DrawRect(A.position, .15f, Color.green);
		DrawRect(B.position, .15f, Color.green);
		DrawRect(C.position, .15f, Color.green);
		DrawRect(D.position, .15f, Color.green);

		Debug.DrawLine (A.position, B.position, Color.green);
		Debug.DrawLine (C.position, D.position, Color.green);
		check ();
	}

	void check(){
		Vector2 hit = Vector2.zero;
		// Positions are cut to Vector2 for the test; with no crossing X is parked at (50, 50), z
		// always 0.
		X.position = Mathg.CheckLinesIntersection (A.position, B.position, C.position, D.position, out hit) ? hit : Vector2.one * 50;
		DrawRect(X.position, .2f, Color.red);
	}

	/// <summary>
	/// extend is half the side: 0.15 draws a 0.3-wide square centred on v.
	/// </summary>
	void DrawRect(Vector3 v, float extend, Color c){
		Debug.DrawLine (new Vector3 (v.x - extend, v.y + extend, v.z), new Vector3 (v.x + extend, v.y + extend, v.z), c);
		Debug.DrawLine (new Vector3 (v.x + extend, v.y + extend, v.z), new Vector3 (v.x + extend, v.y - extend, v.z), c);
		Debug.DrawLine (new Vector3 (v.x + extend, v.y - extend, v.z), new Vector3 (v.x - extend, v.y - extend, v.z), c);
		Debug.DrawLine (new Vector3 (v.x - extend, v.y - extend, v.z), new Vector3 (v.x - extend, v.y + extend, v.z), c);
	}
}
