/*
 * Event targets that log a button's action number, a scroll position and a slider value.
 */
using UnityEngine;
using AE;

public class NewUIHandler : MonoBehaviour {

	public void ButtonClick(int action){
		AE.Utils.print ("click : " + action);
	}

	public void ValChange(Vector2 v){
		AE.Utils.print ("scroll val : " + v);
	}

	public void SliderValChange(float val){
		AE.Utils.print ("slider val : " + val);
	}

	public enum Action : int{
		BtAction1 = 0,
		BtAction2 = 1,
		BtAction3 = 2
	}

	void Start () {
	
	}
}
