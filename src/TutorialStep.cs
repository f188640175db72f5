/// <summary>
/// The steps of the tutorial.
/// </summary>
public enum TutorialStep {
	State_Finished,
	State_06_00,
	State_06_03,
	State_11_00
}
