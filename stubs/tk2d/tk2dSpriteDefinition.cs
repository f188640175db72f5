// Stand-in for 2D Toolkit's sprite definition (tk2dSpriteDefinition): the mesh data of one sprite
// (the part the code reads).
using UnityEngine;

public class tk2dSpriteDefinition {
	public Vector3[] normals = new Vector3[0];
}
