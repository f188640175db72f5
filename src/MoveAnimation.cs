using UnityEngine;

/// <summary>
/// Moves its object from one point to another over a time, in world or local space.
/// </summary>
public class MoveAnimation : MonoBehaviour {
	Vector3 from;
	Vector3 to;
	float time;
	float elapsed;
	bool world;

	/// <summary>
	/// Starts a move on the object, adding the animation if it has none.
	/// </summary>
	public static MoveAnimation CreateOrAdd(GameObject target, Vector3 from, Vector3 to, float time, bool world) {
		MoveAnimation move = target.GetComponent<MoveAnimation>();
		if (!move) move = target.AddComponent<MoveAnimation>();
		move.from = from;
		move.to = to;
		move.time = time;
		move.elapsed = 0f;
		move.world = world;
		move.enabled = true;
		move.place(0f);
		return move;
	}

	void Update() {
		elapsed += Time.deltaTime;
		place(time > 0f ? elapsed / time : 1f);
		if (elapsed >= time) enabled = false;
	}

	void place(float t) {
		Vector3 p = Vector3.Lerp(from, to, t);
		if (world) transform.position = p;
		else transform.localPosition = p;
	}
}
