/*
 * Shakes t with the inspector settings once each time shake is switched on.
 */
using UnityEngine;
using AE;

public class TestShaking : MonoBehaviour {

	public Transform t;
	public Vector3 ext;
	public float time;
	public int rounds;
	public bool shake = false;
	void Update () {
		if(shake){
			shake = false;
			Utils.ShakeTransform(t, ext, time, rounds);
		}
	}
}
