/*
 * Moves trans back and forth between the origin and 5 units up, 5 seconds per pass.
 */
using UnityEngine;
using AE;
public class TestTweenAndTimeScale : MonoBehaviour {

	public Transform trans;

	void Start () {
		Tween.Create (trans, TweenParam.Position, 5f).Range (Vector3.zero, Vector3.up * 5).WrapMode (TweenWrapMode.PingPong).Start ();
	}
}
