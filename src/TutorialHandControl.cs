using UnityEngine;

/// <summary>
/// The tutorial's pointing hand: PointAt shows it and moves it to the point over duration seconds;
/// Hide hides it.
/// It lives on its own GameObject, made when first asked for.
/// </summary>
public class TutorialHandControl : MonoBehaviour {
	static TutorialHandControl instance;

	public static TutorialHandControl Instance {
		get {
			if (!instance) instance = new GameObject("TutorialHand").AddComponent<TutorialHandControl>();
			return instance;
		}
	}

	public void PointAt(Vector3 pointer, float duration) {
		gameObject.SetActive(true);
		AE.Tween.Create(transform, AE.TweenParam.Position, duration).RangeEnd(pointer).LerpMode(AE.TweenMode.SlowEnd).Start();
	}

	public void Hide() {
		gameObject.SetActive(false);
	}
}
