// Stand-in for the game engine's editor attribute that shows a number field as a slider.
using System;

namespace UnityEngine {
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RangeAttribute : Attribute {
		public readonly float min, max;

		public RangeAttribute(float min, float max) {
			this.min = min;
			this.max = max;
		}
	}
}
