using UnityEngine;

/// <summary>
/// Plays the tutorial's steps in the current scene (the top menu adds it). The steps' scripts are
/// not part of these sources: a step performed is written to the game console.
/// </summary>
public class TutorialBehaviour : MonoBehaviour {
	public static TutorialBehaviour self;

	void Awake() {
		self = this;
	}

	void OnDestroy() {
		if (self == this) self = null;
	}

	public void PerformTutorialStep(TutorialStep step) {
		GameConsole.Log("Tutorial step " + step);
	}
}
