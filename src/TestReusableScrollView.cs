/*
 * Feeds two AEScrollViewHandler views through delegates: the vertical one uses the inspector count
 * and leaves its rows as they are, the horizontal one gets a random count and labels each row with
 * its index.
 */
using UnityEngine;
using AE;

public class TestReusableScrollView : MonoBehaviour {

	public AEScrollViewHandler scrollView;
	public AEScrollViewHandler scrollViewH;
	public int count = 0;

	public int countH = 0;
	public bool scrollToOrigin = false;

	void Awake(){
		// Integer Random.Range excludes the top, so countH is 0 to 24.
		countH = Random.Range(0, 25);

		scrollView.del_ItemsCount  = this.ItemsCount;
		scrollView.del_SetItemAtRow = this.SetItemAtRow;

		scrollViewH.del_ItemsCount  = this.ItemsCountH;
		scrollViewH.del_SetItemAtRow = this.SetItemAtRowH;
	}

	/// <summary>
	/// Clears the delegates so neither view keeps references to this object's methods.
	/// </summary>
	void OnDestroy(){
		scrollView.del_ItemsCount  = null;
		scrollView.del_SetItemAtRow = null;
		
		scrollViewH.del_ItemsCount  = null;
		scrollViewH.del_SetItemAtRow = null;
	}

	void Update(){
		if(scrollToOrigin){
			scrollToOrigin = false;
			scrollViewH.SetScrollPositionAtRowAnimated(0);
		}
	}
	
	/// <summary>
	/// Rerolls the horizontal count; the view sees it the next time it calls del_ItemsCount.
	/// </summary>
	public void Click(){
		countH = Random.Range(0, 25);
	}
	
	int ItemsCount ()
	{
		return count;
	}
	
	void SetItemAtRow (GameObject obj, int index)
	{
	}
	
	int ItemsCountH ()
	{
		return countH;
	}
	
	void SetItemAtRowH (GameObject obj, int index)
	{
		// Assumes the row object's first child carries a tk2dTextMesh.
		obj.transform.GetChild (0).GetComponent<tk2dTextMesh> ().text = index.ToString ();
	}
}
