/*
 * Component whose Start and Update are empty.
 */
using UnityEngine;
using AE;

public class TestUnitSlotsSwitcher : MonoBehaviour {

	void Start () {
	}

	void Update () {
	
	}
}
