using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A popup of the scene, found by its id or its index among the live ones. It starts hidden
/// (scaled to nothing); Show grows it back to its size and Hide shrinks it, raising OnWillShow
/// before showing, OnDidShow once shown and OnDidHide once hidden.
/// </summary>
public class AEPopup : MonoBehaviour {
	static readonly List<AEPopup> popups = new List<AEPopup>();

	public string id;
	public float animTime = 0.25f;
	Vector3 shownScale;

	public event AE.voidEmpty OnWillShow;
	public event AE.voidEmpty OnDidHide;

	public static int PopUpCount {
		get { return popups.Count; }
	}

	public static AEPopup GetPopUpByIndex(int index) {
		return popups[index];
	}

	public static AEPopup GetPopUpByID(string id) {
		return popups.Find(p => p.id == id);
	}

	void Awake() {
		popups.Add(this);
		shownScale = transform.localScale;
		transform.localScale = Vector3.zero;
	}

	void OnDestroy() {
		popups.Remove(this);
	}

	public void Show() {
		if (OnWillShow != null) OnWillShow();
		AE.Tween.Create(transform, AE.TweenParam.Scale, animTime).RangeEnd(shownScale).LerpMode(AE.TweenMode.SlowEnd)
			.SetOnFinish(tween => { if (OnDidShow != null) OnDidShow(); }).Start();
	}

	public void Hide() {
		AE.Tween.Create(transform, AE.TweenParam.Scale, animTime).RangeEnd(Vector3.zero).LerpMode(AE.TweenMode.SlowStart)
			.SetOnFinish(tween => { if (OnDidHide != null) OnDidHide(); }).Start();
	}

	public event AE.voidEmpty OnDidShow;
}
