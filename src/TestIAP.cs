using UnityEngine;
using AE;

/// <summary>
/// Scene whose init asks AETopMenu for data and finishes right away.
/// </summary>
public class TestIAP : IScene {

	static voidVoidEmpty wi;

	public override void init ()
	{
		base.init ();
		AETopMenu.self.RequestData (finilize => {
			finilize();
		});
	}
}
