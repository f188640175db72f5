/*
 * Exposes the scene's popup through the static self, which Awake sets and OnDestroy clears.
 * ShowUnitInfo and Hide forward to the AEPopup that Start fetches.
 */
using UnityEngine;
using UnityEngine.UI;

public class AEUnitInfoPopUp : MonoBehaviour
{

	public static AEUnitInfoPopUp self;

	AEPopup pop;

	void Awake()
	{
		self = this;
	}

	void Start()
	{
		pop = GetComponent<AEPopup>();
	}

	void OnDestroy()
	{
		self = null;
	}

	public void ShowUnitInfo(BattleSlotBase bsb, InventoryItemInfoList equippedItems)
	{
		pop.Show();
	}

    public void Hide()
    {
        pop.Hide();
    }

}
