/*
 * Starts an asynchronous load of loadScene once each time load is switched on, then clears the
 * flag.
 */
using UnityEngine;

public class TesSceneLoad : MonoBehaviour {

	public bool load = false;
	public string loadScene = string.Empty;

	void Update () {
		if (load) {
			load = false;
			Application.LoadLevelAsync (loadScene);
		}
	}
}
