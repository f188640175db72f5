using UnityEngine;

/// <summary>
/// Holds point and colour data only and has no behaviour.
/// </summary>
public class ShoreWave : MonoBehaviour {

	public Vector3[] points;
	public Color colorPoint;
	public Color colorLine;
	public Vector3[][] arr;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
