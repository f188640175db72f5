using System;

namespace Saga.Common {
	/// <summary>
	/// The places on the battlefield. Monsters stand in three rows, each at one anchor: the middle
	/// (MON_1_MIDDLE, the slot MONSTER_SLOT_2), up (MON_1_UP, or MON_2_UP beside a middle monster)
	/// and down (MON_1_DOWN, or MON_3_DOWN). Heroes stand at UNIT_1 to UNIT_4. The values are
	/// flags, so a mask such as MON_1_UP_DOWN names several places.
	/// </summary>
	[Flags]
	public enum Slots {
		MON_1_MIDDLE = 1,
		MON_1_UP = 2,
		MON_1_DOWN = 4,
		MON_2_UP = 8,
		MON_3_DOWN = 16,
		UNIT_1 = 32,
		UNIT_2 = 64,
		UNIT_3 = 128,
		UNIT_4 = 256,
		MONSTER_SLOT_2 = MON_1_MIDDLE,
		MON_1_UP_DOWN = MON_1_UP | MON_1_DOWN
	}
}
