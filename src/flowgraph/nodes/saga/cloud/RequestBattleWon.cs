/*
 * Graph node that, on Sync, reports a won battle to the server in one combined request, optionally
 * also claiming rewards and completing the quest. The report lists each player-side slot's HP,
 * buff and debuff actions, kills and alive flag, with the battle's experience given only to
 * surviving units, plus quest, floor, gem and item totals. When the reply comes while the node
 * still runs, the returned result is stored on the current battle and the node leaves through
 * OnFinished.
 */
using UnityEngine;
using flowgraph;

namespace flowgraph.nodes.saga.cloud
{
	[FlowgraphInput("Sync", AnchorType.Default)]
	[FlowgraphOutput("OnFinished", AnchorType.Event)]
	[FlowgraphOutput("OnFailed", AnchorType.Event)]
	[System.Serializable]
	public class RequestBattleWon : Node
	{
		/// <summary>
		/// When true and a battle controller with a battle exists, ClaimRewards and CompleteQuest
		/// are added along with the player and quest ids.
		/// </summary>
		public bool completeQuest = false;
		public RequestBattleWon() { }

		public void Sync()
		{
			start();
		}

		public override void start()
		{
			// base.start runs first, so the node already counts as running when the reply callback
			// checks isRunning.
			base.start();

			NotifyBattleData notifyBattle = createNotifyData();

			AE.UnifiedRequest request = AE.UnifiedRequest.Instance;
			// With completeQuest false or no current battle, only NotifyBattleFinished and the
			// report are sent.
			if (completeQuest && BattleController.Instance && BattleController.Instance.battle != null)
			{
				request.AppendRequest( AE.RequestMode.ClaimRewards );
				request.AppendRequest( AE.RequestMode.CompleteQuest );
				request.AppendInputField( AE.InputParam.PlayerID, BattleController.Instance.battle.PlayerId );
				request.AppendInputField( AE.InputParam.QuestID, BattleController.Instance.battle.MainQuestId );
			}
			request.AppendRequest( AE.RequestMode.NotifyBattleFinished );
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
		/// Only effects that are buffs or debuffs and whose action is itself a PersistentAction are
		/// listed; the effect's own action object is added rather than a parsed copy.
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
			// Experience per unit is the battle's total for living slots and 0 for dead ones, so
			// with 120 experience a fallen hero gets 0; gems are bought plus gained.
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
			// Gained items are converted to item references, while used items are passed as they
			// are.
			notifyBattle.ItemsGained = BattleController.Instance.battle.ItemsGained.ToItemRefList();
			notifyBattle.ItemsUsed = BattleController.Instance.battle.ItemsUsed;
			return notifyBattle;
		}
	}
}
