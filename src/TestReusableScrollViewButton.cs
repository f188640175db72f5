/*
 * Button that forwards its click to TestReusableScrollView.Click.
 */
using UnityEngine;
using AE;

public class TestReusableScrollViewButton : Button {

	public TestReusableScrollView main;

	protected override void OnClick(){
		base.OnClick ();
		main.Click ();
	}
}
