using UnityEngine;

/// <summary>
/// The battle HUD's panel of the loot gathered; the code here sets nothing on it.
/// </summary>
public class BattleLoot : MonoBehaviour {
}
