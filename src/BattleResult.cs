using Saga.Common;

/// <summary>
/// What a battle hands to the scene after it: the battle and how it ended.
/// </summary>
public class BattleResult {
	public BattleInfo battleInfo;
	public BattleCompletionState battleCompletionState;
}
