using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A list that shows many items with only the rows that fit (visibleRows): it asks del_ItemsCount
/// how many items there are, makes copies of the row template under itself, one rowStep apart,
/// and has del_SetItemAtRow fill each copy for the item it shows, from the row scrolled to. It
/// loads when it starts and again on ReloadData.
/// </summary>
public class AEScrollViewHandler : MonoBehaviour {
	public GameObject row;
	public int visibleRows = 5;
	public Vector3 rowStep = new Vector3(0f, -1f, 0f);

	public Func<int> del_ItemsCount;
	public Action<GameObject, int> del_SetItemAtRow;

	readonly List<GameObject> rows = new List<GameObject>();
	int firstRow;

	void Start() {
		ReloadData();
	}

	public void ReloadData() {
		int count = del_ItemsCount != null ? del_ItemsCount() : 0;
		firstRow = Math.Clamp(firstRow, 0, Math.Max(0, count - visibleRows));
		while (rows.Count < Math.Min(count, visibleRows)) {
			GameObject copy = Instantiate(row);
			copy.transform.parent = transform;
			rows.Add(copy);
		}
		for (int i = 0; i < rows.Count; i++) {
			rows[i].SetActive(firstRow + i < count);
			if (firstRow + i >= count) continue;
			rows[i].transform.localPosition = rowStep * i;
			if (del_SetItemAtRow != null) del_SetItemAtRow(rows[i], firstRow + i);
		}
	}

	/// <summary>Scrolls so that the row of that index comes first (at once: nothing is drawn here to animate).</summary>
	public void SetScrollPositionAtRowAnimated(int index) {
		firstRow = index;
		ReloadData();
	}
}
