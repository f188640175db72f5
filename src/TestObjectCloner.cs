/*
 * Component whose Start is empty.
 */
using UnityEngine;

public class TestObjectCloner : MonoBehaviour {

	void Start () {
	}
}
