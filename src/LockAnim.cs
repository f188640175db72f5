using System.Collections;
using UnityEngine;

public class LockAnim : MonoBehaviour
{
	public tk2dSprite lockTop;
	private Vector3 startPosition;

	private void Awake()
	{
		startPosition = transform.localPosition;
		AE.Utils.FadeRecursive(transform, false, 0f, 0f);
	}

	public void Show(bool animate = false, float delay = 0f)
	{
		gameObject.SetActive(true);
		// Resets the tilt and slide left by a previous unlock animation so the lock reappears
		// upright in its place.
		transform.localPosition = startPosition;
		transform.localEulerAngles = Vector3.zero;
		lockTop.transform.localEulerAngles = Vector3.zero;
		AE.Utils.FadeRecursive(transform, true, 0f, 0f);

		if (animate)
		{
			StartCoroutine(coAnim(delay));
		}
	}

	private IEnumerator coAnim(float delay)
	{
		if (delay > 0f)
		{
			yield return new WaitForSeconds(delay);
		}
		AE.Utils.ShakeTransform(transform, Random.insideUnitCircle.normalized * 0.3f, 0.45f, 7);
		// Waits slightly longer than the 0.45 second shake before opening the shackle.
		yield return new WaitForSeconds(0.5f);

		AE.Tween.Create(lockTop.transform, AE.TweenParam.Rotation, 0.75f)
			.Range(Vector3.zero, Vector3.forward * -30f)
			.LerpMode(AE.TweenMode.SlowEnd)
			.Start();

		AE.Tween.Create(transform, AE.TweenParam.Rotation, 0.75f)
			.Range(Vector3.zero, Vector3.forward * -10f)
			.LerpMode(AE.TweenMode.SlowEnd)
			.Start();

		// The slide end point is captured from the current local position when this line runs, so
		// the lock ends 0.5 right and 0.5 down from wherever the shake left it.
		AE.Tween.Create(transform, AE.TweenParam.Position, 0.75f)
			.RangeEnd(transform.localPosition + new Vector3(0.5f, -0.5f, 0f))
			.LerpMode(AE.TweenMode.SlowEnd)
			.Start();

		yield return new WaitForSeconds(0.1f);
		AE.Utils.FadeRecursive(transform, false, 0.75f, 0f);
		yield return new WaitForSeconds(0.75f);
		// Deactivating stops this coroutine with the object; a later Show reactivates and resets
		// position, rotation and fade.
		gameObject.SetActive(false);
	}
}
