/*
 * Graph node that revives every player-side slot, then waits one second of update time before
 * leaving through OnFinished. Revival runs in two passes: the first resets each slot's alive
 * state, stats, health stat, effects, cooldown and local effects and re-initializes it from its
 * entity and the balance data; the second applies perks, equipment and global effects once every
 * slot is alive again.
 */
using UnityEngine;
using flowgraph;
using Saga.Database;
using Saga.Database.Entities;
using Saga;
using Saga.Events;

namespace flowgraph.nodes.saga.cloud
{
	[FlowgraphInput("Sync", AnchorType.Default)]
	[FlowgraphOutput("OnFinished", AnchorType.Event)]
	[FlowgraphOutput("OnFailed", AnchorType.Event)]
	[System.Serializable]
	public class RequestBattleRevive : Node
	{
		/// <summary>
		/// Seconds to wait before OnFinished; reset when the node starts.
		/// </summary>
		float timeLeft = 1f;

		public RequestBattleRevive() {}

		public void Sync()
		{
			start();
		}

		public override void start()
		{
			// revive all units
			BattleSlots heroSlots = BattleController.Instance.AllSlots.WithRelation( Saga.Common.Relation.Player );
			// Each slot is reset in this order before Initialize rebuilds it from its entity and
			// the balance asset, and a resurrect trail is spawned for each slot.
			foreach ( BattleSlotBase slot in heroSlots )
			{
				slot.Entity.IsAlive = true;
				slot.statsRel = BattleStats.zero;
				slot.Entity.Stats.removeStat( Saga.Common.SkillStats.Health );
				slot.effects.Clear();
				slot.Alive = true;
				slot.setActualCooldown(0);
                slot.resetLocalEffects();
				slot.Initialize( slot.Entity, BalanceAsset.Instance );
				slot.setAlive();
				BattleController.Instance.SpawnTrail( slot, "item-resurrect" );
			}
			// apply global effects after
			foreach (BattleSlotBase slot in heroSlots)
			{
				// This runs in a second loop so every slot is already revived when perks and
				// global effects, which take the whole slot group, are applied.
				slot.inintializePerksAndEquippment( heroSlots );
				slot.applyGlobalEffects( heroSlots, BattleController.Instance.battle.PersistentPlayerActions );
			}
			// The countdown is reset on each start, so a repeated revive waits a full second
			// again.
			timeLeft = 1f;
			base.start();
		}

		public override void update( float dt )
		{
			base.update( dt );
			if (isRunning)
			{
				// The counter drops by the frame time; for example, at 0.25 seconds per update,
				// the fourth update reaches 0 and ends the node.
				timeLeft -= dt;
				if ( timeLeft <= 0 )
				{
					end();
					SyncVia("OnFinished");
				}
			}
		}
	}
}
