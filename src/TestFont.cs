/*
 * On the test toggle, times 1000 runs of Jiujitsu.Teach over a long string and over its result,
 * then logs the time.
 */
using UnityEngine;
using TMPro;
using System;

public class TestFont : MonoBehaviour {
	
	public TextMeshPro output;
	public bool test = false;
	void Awake(){
	}

	void Update () {
		if(test){
			test = false;
			int count = 1000;
			long start = DateTime.Now.Ticks;
			for (int i = 0; i < count; i++) {
				string source = "Jiujitsu will help against MatrxJiujitsu will help against MatrxJiujitsu will help against MatrxJiujitsu will help against MatrxJiujitsu will help against MatrxJiujitsu will help against MatrxJiujitsu will help against MatrxJiujitsu will help against MatrxJiujitsu will help against MatrxJiujitsu will help against MatrxJiujitsu will help against MatrxJiujitsu will help against MatrxJiujitsu will help against MatrxJiujitsu will help against MatrxJiujitsu will help against MatrxJiujitsu will help against Matrx";
				string there = Jiujitsu.Teach(source);
				string back = Jiujitsu.Teach(there);
			}
			long elapsed = DateTime.Now.Ticks - start;
			// Elapsed ticks divided by 10000 gives milliseconds, since one tick is 100 ns; the raw
			// tick count is logged as well.
			AE.Utils.print ("Jiujitsu time, both ways[" + count + "] : " + (elapsed / 10000L) + " ms, ticks : " + elapsed);
		}
	}
}
