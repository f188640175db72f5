/// <summary>
/// The vault scene's controller: the latest woken is self.
/// </summary>
public class SceneVault : Chamber {
	public static SceneVault self;

	protected override void Awake() {
		base.Awake();
		self = this;
	}
}
