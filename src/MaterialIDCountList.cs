using System.Collections.Generic;

/// <summary>
/// The player's crafting materials.
/// </summary>
public class MaterialIDCountList : List<MaterialIDCount> {
}
