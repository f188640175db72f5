// Stand-in for the Spine runtime's animation state (Spine.AnimationState): the animation set on
// each track; nothing is played.
using System.Collections.Generic;

namespace Spine {
	public class AnimationState {
		readonly Dictionary<int, TrackEntry> tracks = new Dictionary<int, TrackEntry>();

		/// <summary>The track's entry, null when the track is empty.</summary>
		public TrackEntry GetCurrent(int trackIndex) {
			TrackEntry entry;
			return tracks.TryGetValue(trackIndex, out entry) ? entry : null;
		}

		public TrackEntry SetAnimation(int trackIndex, Animation animation, bool loop) {
			return tracks[trackIndex] = new TrackEntry { Animation = animation, Loop = loop };
		}

		public void ClearTrack(int trackIndex) {
			tracks.Remove(trackIndex);
		}
	}
}
