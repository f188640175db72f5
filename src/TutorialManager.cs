using UnityEngine;

/// <summary>
/// The player's progress through the tutorial, kept in PlayerPrefs.
/// </summary>
public class TutorialManager {
	public static readonly TutorialManager Instance = new TutorialManager();

	public void SkipToStep(TutorialStep step) {
		PlayerPrefs.SetString("tutorialStep", step.ToString());
	}
}
