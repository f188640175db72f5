/*
 * Times 1000 null checks of the cached transform in Start and logs the elapsed milliseconds.
 */
using UnityEngine;

public class MonoInputManager : MonoBehaviour {

	public GameObject cloneObj;

	void Awake(){
	}

	void Start () {
		Transform tr = transform;
		System.DateTime startTime = System.DateTime.Now;
		int count = 1000;
		for (int i = 0; i < count; i++) {
			if(tr == null){
				
			}
		}
		// A tick is 100 ns, so dividing by 10000 gives milliseconds.
		AE.Utils.print("time: " + (((System.DateTime.Now.Ticks - startTime.Ticks)/10000f)) + " ms");
	}
}
