/*
 * Mirrors a GUI text field across the bottom 5% of the screen into lb, writing only when the text
 * differs.
 */
using UnityEngine;
using TMPro;

public class TextMeshProGUIInput : MonoBehaviour {

	public TMPro.TextMeshPro lb;
	string text;
	// Use this for initialization
	void Start () {
		text = lb.text;
	}
	void OnGUI(){
		text = GUI.TextField (new Rect (0, Screen.height * .95f, Screen.width, Screen.height * .05f), text);
		if(text != lb.text)	lb.text = text;
	}
}
