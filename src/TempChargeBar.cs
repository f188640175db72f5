using UnityEngine;

/// <summary>
/// The battle HUD's bar of the monsters' super charge; the code here sets nothing on it.
/// </summary>
public class TempChargeBar : MonoBehaviour {
}
