/*
 * Graph node that, on Sync, pauses music and sends only the battle-finished report, then exposes
 * the server's battle result on its Result output before leaving through OnFinished. In its report
 * every player-side slot, alive or not, gets the battle's full experience, and effects are chosen
 * by their persistent effect type rather than by buff or debuff skill type. Gems count only those
 * gained.
 */
using UnityEngine;
using System;
using flowgraph;

namespace flowgraph.nodes.saga.cloud
{
	[FlowgraphInput("Sync", AnchorType.Default)]
	[FlowgraphOutput("OnFinished", AnchorType.Event)]
	[FlowgraphOutput("OnFailed", AnchorType.Event)]
	[FlowgraphOutput("Result", AnchorType.Other)]
	[System.Serializable]
	public class RequestBattleWonWithData : Node
	{
		public RequestBattleWonWithData() {}

		public void Sync()
		{
			start();
		}

		public override void start()
		{
			// Starting first marks the node as running before the request goes out, so the reply
			// callback's isRunning check can pass.
			base.start();
			SoundManager.sharedManager.music.pause();
			NotifyBattleData notifyBattle = createNotifyData();

			AE.UnifiedRequest request = AE.UnifiedRequest.Instance;
			request.AppendRequest( AE.RequestMode.NotifyBattleFinished );
			request.AppendInputField( AE.InputParam.NotifyBattleData, notifyBattle );
			request.Send( (AE.UnifiedRequest.Output outputData) => {
				if (isRunning){
					end();
                    if (BattleController.Instance && BattleController.Instance.battle != null)
    					BattleController.Instance.battle.LastNotifyBattleResult = outputData.NotifyBattle;
					// Result is set after end and before OnFinished, so the nodes reached from
					// OnFinished can read it.
					setValue("Result", outputData.NotifyBattle); 
					SyncVia("OnFinished");
				}
			} );
		}

		/// <summary>
		/// Builds one unit entry per player-side slot from its HP, its persistent actions, its
		/// kills, the battle's experience and its alive flag.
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
					// Selection is by the effect's own persistent type, so persistent effects of
					// any skill type are included, as long as the action is a PersistentAction.
					if ( effect.effectType == ActionType.Persistent )
					{
						Saga.Database.Entities.PersistentAction action = effect.action as Saga.Database.Entities.PersistentAction;
						if ( action != null )
							actions.Add( action );
					}
				}
				// add unit
				unitsData.Add( new NotifyBattleUnitData( slot.Entity.UnitID, slot.Slot, stats, actions, slot.kills, BattleController.Instance.battle.Experience, slot.Alive ) );
			}
			// Gems here are GemsGained alone, so 5 bought and 3 gained report 3.
			NotifyBattleData notifyBattle = new NotifyBattleData(
                    PlayerInfo.sharedInstance.playerId,
                    BattleController.Instance.battle.MainQuestId,
					BattleController.Instance.battle.SubQuestId,
					BattleController.Instance.battle.Floor,
					0,
					BattleController.Instance.battle.GemsGained,
					BattleController.Instance.battle.Experience,
					unitsData
					);
			notifyBattle.ItemsGained = BattleController.Instance.battle.ItemsGained.ToItemRefList();
			notifyBattle.ItemsUsed = BattleController.Instance.battle.ItemsUsed;
			return notifyBattle;
		}
	}
}
