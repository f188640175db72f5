using UnityEngine;

/// <summary>
/// A progress bar; its value runs from 0 to 1.
/// </summary>
public class UIProgressBar : MonoBehaviour {
	public float value;

	public void setValue(float ratio) {
		value = Mathf.Clamp01(ratio);
	}
}
