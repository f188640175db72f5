// Stand-in for the game engine's editor attribute that shows a tip over a field in the inspector.
using System;

namespace UnityEngine {
	[AttributeUsage(AttributeTargets.Field)]
	public class TooltipAttribute : Attribute {
		public readonly string tooltip;

		public TooltipAttribute(string tooltip) {
			this.tooltip = tooltip;
		}
	}
}
