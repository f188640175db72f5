/// <summary>
/// The battle scene, on the battle controller's object; setReady ends its loading screen.
/// </summary>
public class BattleScene : IScene {
}
