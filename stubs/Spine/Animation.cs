// Stand-in for the Spine runtime's animation (Spine.Animation): its name and length in seconds.
namespace Spine {
	public class Animation {
		public Animation(string name, float duration) {
			Name = name;
			Duration = duration;
		}

		public string Name { get; private set; }
		public float Duration { get; private set; }
	}
}
