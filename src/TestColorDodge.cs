/*
 * Switches the renderer between its own material and newMat whenever the ColorDodge toggle
 * changes.
 */
using UnityEngine;

public class TestColorDodge : MonoBehaviour {

	public Material newMat;
	public bool ColorDodge;
	private bool colorDodge;
	private Material oldMat;
	// Use this for initialization
	void Start () {
		Mesh ms = GetComponent<MeshFilter>().sharedMesh;
		// Four corner coordinates, so the shared mesh must have exactly four vertices.
		ms.uv2 = new Vector2[]{
			new Vector2(0,0),
			new Vector2(1,0),
			new Vector2(0,1),
			new Vector2(1,1)
		};
		ms.Optimize();
		// setting material and texture.
		oldMat = GetComponent<Renderer>().material;
		newMat.mainTexture = oldMat.mainTexture;
		AE.Utils.print ("normals : "  + GetComponent<tk2dBaseSprite>().GetCurrentSpriteDef().normals.Length);
	}
	
	// Update is called once per frame
	void Update () {
		// colorDodge starts false, so a ColorDodge already on is applied in the first Update.
		if(colorDodge != ColorDodge){
			colorDodge = ColorDodge;
			GetComponent<Renderer>().material = ColorDodge ? newMat : oldMat;
		}
	}
}
