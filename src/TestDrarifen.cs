using UnityEngine;

/// <summary>
/// Placeholder: the flag only resets itself.
/// </summary>
public class TestDrarifen : MonoBehaviour {

	public bool playAnim = false;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(playAnim){
			playAnim = false;
		}
	}
}
