using System.Collections.Generic;

/// <summary>
/// A squad's units.
/// </summary>
public class UnitInfoList : List<UnitInfo> {
}
