using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Makes scene objects from its prefabs by name, reusing a copy it made before once that copy has
/// been switched off. Each copy carries a PrefabManagerItem leading back here.
/// </summary>
public class PrefabManager : MonoBehaviour {
	public GameObject[] prefabs = new GameObject[0];

	readonly List<GameObject> made = new List<GameObject>();

	/// <summary>
	/// A copy of the prefab, switched off, at the position; null for an unknown prefab.
	/// </summary>
	public GameObject create(string prefab, Vector3 position) {
		GameObject go = made.Find(g => g && !g.activeSelf && g.name == prefab);
		if (go == null) {
			GameObject original = Array.Find(prefabs, p => p.name == prefab);
			if (original == null) return null;
			go = Instantiate(original);
			go.SetActive(false);
			go.name = prefab;
			go.AddComponent<PrefabManagerItem>().manager = this;
			made.Add(go);
		}
		go.transform.position = position;
		return go;
	}
}
