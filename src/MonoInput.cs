/*
 * Logs mouse down, up and as-button releases by object name; dragging moves the object to the
 * mouse pixel position times 0.02.
 */
using UnityEngine;

public class MonoInput : MonoBehaviour {
	
	void OnMouseDown(){ AE.Utils.print ("OnMouseDown: " + this.name); }
	
	void OnMouseDrag(){ transform.position = Input.mousePosition*.02f; } 
	
	void OnMouseUp(){ AE.Utils.print ("OnMouseUp: " + this.name); }

	void OnMouseUpAsButton(){ AE.Utils.print ("OnMouseUp AS BUTTON: " + this.name); }
}
