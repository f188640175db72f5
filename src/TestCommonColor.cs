/*
 * Wraps child transforms in UIUnits and sets them all to white at the slider's alpha whenever it
 * changes.
 */
using UnityEngine;
using System.Collections.Generic;
using AE;

public class TestCommonColor : MonoBehaviour {

	[Range(0,1)]
	public float alpha = 1f;
	/// <summary>
	/// Starts unequal to alpha, so the first Update applies the colour.
	/// </summary>
	private float _alpha = 0;

	List <AE.UIUnit> rends;

	void Start () {
		rends = new List<UIUnit> ();
		Utils.IterateChildren (transform, (Transform t) => {
			rends.Add(UIUnit.Generate(t));
		}, 2);
	}

	void Update () {
		if(alpha != _alpha){
			rends.ForEach(t => t.Color = new Color(1,1,1,alpha));
			_alpha = alpha;
		}
	}

}
