using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Saga.Common;
using UnityEngine;

/// <summary>
/// The battle scene's controller: the battle being fought, every unit's slot, whose turn it is
/// and which wave. Slots are made from the battle's data and stand at anchors: the monsters' in
/// hostileMonstersSlots (middle, up, down), the heroes' in friendlyUnitsSlots and, in PvP and PvA,
/// the enemy heroes' in hostileUnitsSlots (UNIT_1 to UNIT_4). The player chooses the unit to act,
/// its target and the item to use (Selected*); the conditions controller runs the units' perks.
/// </summary>
public class BattleController : MonoBehaviour {
	public static BattleController Instance;

	public BattleInfo battle;
	public Relation Turn;
	public int currentWave;
	public BattleSlots AllSlots = new BattleSlots();
	public BattlePanel battlePanel;
	public BattleSlotBase SelectedUnit;
	public BattleSlotBase SelectedTarget;
	public InventoryItemInfo SelectedItem;
	public BattleConditionsController conditions = new BattleConditionsController();
	public GameObject[] hostileMonstersSlots;
	public GameObject[] friendlyUnitsSlots;
	public GameObject[] hostileUnitsSlots;
	/// <summary>The scene's pool of trails and impacts.</summary>
	public PrefabManager prefabManager;
	/// <summary>Seconds a monster takes to move one world unit.</summary>
	public float timeForAnimationMoveBack = 0.25f;
	/// <summary>The battle pack's music track.</summary>
	public string music = "battle";

	static readonly Slots[] monsterPlaces = { Slots.MON_1_MIDDLE, Slots.MON_1_UP | Slots.MON_2_UP, Slots.MON_1_DOWN | Slots.MON_3_DOWN };
	static readonly Slots[] unitPlaces = { Slots.UNIT_1, Slots.UNIT_2, Slots.UNIT_3, Slots.UNIT_4 };

	/// <summary>
	/// The player's choice becomes the unit to act (a friendly unit) or its target (a foe); the
	/// info button opens the unit info popup for the chosen unit, with the player's items.
	/// </summary>
	void Awake() {
		Instance = this;
		BattleHandler.NewBattle();
		BattleHandler.Instance.OnUnitSelected += unit => {
			if (unit.Relation == Relation.FRIENDLY) SelectedUnit = unit;
			else SelectedTarget = unit;
		};
		BattleHandler.Instance.OnButtonUnitInfoPushed += () => {
			if (AEUnitInfoPopUp.self) AEUnitInfoPopUp.self.ShowUnitInfo(SelectedUnit, battle.PlayerItems);
		};
	}

	/// <summary>
	/// Takes the battle and starts on its first wave; onFinished is called once the battle's
	/// pack has loaded, on the next frame.
	/// </summary>
	public void setBattleInfo(BattleInfo info, Action onFinished) {
		battle = info;
		currentWave = 0;
		StartCoroutine(loadPack(onFinished));
	}

	IEnumerator loadPack(Action onFinished) {
		yield return null;
		BattleHandler.Instance.callBattleStarted(Turn);
		onFinished();
	}

	public bool InitializePlayerUnits() {
		return addSlots<BattleSlotUnit>(battle.PlayerUnits, Relation.FRIENDLY);
	}

	public bool InitializeEnemyUnits() {
		return addSlots<BattleSlotUnit>(battle.EnemyUnits, Relation.HOSTILE);
	}

	/// <summary>
	/// Replaces the last wave's monsters with these.
	/// </summary>
	public bool InitializeEnemies(MonsterInfoList monsters) {
		if (monsters == null || !canPlace(monsters, true, Relation.HOSTILE)) return false;
		foreach (BattleSlotBase old in AllSlots.WithFraction(Fractions.MONSTERS)) {
			AllSlots.Remove(old);
			Destroy(old.gameObject);
		}
		foreach (MonsterInfo monster in monsters) {
			addSlot<BattleSlotMonster>(monster, Relation.HOSTILE).Rooted = monster.Rooted;
		}
		return true;
	}

	/// <summary>
	/// False, and no slot made, for no units or a unit whose place its side does not have. The
	/// units' perks apply once the side stands, and the player's lasting effects on the heroes.
	/// </summary>
	bool addSlots<T>(UnitInfoList units, Relation relation) where T : BattleSlotBase {
		if (units == null || !canPlace(units, false, relation)) return false;
		foreach (UnitInfo unit in units) addSlot<T>(unit, relation);
		BattleSlots side = AllSlots.WithRelation(relation);
		foreach (BattleSlotBase slot in side) {
			slot.inintializePerksAndEquippment(side);
			if (relation == Relation.FRIENDLY) slot.applyGlobalEffects(side, battle.PersistentPlayerActions);
		}
		return true;
	}

	bool canPlace(IEnumerable<UnitInfo> units, bool monsters, Relation relation) {
		return units.Any() && units.All(u => anchor(monsters, relation, u.Slot) != null);
	}

	T addSlot<T>(UnitInfo unit, Relation relation) where T : BattleSlotBase {
		T slot = new GameObject(unit.Name).AddComponent<T>();
		slot.Initialize(unit, relation);
		slot.transform.parent = anchor(slot is BattleSlotMonster, relation, unit.Slot).transform;
		slot.transform.localPosition = Vector3.zero;
		AllSlots.Add(slot);
		return slot;
	}

	GameObject anchor(bool monster, Relation relation, Slots slot) {
		Slots[] places = monster ? monsterPlaces : unitPlaces;
		GameObject[] anchors = monster ? hostileMonstersSlots : relation == Relation.FRIENDLY ? friendlyUnitsSlots : hostileUnitsSlots;
		int index = Array.FindIndex(places, p => slot != 0 && (p & slot) == slot);
		return index >= 0 && index < anchors.Length ? anchors[index] : null;
	}

	/// <summary>
	/// Where a unit stands at a place: the position of that place's anchor.
	/// </summary>
	public static Vector3 getPositionForUnitAndSlot(BattleSlotBase unit, Slots slot) {
		return Instance.anchor(unit is BattleSlotMonster, unit.Relation, slot).transform.position;
	}

	/// <summary>
	/// A trail flying from a point to the target's center over the delay and an action's time: the
	/// scene's pooled prefab of that name, aimed at the target and switched off as it lands, which
	/// leaves its impact there; with no pool or no such prefab, a bare object so named, destroyed
	/// as it lands.
	/// </summary>
	public void SpawnTrail(BattleSlotBase target, string trail, Vector3 from, float delay) {
		float time = delay + BalanceAsset.Instance.actionTime;
		GameObject fx = prefabManager ? prefabManager.create(trail, from) : null;
		if (fx) {
			fx.GetComponent<BattleTrail>().target = target.center;
			fx.SetActive(true);
			MoveAnimation.CreateOrAdd(fx, from, target.center.position, time, true);
			DeactivateWithDelay.CreateOrAdd(fx, time);
		} else {
			fx = new GameObject(trail);
			MoveAnimation.CreateOrAdd(fx, from, target.center.position, time, true);
			Destroy(fx, time);
		}
	}

	public void SpawnTrail(BattleSlotBase target, string trail) {
		SpawnTrail(target, trail, target.center.position, 0f);
	}

	public void playMusic() {
		BackgroundMusic.Play(music);
	}
}
