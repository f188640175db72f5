using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A list that reuses its rows: the rows are copies of row, at most visibleRows, placed rowHeight
/// apart, made when first needed and kept. ReloadData asks del_ItemsCount how many items there are
/// (none while it is null) and has del_SetItemAtRow fill each row shown with its item's index.
/// </summary>
public class AEScrollViewHandler : MonoBehaviour {
	public GameObject row;
	public int visibleRows = 6;
	public float rowHeight = 1f;
	public Func<int> del_ItemsCount;
	public Action<GameObject, int> del_SetItemAtRow;
	readonly List<GameObject> rows = new List<GameObject>();

	public void ReloadData() {
		int count = del_ItemsCount == null ? 0 : Math.Min(del_ItemsCount(), visibleRows);
		for (int i = 0; i < count; i++) {
			if (i == rows.Count) {
				GameObject copy = (GameObject)Instantiate(row);
				copy.transform.parent = transform;
				copy.transform.localPosition = new Vector3(0f, -i * rowHeight, 0f);
				rows.Add(copy);
			}
			rows[i].SetActive(true);
			del_SetItemAtRow(rows[i], i);
		}
		for (int i = count; i < rows.Count; i++) rows[i].SetActive(false);
	}
}
