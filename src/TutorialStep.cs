/// <summary>
/// The steps of the tutorial.
/// </summary>
public enum TutorialStep {
	State_Finished
}
