/*
 * Component whose Start and Update are empty.
 */
using UnityEngine;
using AE;

public class MonoUITest : MonoBehaviour {

	void Start () {
	}

	void Update () {
	
	}
}
