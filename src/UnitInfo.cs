using System.Collections.Generic;
using Saga.Common;
using Saga.Database.Entities;

/// <summary>
/// A unit as the server describes it: its id, name and level, the place it stands at, its health,
/// whether it lives, its stats (with the health it kept from its last battle, if hurt), skills,
/// look (Skin, its portrait's name) and the equipment it wears.
/// </summary>
public class UnitInfo {
	public string UnitID;
	public string Name;
	public int Level = 1;
	public Slots Slot;
	public int HP;
	public bool IsAlive = true;
	public PersistentStatList Stats = new PersistentStatList();
	public List<SkillInfo> Skills = new List<SkillInfo>();
	public string Skin;
	public List<EquippmentInfo> EquippedItems = new List<EquippmentInfo>();
	/// <summary>The sounds it makes when hit and when it dies.</summary>
	public string SoundHit;
	public string SoundDie;
}
