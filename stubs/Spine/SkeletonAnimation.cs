// Stand-in for the Spine runtime's skeleton animation component (SkeletonAnimation, global in the
// old runtime): nothing is animated.
using UnityEngine;

public class SkeletonAnimation : Component {
}
