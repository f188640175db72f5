using Saga.Common;

/// <summary>
/// An item a unit wears, and the slot it wears it in.
/// </summary>
public class EquippmentInfo {
	public EquippmentSlot Slot;
}
