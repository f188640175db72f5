/*
 * Logs a flags demo in Start and shows the battle potions handler when showItems is switched on.
 */
using System;
using UnityEngine;

public class TestBattlePotions : MonoBehaviour {

	public bool showItems = false;
	// Use this for initialization
	void Start () {
		A a = A.Val1 | A.Val2 | A.Val3 | A.Val4;
		AE.Utils.print ("a full : " + ((int)a));
		// 1|2|4|8 is 15; clearing Val3 (4) leaves 11, so the loop reports Val3 false and the rest
		// true.
		a &= ~A.Val3;
		AE.Utils.print ("a after : " + ((int)a));

		foreach (A av in Enum.GetValues(typeof(A))) {
			AE.Utils.print (av + " check " + ((a & av) == av));
		}
	}

	// Update is called once per frame
	void Update () {
		if(showItems){
			showItems = false;
			BattlePotionsHandler.self.Show();
		}
	}

	[Flags]
	enum A : int{
		Val1 = 1 << 0,
		Val2 = 1 << 1,
		Val3 = 1 << 2,
		Val4 = 1 << 3
	}
}
