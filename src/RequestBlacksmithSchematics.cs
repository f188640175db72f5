/// <summary>
/// The blacksmith's data as the game server's BlacksmithSchemas answers it.
/// </summary>
public class RequestBlacksmithSchematics {
	public class Data {
		public InventoryItemInfoList schemas;
		public BSPriceForLevelList bsUpCost;
		public int bsLevel;
		public int costAddSlotsGems;
		public int costLearnSchematicGems;
		public int schemSlotsCount;
		public MaterialIDCountList craftMats;
	}
}
