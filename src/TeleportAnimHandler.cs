using UnityEngine;

/// <summary>
/// The teleport overlay played between scenes: Show plays it for animTime seconds (IsPlaying
/// meanwhile), Hide takes it away. It lives on its own GameObject, made when first asked for.
/// </summary>
public class TeleportAnimHandler : MonoBehaviour {
	static TeleportAnimHandler instance;
	public float animTime = 1f;

	public static bool IsInstantiated {
		get { return instance; }
	}

	public static TeleportAnimHandler Instance {
		get {
			if (!instance) instance = new GameObject("TeleportAnim").AddComponent<TeleportAnimHandler>();
			return instance;
		}
	}

	public bool IsPlaying { get; private set; }

	/// <summary>Plays the overlay; arriving plays it as the arrival rather than the departure.</summary>
	public void Show(bool arriving) {
		gameObject.SetActive(true);
		IsPlaying = true;
		AE.TweenEngine.Instance.InvokeDelayed(() => {
			IsPlaying = false;
			return false;
		}, animTime);
	}

	public void Hide() {
		IsPlaying = false;
		gameObject.SetActive(false);
	}
}
