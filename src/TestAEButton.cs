/*
 * Buttons that act as a radio group: clicking one highlights it and unhighlights the other active
 * ones.
 */
using System.Collections.Generic;
using AE;
using UnityEngine;

public class TestAEButton : Button{

	protected override void Awake(){
		base.Awake ();
		bts.Add (this);
	}

	protected override void OnDestroy(){
		base.OnDestroy ();
		bts.Remove (this);
	}

	protected override void OnClick(){
		base.OnClick ();
		foreach(TestAEButton t in bts){
			if(t.Active) t.Highlighted = (t == this);
		}
	}

	/// <summary>
	/// Every live button, added in Awake and removed in OnDestroy.
	/// </summary>
	static List<TestAEButton> bts = new List<TestAEButton>();
}
