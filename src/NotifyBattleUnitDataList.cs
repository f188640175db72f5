using System.Collections.Generic;

/// <summary>
/// The heroes' lines of a battle report.
/// </summary>
public class NotifyBattleUnitDataList : List<NotifyBattleUnitData> {
}
