// Stand-in for the Spine runtime's track entry (Spine.TrackEntry): the animation set on a track.
namespace Spine {
	public class TrackEntry {
		public Animation Animation { get; set; }
		public bool Loop { get; set; }
	}
}
