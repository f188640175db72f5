using UnityEngine;

/// <summary>
/// The world map's scrolling camera: the player drags it while scrollEnabled; MovePosition puts it
/// over a world point at once, or pans there over time and then calls back. It keeps its depth.
/// </summary>
public class AECameraScroll : MonoBehaviour {
	public bool scrollEnabled { get; set; }

	public void MovePosition(Vector3 worldPos) {
		transform.position = Over(worldPos);
	}

	public void MovePosition(Vector3 worldPos, AE.voidEmpty onDone, float time) {
		Vector3 from = transform.localPosition;
		transform.position = Over(worldPos);
		Vector3 to = transform.localPosition;
		transform.localPosition = from;
		AE.Tween.Create(transform, AE.TweenParam.Position, time).Range(from, to).LerpMode(AE.TweenMode.Smooth)
			.SetOnFinish(tween => onDone()).Start();
	}

	Vector3 Over(Vector3 worldPos) {
		return new Vector3(worldPos.x, worldPos.y, transform.position.z);
	}
}
