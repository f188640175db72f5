/*
 * Holds the pressed object in a static shared by all instances until the mouse is released.
 */
using UnityEngine;

public class TestSegmentsIntersectionItem : MonoBehaviour {

	public static Transform selected;

	void OnMouseDown(){
		selected = transform;
	}

	void OnMouseUp(){
		selected = null;
	}
}
