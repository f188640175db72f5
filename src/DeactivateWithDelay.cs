using UnityEngine;

/// <summary>
/// Switches its object off after a delay, which returns a pooled object to its PrefabManager.
/// </summary>
public class DeactivateWithDelay : MonoBehaviour {
	float delay;
	float elapsed;

	/// <summary>
	/// Starts the delay on the object, adding the behaviour if it has none.
	/// </summary>
	public static DeactivateWithDelay CreateOrAdd(GameObject target, float delay) {
		DeactivateWithDelay d = target.GetComponent<DeactivateWithDelay>();
		if (!d) d = target.AddComponent<DeactivateWithDelay>();
		d.delay = delay;
		d.elapsed = 0f;
		return d;
	}

	void Update() {
		elapsed += Time.deltaTime;
		if (elapsed >= delay) gameObject.SetActive(false);
	}
}
