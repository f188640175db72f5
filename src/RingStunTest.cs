/*
 * Rebuilds the shared mesh every frame as one quad scaled by part from the origin.
 */
using UnityEngine;

public class RingStunTest : MonoBehaviour {

	[Range(0,1)]
	public float part = 1f;

	Vector3[] verts = new Vector3[]{
		new Vector3(-1, -1, 0f),
		new Vector3(1, -1, 0f),
		new Vector3(-1, 1, 0f),
		new Vector3(1, 1, 0f)
	};

	Vector2[] uvs1 = new Vector2[]{
		new Vector2(0, 0),
		new Vector2(1, 0),
		new Vector2(0, 1),
		new Vector2(1, 1)
	};

	Vector2[] uvs2 = new Vector2[]{
		new Vector2(0, 0),
		new Vector2(1, 0),
		new Vector2(0, 1),
		new Vector2(1, 1)
	};

	int[] tris = new int[]{
		0, 1, 2,
		1, 3, 2
	};

	Vector3[] vertsNew = new Vector3[4];
	Vector2[] uvs1New = new Vector2[4];
	Vector2[] uvs2New = new Vector2[4];

	void Update () {
		MeshFilter mf = GetComponent<MeshFilter> ();
		Mesh ms = mf.sharedMesh;
		ms.Clear ();

		for (int i = 0; i < verts.Length; i++) {
			// part 0 collapses all four corners to the origin; part 1 gives the full quad from -1
			// to 1.
			vertsNew[i] = Vector3.Lerp(Vector3.zero, verts[i], part);
			// uv1 goes from the full 0..1 range at part 0 to 0..0.5 at part 1; at part 0.5 the
			// corner (1,1) maps to (0.75, 0.75).
			uvs1New[i] = Vector2.Lerp (uvs1[i], uvs1[i] * .5f, part);
		}

		ms.vertices = vertsNew;
		ms.uv = uvs1New;
		ms.uv2 = uvs2;

		ms.triangles = tris;
		ms.Optimize ();
	}
}
