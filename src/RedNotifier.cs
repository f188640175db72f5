using UnityEngine;

/// <summary>
/// A red badge with a count: AnimateNumber shows the number with a little pop.
/// </summary>
public class RedNotifier : MonoBehaviour {
	public TMPro.TextMeshPro lb_count;

	public void AnimateNumber(int number) {
		gameObject.SetActive(true);
		lb_count.text = number.ToString();
		AE.Tween.Create(transform, AE.TweenParam.Scale, 0.15f).Range(Vector3.one, Vector3.one * 1.2f).WrapMode(AE.TweenWrapMode.PingPongOnce).Start();
	}
}
