/*
 * Holds links to the monster charge and loot panels, plus static last tab and selected unit.
 */
using UnityEngine;

public class BattlePanelUnitInfo : MonoBehaviour
{
    public TempChargeBar    monstersChargePanel;
    public BattleLoot       lootPanel;

    public static int               LastTabIndex   = 0;
    public static BattleSlotBase    LastSelectedUnit = null;
}
