// Stand-in for 2D Toolkit's text label (tk2dTextMesh): nothing is drawn; it keeps its text.
using UnityEngine;

public class tk2dTextMesh : Component {
	public string text = string.Empty;
}
