using UnityEngine;

public class DeactivateOnTouch : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		// Any touch present this frame counts, including one held from before.
		if(Input.touchCount >= 1) {
			gameObject.SetActive(false);
		} else if(Input.GetMouseButtonDown(0)) {
			gameObject.SetActive(false);
		}
	}
}
