using System;
using UnityEngine;

/// <summary>
/// The player's progress through the tutorial, kept in PlayerPrefs.
/// </summary>
public class TutorialManager {
	public static readonly TutorialManager Instance = new TutorialManager();

	/// <summary>
	/// The step stored, or State_Finished when none is.
	/// </summary>
	public TutorialStep CurrentStep {
		get {
			TutorialStep step;
			return Enum.TryParse(PlayerPrefs.GetString("tutorialStep"), out step) ? step : TutorialStep.State_Finished;
		}
	}

	public void SkipToStep(TutorialStep step) {
		PlayerPrefs.SetString("tutorialStep", step.ToString());
	}
}
