using System.Collections.Generic;

/// <summary>
/// The monsters of one wave.
/// </summary>
public class MonsterInfoList : List<MonsterInfo> {
}
