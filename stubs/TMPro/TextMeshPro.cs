// Stand-in for TextMesh Pro's 3D text label (TMPro.TextMeshPro): nothing is drawn; it keeps its
// text, colour and font size.
using UnityEngine;

namespace TMPro {
	public class TextMeshPro : Component {
		public string text = string.Empty;
		public Color color = Color.white;

		/// <summary>Rebuilds the text mesh at once; there is no mesh here.</summary>
		public void ForceMeshUpdate() {
		}

		public float fontSize;
	}
}
