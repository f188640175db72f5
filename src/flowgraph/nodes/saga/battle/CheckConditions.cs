/*
 * Spreads the configured condition checks over frames. Sync starts the node, then each update runs
 * one check on the battle's conditions controller. The update after the last check ends the node
 * and continues via Sync. GetProgress reports the share of checks already done.
 */
using UnityEngine;

namespace flowgraph.nodes.saga.battle
{
	/// <summary>
	/// Run the configured condition checks, one per update, then continue
	/// </summary>
	[System.Serializable]
	[FlowgraphInput("Sync")]
	[FlowgraphOutput("Sync")]
	public class CheckConditions : Node 
	{
		/// <summary>
		/// Each entry selects one controller check; a value other than HEALTH, FRIENDLIES or
		/// ENEMIES runs nothing but still uses up one update.
		/// </summary>
		public Saga.Common.ActionConditionTrigger[] conditionsToCheck;

		private BattleSlots characters;
		private BattleSlots alive;
		private BattleSlots targets;
		private int targetIndex;
		private int targetCount;
		private BattleConditionsController controller;

		public void Sync () 
		{
			start ();
		}

		public override void start () 
		{
			base.start ();

			targetIndex = 0;
			controller = BattleController.Instance.conditions;
			// Read once at start; with an empty array the first update goes straight to end and
			// Sync.
			targetCount = conditionsToCheck.Length;
		}

		public override void end () 
		{
			base.end ();
		}
		
		public override void update ( float dt ) 
		{
			base.update ( dt );
	
			if ( isRunning ) {

				if (targetIndex < targetCount) {
					switch ( conditionsToCheck[targetIndex] ) {

					case Saga.Common.ActionConditionTrigger.HEALTH:
						controller.checkOnHealth();
						break;
					case Saga.Common.ActionConditionTrigger.FRIENDLIES:
						controller.checkOnFriendlies();
						break;
					case Saga.Common.ActionConditionTrigger.ENEMIES:
						controller.checkOnEnemies();
						break;

					default:
						break;

					}

					++targetIndex;

				} else {
					end ();
					SyncVia("Sync");
				}

			}
		}

		public override string Title {
			get {
				return title;
			}
		}

		public override float GetProgress() 
		{
			if (isRunning && targetCount > 0) {
				// For example, after 2 of 4 checks this returns 0.5.
				return Mathf.Clamp01( (float) targetIndex / targetCount );
			} else {
				return float.NegativeInfinity;
			}
		}
	}
}
