/// <summary>
/// The base of a scene's controller. It enters when its scene starts (Enter; a subclass calls the
/// base Enter once its data has come, which makes it the current chamber and Active) and exits when
/// the scene loader leaves the scene (Exit). Chamber ids are the scene names.
/// </summary>
public class Chamber : IScene {
	public static string CurrentChamberID = string.Empty;

	/// <summary>The scene the loader goes to, set before the old chamber exits.</summary>
	public static string GoingToChamberID = string.Empty;

	public bool Active { get; private set; }

	protected virtual void OnDestroy() {
	}

	public override void init() {
		base.init();
		Enter();
	}

	protected virtual void Enter() {
		CurrentChamberID = GoingToChamberID;
		Active = true;
	}

	protected virtual void Exit() {
		Active = false;
	}

	internal void Leave() {
		Exit();
	}
}
