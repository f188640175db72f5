/*
 * Gathers names of objects whose OnRenderObject ran into one static list; the first instance to
 * update afterwards logs the whole list and clears it.
 */
using UnityEngine;
using System.Collections.Generic;
using AE;

public class TestWillRender : MonoBehaviour {
	static List<string> rendObj = new List<string>(); 
	void Update () {
		if(rendObj.Count != 0){
			Utils.print("LAST FRAME WERE RENDERED : " + string.Join(" , ", rendObj.ToArray()));
			rendObj.Clear();
		}
	}

	void OnRenderObject(){
		rendObj.Add(name);
	}
}
