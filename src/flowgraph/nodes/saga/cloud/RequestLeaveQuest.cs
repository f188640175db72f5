/*
 * Graph node that, on Sync, sends one combined request that reports the battle and then either
 * completes the quest, when the boss was killed, or leaves it. The player and quest ids are read
 * before the report is built and are sent as their own fields. The report holds each player-side
 * slot's HP, buff and debuff actions that are PersistentAction objects, kills, and experience only
 * for surviving units, plus gems bought plus gained and both item lists. A reply arriving while
 * the node still runs stores the result on the battle and leaves through OnFinished.
 */
using UnityEngine;
using flowgraph;

namespace flowgraph.nodes.saga.cloud
{
	[FlowgraphInput("Sync", AnchorType.Default)]
	[FlowgraphOutput("OnFinished", AnchorType.Event)]
	[FlowgraphOutput("OnFailed", AnchorType.Event)]
	[System.Serializable]
	public class RequestLeaveQuest : Node
	{
		public RequestLeaveQuest() {}

		public void Sync()
		{
			start();
		}

		public override void start()
		{
			// Starting first marks the node as running before the request is sent, so the reply
			// callback's isRunning check passes.
			base.start();
			// Precondition: a battle controller with a battle must exist, because these ids are
			// read from it directly.
			string playerId = BattleController.Instance.battle.PlayerId;
			string mainQuestId = BattleController.Instance.battle.MainQuestId;
			NotifyBattleData notifyBattle = createNotifyData();

			AE.UnifiedRequest request = AE.UnifiedRequest.Instance;
			request.AppendRequest( AE.RequestMode.NotifyBattleFinished );
			// A killed boss makes this CompleteQuest; otherwise LeaveQuest is sent.
			if (BattleController.Instance != null && BattleController.Instance.battle != null && BattleController.Instance.battle.bossKilled)
				request.AppendRequest( AE.RequestMode.CompleteQuest );
			else
				request.AppendRequest( AE.RequestMode.LeaveQuest );
			request.AppendInputField( AE.InputParam.PlayerID, playerId ); 
			request.AppendInputField( AE.InputParam.QuestID, mainQuestId );
			request.AppendInputField( AE.InputParam.NotifyBattleData, notifyBattle );
			request.Send( (AE.UnifiedRequest.Output outputData) => {
				if (isRunning){
					end();
					if (BattleController.Instance && BattleController.Instance.battle != null)
						BattleController.Instance.battle.LastNotifyBattleResult = outputData.NotifyBattle;
					SyncVia("OnFinished");
				}
			} );
		}

		/// <summary>
		/// One unit entry per player-side slot carries its HP from statsRel, its kills, its alive
		/// flag, and experience only when it is alive.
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
						Saga.Database.Entities.PersistentAction action = effect.action as Saga.Database.Entities.PersistentAction;
						if ( action != null )
							actions.Add( action );
					}
				}
				// add unit
				unitsData.Add( new NotifyBattleUnitData( slot.Entity.UnitID, slot.Slot, stats, actions, slot.kills, slot.Alive ? BattleController.Instance.battle.Experience : 0, slot.Alive ) );
			}
			// The fifth argument is 0 here; gems are bought plus gained, so 2 bought and 4 gained
			// report 6.
			NotifyBattleData notifyBattle = new NotifyBattleData(
                    PlayerInfo.sharedInstance.playerId,
                    BattleController.Instance.battle.MainQuestId,
					BattleController.Instance.battle.SubQuestId,
					BattleController.Instance.battle.Floor,
					0,
					BattleController.Instance.battle.GemsBought + BattleController.Instance.battle.GemsGained,
					BattleController.Instance.battle.Experience,
					unitsData
					);
			// Gained items become item references, and used items are passed unchanged.
			notifyBattle.ItemsGained = BattleController.Instance.battle.ItemsGained.ToItemRefList();
			notifyBattle.ItemsUsed = BattleController.Instance.battle.ItemsUsed;
			return notifyBattle;
		}
	}
}
