using UnityEngine;
using AE;

/// <summary>
/// Scene whose init asks AETopMenu for data, sends the batch alone and finishes on its reply.
/// </summary>
public class TestIAP : IScene {

	static voidVoidEmpty wi;

	public override void init ()
	{
		base.init ();
		AETopMenu.self.RequestData (finilize => {
			UnifiedRequest.Instance.Send (data => finilize());
		});
	}
}
