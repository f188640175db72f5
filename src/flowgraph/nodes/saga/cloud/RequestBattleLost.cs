/*
 * Graph node that, on Sync, pauses music and sends one combined request to the server that reports
 * the battle's outcome and either completes or leaves the quest. The report is built from each
 * player-side slot's health, buff and debuff effects, kills and alive flag, plus the battle's
 * quest, floor, gem and item data, with zero experience throughout. When the reply arrives while
 * the node is still running, the returned battle result is stored on the current battle and the
 * node leaves through OnFinished.
 */
using UnityEngine;
using flowgraph;

namespace flowgraph.nodes.saga.cloud
{
	[FlowgraphInput("Sync", AnchorType.Default)]
	[FlowgraphOutput("OnFinished", AnchorType.Event)]
	[FlowgraphOutput("OnFailed", AnchorType.Event)]
	[System.Serializable]
	public class RequestBattleLost : Node
	{
		public RequestBattleLost() {}

		public void Sync()
		{
			start();
		}

		/// <summary>
		/// Request modes and input fields are appended to the shared UnifiedRequest instance before
		/// Send, and the callback given to Send receives the server output.
		/// </summary>
		public override void start()
		{
			SoundManager.sharedManager.music.pause();
			NotifyBattleData notifyBattle = createNotifyData();

			AE.UnifiedRequest request = AE.UnifiedRequest.Instance;
			request.AppendRequest( AE.RequestMode.NotifyBattleFinished );
			// CompleteQuest is chosen only when the boss was killed; otherwise, including when no
			// controller or battle exists, LeaveQuest is appended.
			if (BattleController.Instance != null && BattleController.Instance.battle != null && BattleController.Instance.battle.bossKilled)
				request.AppendRequest( AE.RequestMode.CompleteQuest );
			else
				request.AppendRequest( AE.RequestMode.LeaveQuest );
			request.AppendInputField( AE.InputParam.PlayerID, BattleController.Instance.battle.PlayerId );
			request.AppendInputField( AE.InputParam.QuestID, BattleController.Instance.battle.MainQuestId );
			request.AppendInputField( AE.InputParam.NotifyBattleData, notifyBattle );
			request.Send( (AE.UnifiedRequest.Output outputData) => {
				// The isRunning check drops a reply that arrives when the node is no longer
				// running, so no outputs fire for it.
				if (isRunning){
					end();
					if (BattleController.Instance && BattleController.Instance.battle != null)
						BattleController.Instance.battle.LastNotifyBattleResult = outputData.NotifyBattle;
					SyncVia("OnFinished");
				}
			} );
			base.start();
		}

		/// <summary>
		/// Builds the battle report with one unit entry per player-side slot, holding its current
		/// HP, a copy of each buff or debuff effect's action, its kills, zero experience and its
		/// alive flag.
		/// </summary>
		private NotifyBattleData createNotifyData()
		{
			NotifyBattleUnitDataList unitsData = new NotifyBattleUnitDataList();
			BattleSlots battleHeroSlots = BattleController.Instance.AllSlots.WithRelation( Saga.Common.Relation.Player );
			foreach ( BattleSlotBase slot in battleHeroSlots )
			{
				Saga.Database.Entities.PersistentStatList stats = new Saga.Database.Entities.PersistentStatList();
				stats.setStatValue( Saga.Common.SkillStats.Health, slot.statsRel.HP );
				Saga.Database.Entities.PersistentActionList actions = new Saga.Database.Entities.PersistentActionList();
				foreach ( Effect effect in slot.effects )
				{
					if ( effect.action.Type == Saga.Common.SkillTypes.BUFF || effect.action.Type == Saga.Common.SkillTypes.DEBUFF )
					{
						Saga.Database.Entities.PersistentAction action = new Saga.Database.Entities.PersistentAction();
						// Parse fills a new PersistentAction from the effect action's JSON form,
						// and AppliedOn records the effect's start.
						action.Parse( effect.action.ToJSON );
						action.AppliedOn = effect.start;
						actions.Add( action );
					}
				}
				// add unit
				unitsData.Add( new NotifyBattleUnitData( slot.Entity.UnitID, slot.Slot, stats, actions, slot.kills, 0 /*always 0*/, slot.Alive ) );
			}
			// Gems sent are bought plus gained, for example 5 bought and 3 gained report 8; the
			// experience argument is 0, and only the items used are set, not items gained.
			NotifyBattleData notifyBattle = new NotifyBattleData(
                    PlayerInfo.sharedInstance.playerId,
                    BattleController.Instance.battle.MainQuestId,
					BattleController.Instance.battle.SubQuestId,
					BattleController.Instance.battle.Floor,
					0,
					BattleController.Instance.battle.GemsBought + BattleController.Instance.battle.GemsGained,
					0, /*always lost*/
					unitsData
					);
			notifyBattle.ItemsUsed = BattleController.Instance.battle.ItemsUsed;
			return notifyBattle;
		}
	}
}
