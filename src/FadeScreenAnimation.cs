using UnityEngine;

/// <summary>
/// A full-screen overlay that fades its sprite's alpha from one value to another over time.
/// </summary>
public class FadeScreenAnimation : MonoBehaviour {
	public delegate void OverlayFadeCallback(string tag);

	public event OverlayFadeCallback OnFinished;

	public float timeElapsed;
	public float timeTotal;

	float from;
	float to;
	string fadeTag;
	bool fading;

	/// <summary>
	/// The overlay on the active GameObject of that name, or null.
	/// </summary>
	public static FadeScreenAnimation find(string name) {
		GameObject overlay = GameObject.Find(name);
		return overlay ? overlay.GetComponent<FadeScreenAnimation>() : null;
	}

	/// <summary>
	/// Starts a fade: started is called at once, finished (added to OnFinished) at the end; both
	/// get the tag.
	/// </summary>
	public void startFadeFromTo(float from, float to, float time, OverlayFadeCallback started, OverlayFadeCallback finished, string tag) {
		this.from = from;
		this.to = to;
		timeTotal = time;
		timeElapsed = 0f;
		fadeTag = tag;
		fading = true;
		if (finished != null) OnFinished += finished;
		SetAlpha(from);
		if (started != null) started(tag);
	}

	void Update() {
		if (!fading) return;
		timeElapsed = Mathf.Min(timeElapsed + Time.deltaTime, timeTotal);
		SetAlpha(from + (to - from) * (timeTotal > 0f ? timeElapsed / timeTotal : 1f));
		if (timeElapsed >= timeTotal) {
			fading = false;
			if (OnFinished != null) OnFinished(fadeTag);
		}
	}

	void SetAlpha(float alpha) {
		SpriteRenderer overlay = GetComponent<SpriteRenderer>();
		if (overlay) overlay.color = new Color(overlay.color.r, overlay.color.g, overlay.color.b, alpha);
	}
}
