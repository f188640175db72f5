using Saga.Common;

namespace Saga.Database.Entities {
	/// <summary>
	/// One thing a skill does. Its Type says what (hurt, heal, raise or lower the Stats stat), Value
	/// and Effect how much, School which of the caster's stats adds to it and which resistance stops
	/// it, Area whether it reaches the whole side; Rate when it happens, Condition (with its
	/// ConditionValue share) what a perk waits for, Duration and Kind how long its effect lasts (0
	/// turns: the whole battle). trail is the prefab that flies to the target; the texts and icon
	/// are string ids.
	/// </summary>
	public class Action : DbBase {
		[Db("type")]
		public SkillTypes Type { get; set; }
		[Db("stat")]
		public SkillStats Stats { get; set; }
		[Db("effect")]
		public SkillEffects Effect { get; set; }
		[Db("value")]
		public float Value { get; set; }
		[Db("school")]
		public SkillStats School { get; set; }
		[Db("area")]
		public bool Area { get; set; }
		[Db("rate")]
		public Rates Rate { get; set; }
		[Db("condition")]
		public ActionConditionTrigger Condition { get; set; }
		[Db("conditionValue")]
		public float ConditionValue { get; set; }
		[Db("turns")]
		public int Duration { get; set; }
		[Db("kind")]
		public ActionType Kind { get; set; }
		[Db("trail")]
		public string trail { get; set; }
		[Db("title")]
		public string Title { get; set; }
		[Db("description")]
		public string Description { get; set; }
		[Db("icon")]
		public string Icon { get; set; }
		/// <summary>Its effect takes hold as it lands, so its icon shows with no appear animation.</summary>
		[Db("immediate")]
		public bool ApplyEffectImmediate { get; set; }

		public bool HasCondition {
			get { return Condition != ActionConditionTrigger.NONE; }
		}

		/// <summary>
		/// Hurting and lowering reach the user's foes; healing and raising its own side.
		/// </summary>
		public bool IsHostile {
			get { return Type == SkillTypes.DAMAGE || Type == SkillTypes.DEBUFF; }
		}

		public string ToJSON {
			get { return ToString(); }
		}

		public PersistentAction AsPersistentAction {
			get { return this as PersistentAction; }
		}

		/// <summary>
		/// Takes the texts and icon it lacks from its skill.
		/// </summary>
		public void importActionDerivedData(SkillInfo skill) {
			Title = Title ?? skill.Name;
			Description = Description ?? skill.Description;
			Icon = Icon ?? skill.Icon;
		}

		public string getTitleId() {
			return Title;
		}

		public string getDescriptionId() {
			return Description;
		}

		/// <summary>
		/// An action has one icon, shown large in the effects list.
		/// </summary>
		public string getBigIcon() {
			return Icon;
		}
	}
}
