using System;

/// <summary>
/// The game's inspector tip for a number field that also bounds it to a range.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class RangedTooltipAttribute : Attribute {
	public readonly string tooltip;
	public readonly float min, max;

	public RangedTooltipAttribute(string tooltip, float min, float max) {
		this.tooltip = tooltip;
		this.min = min;
		this.max = max;
	}
}
