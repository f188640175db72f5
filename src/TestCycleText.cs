/*
 * Every 30th frame shows a gain label built from the frame count, such as "+90XP".
 */
using UnityEngine;

public class TestCycleText : MonoBehaviour {
	public AECycleTextMesh text;
	void Update () {
		if(Time.frameCount % 30 == 0)
			text.ShowText("+" + Time.frameCount + "XP");
	}
}
