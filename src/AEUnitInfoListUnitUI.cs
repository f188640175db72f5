/*
 * Shows one unit's row in a paged list: a skin icon, previous and next arrows whose visibility
 * depends on where the row sits, and six equipment cells. Each row adds itself to a static list in
 * Awake and removes itself in OnDestroy, so FindByIndex can find a row by the list index last
 * given to SetUnit. SetUnit stores the position and the unit, clears all six cells and then fills
 * the cells of the equipped items, and Refresh repeats that with the stored values.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AEUnitInfoListUnitUI : MonoBehaviour
{

    public enum ItemIndex
    {
        First,
        Intermediary,
        Last,
        Single
    }

    /// <summary>
    /// Shared by all instances; it holds only rows that have run Awake and have not yet been
    /// destroyed.
    /// </summary>
    private static List<AEUnitInfoListUnitUI> list = new List<AEUnitInfoListUnitUI>();

    /// <summary>
    /// Returns the first row whose stored index matches, or null. Rows that have not yet had
    /// SetUnit called still hold the default index 0.
    /// </summary>
    public static AEUnitInfoListUnitUI FindByIndex(int index)
    {
        foreach (AEUnitInfoListUnitUI row in list)
            if (row.index == index)
                return row;
        return null;
    }

    public SpriteRenderer icon;
    public GameObject bt_prev, bt_next;
    public AEUnitInfoListSlotUI slotLeft0, slotLeft1, slotLeft2;
    public AEUnitInfoListSlotUI slotRight0, slotRight1, slotRight2;

    void Awake()
    {
        icon.sprite = null;
        list.Add(this);
    }

    void OnDestroy()
    {
        list.Remove(this);
    }

    UnitInfo unitInfo;
    public Saga.Common.Slots Slots { get { return unitInfo.Slot; } }

    public UnitInfo UnitInfo { get { return unitInfo; } }

    int index;
    ItemIndex itemIndex;
    /// <summary>
    /// The arrows and the stored position are set before the null check, so a null unit leaves the
    /// previous unit, icon and cells unchanged.
    /// </summary>
    public void SetUnit(UnitInfo unit, ItemIndex itemIndex, int listIndex)
    {
        this.index = listIndex;
        this.itemIndex = itemIndex;
        switch (itemIndex)
        {
            case ItemIndex.First:
                bt_prev.SetActive(false);
                bt_next.SetActive(true);
                break;
            case ItemIndex.Intermediary:
                bt_prev.SetActive(true);
                bt_next.SetActive(true);
                break;
            case ItemIndex.Last:
                bt_prev.SetActive(true);
                bt_next.SetActive(false);
                break;
            case ItemIndex.Single:
                bt_prev.SetActive(false);
                bt_next.SetActive(false);
                break;
            default:
                break;
        }

        if (unit == null)
            return;
        unitInfo = unit;
        // Each cell gets the number listIndex * 6 + position, so for listIndex 2 the cells are
        // numbered 12 to 17.
        AEUnitInfoListSlotUI[] cells = { slotLeft0, slotLeft1, slotLeft2, slotRight0, slotRight1, slotRight2 };
        for (int i = 0; i < cells.Length; i++)
            cells[i].SetItem(null, listIndex * 6 + i);
        icon.sprite = SpriteManager.findManagerByNameOrAdd("characters").findSpriteByName(unitInfo.Skin, null);
        foreach (EquippmentInfo ei in unitInfo.EquippedItems)
        {
            // Odd equipment slots fill the left column and even slots fill the right column, top
            // to bottom. Any other slot is skipped.
            switch (ei.Slot)
            {
                case Saga.Common.EquippmentSlot.Slot_1:
                    slotLeft0.SetItem(ei, listIndex * 6 + 0);
                    break;
                case Saga.Common.EquippmentSlot.Slot_3:
                    slotLeft1.SetItem(ei, listIndex * 6 + 1);
                    break;
                case Saga.Common.EquippmentSlot.Slot_5:
                    slotLeft2.SetItem(ei, listIndex * 6 + 2);
                    break;
                case Saga.Common.EquippmentSlot.Slot_2:
                    slotRight0.SetItem(ei, listIndex * 6 + 3);
                    break;
                case Saga.Common.EquippmentSlot.Slot_4:
                    slotRight1.SetItem(ei, listIndex * 6 + 4);
                    break;
                case Saga.Common.EquippmentSlot.Slot_6:
                    slotRight2.SetItem(ei, listIndex * 6 + 5);
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Re-runs SetUnit with the stored values, so slots whose item is no longer equipped are
    /// emptied.
    /// </summary>
    public void Refresh()
    {
        SetUnit(unitInfo, itemIndex, index);
    }


}
