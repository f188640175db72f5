/// <summary>
/// How many of a crafting material (an essence item id) the player holds.
/// </summary>
public class MaterialIDCount {
	public string id;
	public int count;
}
