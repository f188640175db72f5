// Stand-in for the Spine runtime's skeleton data asset (SkeletonDataAsset, global in the old
// runtime): a data asset holding only the skeleton's animations, each name with its length in
// seconds.
using System.Collections.Generic;
using UnityEngine;

public class SkeletonDataAsset : ScriptableObject {
	public Dictionary<string, float> animations;
}
