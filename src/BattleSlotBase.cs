using Saga.Common;
using UnityEngine;

/// <summary>
/// A unit's place on the battlefield: the unit (Entity), its side and place, its health, the turns
/// it still waits before acting (cooldown) and its super charge, full at 1.
/// </summary>
public abstract class BattleSlotBase : MonoBehaviour {
	public UnitInfo Entity;
	public Relation Relation;
	public Slots Slot;
	public int HP;
	public int MaxHP;
	public bool Alive;
	public bool Rooted;
	public int cooldown;
	public float charge;
	public bool CanApplyCharge;

	public abstract Fractions Fraction { get; }

	public string Title {
		get { return Entity.Name; }
	}

	public bool IsCharged {
		get { return charge >= 1f; }
	}

	public void Initialize(UnitInfo entity, Relation relation) {
		Entity = entity;
		Relation = relation;
		Slot = entity.Slot;
		HP = MaxHP = entity.HP;
		Alive = HP > 0;
	}

	public void decreaseCooldown() {
		if (cooldown > 0) cooldown--;
	}
}
