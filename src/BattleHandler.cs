using System;
using Saga.Common;

/// <summary>
/// The battle's event hub: the battle raises its events through the call* methods, and the HUD,
/// sounds and effects listen on the events.
/// </summary>
public class BattleHandler {
	public static readonly BattleHandler Instance = new BattleHandler();

	public event Action<Relation> OnTurnStarted;
	public event Action<Relation> OnWaveStarted;
	public event Action<Relation> OnWaveEnded;

	public void callTurnStarted(Relation turn) {
		if (OnTurnStarted != null) OnTurnStarted(turn);
	}

	public void callWaveStarted(Relation relation) {
		if (OnWaveStarted != null) OnWaveStarted(relation);
	}

	public void callWaveEnded(Relation relation) {
		if (OnWaveEnded != null) OnWaveEnded(relation);
	}
}
