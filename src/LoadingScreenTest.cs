/*
 * Checks its Inspector fields each frame. A change to show is logged once, and stamina is copied
 * into _stamina.
 */
using UnityEngine;

public class LoadingScreenTest : MonoBehaviour
{

	public bool show = false;
	private bool _show = false;

	[Range (0, 256)]
	public float stamina = 0;
	private float _stamina = 0;

	void Update ()
	{
		if (_show != show) {
			AE.Utils.print("show : " + show);
			_show = show;
		}
		if (stamina != _stamina)
		{
		  _stamina = stamina;
		}
	}
}
