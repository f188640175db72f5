using UnityEngine;

/// <summary>
/// Shows short texts ("+30XP") on a pool of labels in turn, so a new text does not replace the one
/// still showing.
/// </summary>
public class AECycleTextMesh : MonoBehaviour {
	public TMPro.TextMeshPro[] labels;
	int next;

	public void ShowText(string text) {
		TMPro.TextMeshPro label = labels[next];
		next = (next + 1) % labels.Length;
		label.text = text;
		label.gameObject.SetActive(true);
	}
}
