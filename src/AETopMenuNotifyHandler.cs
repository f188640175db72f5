/*
 * Builds the notification list under the top menu. It always has a lottery entry with the total
 * key count. A mercenaries entry with count and countdown is added when the status data has both a
 * positive time and a positive count. UpdateItems sizes the mask to the number of entries and
 * clones the first item UI until there are enough. It places entries 5.35 units apart and hides
 * the extras. A click passed back from an item loads the lottery or shop scene.
 */
using UnityEngine;
using System.Collections.Generic;

public class AETopMenuNotifyHandler : MonoBehaviour
{
	public class Item
	{
		public AETopMenuNotifyItemUI.Action action;
		public string icon;
		public int count;
		public long timeLeft;

		public Item(AETopMenuNotifyItemUI.Action action, string icon, int count, long timeLeft)
		{
			this.action = action;
			this.icon = icon;
			this.count = count;
			this.timeLeft = timeLeft;
		}
	}

	public List<AETopMenuNotifyItemUI> items;
	public tk2dUIMask mask;

	void OnEnable()
	{
		// The mask sits on its own object and follows this handler's enabled state.
		mask.gameObject.SetActive(true);
	}
	void OnDisable()
	{
        mask.gameObject.SetActive(false);
	}
	public void UpdateItems()
	{
		var workList = new List<Item>
        {
            new Item(
                AETopMenuNotifyItemUI.Action.Lottery,
                "a164",
                SceneMap.self.data.TotalLotteryKeysCount,
                0),
        };
        if(AETopMenu.self.Info.mercsTimeLeft > 0 && AETopMenu.self.Info.mercsCount > 0)
        {
            workList.Add(new AETopMenuNotifyHandler.Item(
                AETopMenuNotifyItemUI.Action.Mercenaries,
                "a139",
                AETopMenu.self.Info.mercsCount,
                AETopMenu.self.Info.mercsTimeLeft));
		}
		if(workList.Count == 0)
		{
			mask.gameObject.SetActive(false);
		}
		else
		{
			mask.gameObject.SetActive(true);
			var size = mask.size;
			// The height grows by 4.5 per entry: one entry gives 5.85 and two give 10.35.
			size.y = 1.35f + workList.Count * 4.5f;
			mask.size = size;
			mask.Build();
		}
		// items[0] is the template, so the list must hold at least one scene item. Clones go under
		// the same parent.
		while(workList.Count > items.Count)
		{
			var item = Instantiate(items[0]);
			item.transform.parent = items[0].transform.parent;
			item.transform.localPosition = items[0].transform.localPosition + Vector3.down * 5.35f * items.Count;
			items.Add(item);
		}
		for(int i = 0; i < items.Count; i++)
		{
			var item = items[i];
			if(i < workList.Count)
			{
				item.gameObject.SetActive(true);
				// Positions are reset on every call, so entry i always sits 5.35·i below the
				// first.
				item.transform.localPosition = items[0].transform.localPosition + Vector3.down * 5.35f * i;
				item.SetItem(workList[i]);
			}
			else 
			{
				item.gameObject.SetActive(false);
			}
		}
	}
	public void ButtonClick(AETopMenuNotifyItemUI.Action action)
	{
		switch (action)
		{
		case AETopMenuNotifyItemUI.Action.Lottery:
			AE.Utils.LoadLevelAsync("Lottery");
			break;
		case AETopMenuNotifyItemUI.Action.Mercenaries:
			AE.Utils.LoadLevelAsync("ShopUnits");
			break;
		}
	}
}
