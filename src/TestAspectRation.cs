/*
 * Applies the aspect slider to the attached camera only when it changes.
 */
using UnityEngine;

public class TestAspectRation : MonoBehaviour {

	[Range(.1f,2)] public float aspect = 1.0f;
	
	/// <summary>
	/// Both start at 1, so nothing is applied until aspect moves off 1.
	/// </summary>
	float _aspect = 1.0f;
	
	void Update() {
		
		if(aspect != _aspect)
		{
			_aspect = aspect;
			GetComponent<Camera>().aspect = aspect;
		}
		
	}
	
}
