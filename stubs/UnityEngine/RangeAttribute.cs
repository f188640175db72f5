// Stand-in for the game engine's Range attribute: the Inspector's slider bounds of a field.
namespace UnityEngine {
	[System.AttributeUsage(System.AttributeTargets.Field)]
	public sealed class RangeAttribute : System.Attribute {
		public readonly float min, max;

		public RangeAttribute(float min, float max) {
			this.min = min;
			this.max = max;
		}
	}
}
