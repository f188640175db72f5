/// <summary>
/// The player's rank, by squad level: a rank every ten levels, with its icon.
/// </summary>
public static class Ranking {
	public class Rank {
		public string icon;
	}

	public static Rank CurrentRank {
		get { return new Rank { icon = "rank_" + (AETopMenu.self.Info.level / 10 + 1).ToString("00") }; }
	}
}
