/// <summary>
/// A monster of a wave; a rooted one never leaves its place.
/// </summary>
public class MonsterInfo : UnitInfo {
	public bool Rooted;
}
