using UnityEngine;

/// <summary>
/// A full-screen flash: Splash shows the overlay's sprite (on the same object) and fades it out
/// over the seconds given.
/// </summary>
public class SplashOverlay : MonoBehaviour {
	public static SplashOverlay self;

	void Awake() {
		self = this;
	}

	void OnDestroy() {
		if (self == this) self = null;
	}

	public void Splash(float seconds) {
		AE.Tween.Create(transform, AE.TweenParam.tk2dSpriteColor, seconds).Range(Color.white, Color.clear).Start();
	}
}
