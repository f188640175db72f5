/*
 * Button that drives one popup navigation stack shared by every NavButton, because nav is static.
 */
using UnityEngine;
using AE;

public class NavButton : Button {

	public Action action;
	static AEPopupNavigation nav = new AEPopupNavigation(null);
	protected override void OnClick ()
	{
		base.OnClick ();
		// Back pulls the top entry, Close clears the stack, CallPopUp pushes "base", and each
		// Layer action pushes its number as text, so Layer21 pushes "105".
		switch(action){
		case Action.Back:
			nav.Pull();
			break;
		case Action.Close:
			nav.Clear();
			break;
		case Action.CallPopUp:
			nav.Push("base");
			break;
		case Action.Layer1:
				nav.Push("" + (int)action);
				break;
		case Action.Layer2:
				nav.Push("" + (int)action);
				break;
		case Action.Layer3:
				nav.Push("" + (int)action);
				break;
		case Action.Layer11:
				nav.Push("" + (int)action);
				break;
		case Action.Layer12:
				nav.Push("" + (int)action);
				break;
		case Action.Layer21:
				nav.Push("" + (int)action);
				break;
		case Action.Layer22:
				nav.Push("" + (int)action);
				break;
		case Action.Layer23:
				nav.Push("" + (int)action);
				break;
		case Action.Layer31:
				nav.Push("" + (int)action);
				break;
		case Action.Layer311:
				nav.Push("" + (int)action);
				break;
		case Action.Layer312:
				nav.Push("" + (int)action);
				break;
		}
	}

	public enum Action : int{
		Back = 0,
		Close = 1,
		CallPopUp = 2,
		Layer1 = 100,
		Layer2 = 101,
		Layer3 = 102,
		Layer11 = 103,
		Layer12 = 104,
		Layer21 = 105,
		Layer22 = 106,
		Layer23 = 107,
		Layer31 = 108,
		Layer311 = 109,
		Layer312 = 110,
	}
}
