// Stand-in for the Spine runtime's skeleton animation component (SkeletonAnimation, global in the
// old runtime): nothing is drawn. Setting AnimationName sets that animation of the skeleton data
// on track 0 of its state (looping when loop is set); an empty name clears the track.
using UnityEngine;

public class SkeletonAnimation : Component {
	public SkeletonDataAsset skeletonDataAsset;
	public bool loop;
	public readonly Spine.AnimationState state = new Spine.AnimationState();

	public string AnimationName {
		get {
			Spine.TrackEntry entry = state.GetCurrent(0);
			return entry == null ? null : entry.Animation.Name;
		}
		set {
			if (string.IsNullOrEmpty(value)) state.ClearTrack(0);
			else state.SetAnimation(0, new Spine.Animation(value, skeletonDataAsset.animations[value]), loop);
		}
	}
}
