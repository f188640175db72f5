using UnityEngine;

/// <summary>
/// Spins its transform at eulerSpeed degrees a second.
/// </summary>
public class TweenRotate : MonoBehaviour {
	public Vector3 eulerSpeed { get; set; }

	void Update() {
		transform.localEulerAngles = transform.localEulerAngles + eulerSpeed * Time.deltaTime;
	}
}
