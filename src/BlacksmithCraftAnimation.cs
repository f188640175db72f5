using UnityEngine;

/// <summary>
/// The blacksmith's craft animation, a Spine skeleton (data asset Resources/blacksmith_craft) on
/// its own GameObject, made hidden when first asked for; Destroy removes it.
/// </summary>
public class BlacksmithCraftAnimation : MonoBehaviour {
	static BlacksmithCraftAnimation instance;

	public SkeletonAnimation spine_anim;

	public static BlacksmithCraftAnimation Instance {
		get {
			if (!instance) {
				GameObject g = new GameObject("BlacksmithCraftAnimation");
				g.SetActive(false);
				instance = g.AddComponent<BlacksmithCraftAnimation>();
				instance.spine_anim = g.AddComponent<SkeletonAnimation>();
				instance.spine_anim.skeletonDataAsset = Resources.Load<SkeletonDataAsset>("blacksmith_craft");
			}
			return instance;
		}
	}

	public static void Destroy() {
		if (instance) Destroy(instance.gameObject);
	}
}
