/// <summary>
/// One wave of a battle: the monsters it sends.
/// </summary>
public class WaveInfo {
	public MonsterInfoList Monsters;
}
