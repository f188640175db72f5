using UnityEngine;

/// <summary>
/// Marks an object made by a PrefabManager.
/// </summary>
public class PrefabManagerItem : MonoBehaviour {
	public PrefabManager manager;
}
