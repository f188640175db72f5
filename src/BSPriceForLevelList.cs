using System.Collections.Generic;

/// <summary>
/// The price of each blacksmith level.
/// </summary>
public class BSPriceForLevelList : List<BSPriceForLevelList.PriceForLevel> {
	public class PriceForLevel {
		public int level;
		public int price;
	}
}
