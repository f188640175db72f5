/// <summary>
/// The monsters of a wave as the cloud gives them.
/// </summary>
public class MonsterList : MonsterInfoList {
}
