/// <summary>
/// A craft as the game server's BlacksmithCraft answers it: the items made (none when refused).
/// </summary>
public class RequestBlacksmithCraft {
	public class Data {
		public InventoryItemInfoList items;
	}
}
