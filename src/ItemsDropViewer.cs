/*
 * A debug overlay for item drops that lives only in the Vault chamber. TestStart creates the
 * single instance on a new GameObject when the chamber is Vault. Start then places the overlay in
 * front of the top menu, adds a collider over the top of the screen and captures the vault and
 * player item lists shown at that moment. TestStop hands those lists back to both assemblers,
 * optionally queues an UpdateQuest request with the player id and inventory items, and destroys
 * the instance. Update destroys the object once the chamber stops being Vault.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemsDropViewer : MonoBehaviour
{

	public enum Source
	{
		monstercommon = 0,
		monsterchampion = 1,
		monsterellite = 2,
		monsterboss = 3,
		lottery = 4,
		lootencounter = 5
	}

	/// <summary>
	/// This is set only between TestStart and TestStop; while it is set, TestStart does nothing.
	/// </summary>
	private static ItemsDropViewer instance = null;

	private static AE.voidOutput wd;

	public static void TestStart()
	{
		if (instance == null)
		{
			if (Chamber.CurrentChamberID != null && Chamber.CurrentChamberID.Equals("Vault"))
			{
				GameObject go = new GameObject();
				instance = go.AddComponent<ItemsDropViewer>();
			}
			else
				AE.Utils.print("ItemsDropViewer Error : Enter vault first!");
		}
	}

	public static void TestStop(bool save)
	{
		if (instance != null)
		{
			// Hands back the lists captured in Start, using the assemblers' current slot counts.
			VaultItemsAssambler.self.SetItems(instance.vitems, VaultItemsAssambler.self.SlotsCount);
			VaultPlayerItemsAssambler.self.SetItems(instance.vpitems, VaultPlayerItemsAssambler.self.inventorySlotsCount, instance.equipedItems);
			// With save, the request carries the current inventory from AE.UnifiedRequest.Data,
			// and the reply is only logged.
			if (save)
			{
                AE.UnifiedRequest.Instance.AppendRequest(new AE.RequestMode[] { AE.RequestMode.UpdateQuest });
                AE.UnifiedRequest.Instance.AppendInputField(AE.InputParam.PlayerID, PlayerInfo.sharedInstance.playerId.ToString());
                AE.UnifiedRequest.Instance.AppendInputField(AE.InputParam.LootItems, AE.UnifiedRequest.Data.Inventory.items);
                AE.UnifiedRequest.Instance.Send((AE.UnifiedRequest.Output output) => {
                    AE.Utils.print("Ya Haleavshik! Fugi la lupta! Shtampuieshte el ai iteme nasharu! Shara sa nu plesneaska! :D");
                });
            }

			Destroy(instance.gameObject);
			instance = null;
		}
	}

	private int plevel = 1;
	private int level = 1;


	private Source dropSource = Source.lottery;
	private string locationID = "loc_t01_swrs_bnd_easy";
	private List<string> mIDs = new List<string>();
	private int cycles = 1;

	/// <summary>
	/// These are fractions of the screen: the full width and the top 39% of the height, so the
	/// centre y is 0.195.
	/// </summary>
	private Rect overLaySize = new Rect(0f, 0f, 1f, 0.39f);

  private Saga.Common.QuestTopology questTopo;
  private Saga.Common.QuestType questType;
  private Saga.Common.QuestDifficulty questDiff;
  private int questFloor;

  private int indexDropSource, indexQuestTopo, indexQuestType, indexQuestDiff;

	private Vector2 scrollPos = Vector2.zero;
	private int iH = 24, dH = 25;

  private BoxCollider2D box;
  private InventoryItemInfoList vitems;
  private InventoryItemInfoList vpitems;
  private List<string> equipedItems;

  void Start()
  {
		transform.position = AETopMenu.self.transform.position - Vector3.forward * 7f;
    box = gameObject.AddComponent<BoxCollider2D>();
    gameObject.AddComponent<tk2dUIItem>();

    float size = SceneVault.self.GetComponent<Camera>().orthographicSize;
    // For a 1000 x 800 screen and orthographic size 5, the box is 200 x 62.4 units, and its y
    // offset is 5 - (0.5 - 0.0975) * 5 = 2.9875.
    box.size = new Vector2(Screen.width / size * overLaySize.size.x, Screen.height / size * overLaySize.size.y);
    box.offset = new Vector2(0f, size - (0.5f - overLaySize.center.y * 0.5f) * size);

    vitems = VaultItemsAssambler.self.AllItems;
    vpitems = VaultPlayerItemsAssambler.self.AllItems;
    equipedItems = VaultPlayerItemsAssambler.self.equippedItemIds;
  }


  void Update()
  {
    if (!"Vault".Equals(Chamber.CurrentChamberID))
      Destroy(gameObject);
  }

	private object ListSelector(System.Type type, ref int index, int height)
	{
		string[] names = System.Enum.GetNames(type);
		if (GUI.Button(new Rect(Screen.width * 0.4f, height, Screen.width * 0.1f, iH), "<"))
		{
			// Wraps around, so with three names "<" from 0 goes to 2 and ">" from 2 goes back to
			// 0. The returned value is the enum value at that position.
			index = (index - 1) < 0 ? (names.Length - 1) : (index - 1);
		}
		if (GUI.Button(new Rect(Screen.width * 0.85f, height, Screen.width * 0.1f, iH), ">"))
		{
			index = (index + 1) > (names.Length - 1) ? 0 : (index + 1);
		}
		GUI.Label(new Rect(Screen.width * 0.5f, height, Screen.width * 0.35f, iH), names[index]);
		return (System.Enum.GetValues(type).GetValue(index));
	}

  /// <summary>
  /// Replaces the player items with the server reply, using 100 slots and nothing equipped, then
  /// auto-selects vault item 0 if it exists.
  /// </summary>
  void ReceiveItems(AE.UnifiedRequest.Output odata)
  {
		VaultPlayerItemsAssambler.self.SetItems(odata.Inventory.items, 100, new List<string>());
    
    VaultItemUI item = VaultItemUI.FindByIndex(0);
    if (item != null)
    {
      item.AutoSelect();
    }
  }

}
