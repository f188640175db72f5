namespace Saga.Common {
	/// <summary>
	/// The six places a unit wears its equipment in.
	/// </summary>
	public enum EquippmentSlot {
		Slot_1,
		Slot_2,
		Slot_3,
		Slot_4,
		Slot_5,
		Slot_6
	}
}
