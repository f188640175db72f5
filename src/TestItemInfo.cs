/*
 * Clears showItemInfo the frame after it is set; nothing else follows.
 */
using UnityEngine;
using AE;

public class TestItemInfo : MonoBehaviour {

	public bool showItemInfo = false;

	void Update () {
		if(showItemInfo){
			showItemInfo = false;
		}
	}
}
