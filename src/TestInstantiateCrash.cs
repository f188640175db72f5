/*
 * Draws three GUI buttons along the bottom 5% of the screen, each spawning one of the sample
 * prefabs at a random point 5 units from the origin.
 */
using UnityEngine;

public class TestInstantiateCrash : MonoBehaviour {
	public GameObject sample;
	public TMPro.TextMeshPro sample_txt;
	public GameObject sample_overlay;
	float dispersion = 5f;

	void OnGUI(){
		// Font size is 1% of screen height, truncated: 1080 px gives 10.
		GUI.skin.button.fontSize = (int)(Screen.height*0.01f);
		// The buttons take 30%, 30% and 40% of the screen width, left to right.
		if(GUI.Button(new Rect(0, Screen.height*.95f, Screen.width*.3f, Screen.height*.05f), "INSTATIATE QUEST BUTTON!")){
			GameObject go = Instantiate(sample);
			// onUnitSphere has length 1, so dispersion sets the distance.
			go.transform.position = UnityEngine.Random.onUnitSphere * dispersion;
		}
		if(GUI.Button(new Rect(Screen.width*.3f, Screen.height*.95f, Screen.width*.3f, Screen.height*.05f), "INSTATIATE TextMeshPro")){
			TMPro.TextMeshPro tm = Instantiate(sample_txt);
			tm.transform.position = UnityEngine.Random.onUnitSphere * dispersion;
		}
		if(GUI.Button(new Rect(Screen.width*.6f, Screen.height*.95f, Screen.width*.4f, Screen.height*.05f), "INSTATIATE GAMEOBJECT \n EFFECT OVERLAY")){
			GameObject go = Instantiate(sample_overlay);
			go.transform.position = UnityEngine.Random.onUnitSphere * dispersion;
		}
	}
}
