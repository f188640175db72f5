using UnityEngine;
using Saga.Common;

namespace flowgraph.nodes.saga.battle
{
	/// <summary>
	/// Shift monsters into the middle slot when it is empty and wait for their move animations
	/// </summary>
	[FlowgraphInput("Sync")]
	[FlowgraphOutput("OnMonstersPlaced", AnchorType.Event)]
	public class PlaceMonsters : Node 
	{
		public float maxTime = 0.1f;
		[HideInInspector]
		public float elapsedTime = 0.0f;

		/**
		 * Checks to see if the middle slot is empty while the upper or lower slot is taken.
		 *  Middle Slot: Slots.MONSTER_SLOT_2
		 * 	Upper and lower Slots: Slots.MON_1_UP_DOWN
		 * */
		public BattleSlots checkMonstersPositions(){

			// Only living monsters are considered; dead ones never move.
			BattleSlots monsters = BattleController.Instance.AllSlots.Alive().WithFraction (Fractions.MONSTERS);

			BattleSlots monstersInMiddleSlot = monsters.WithSlot(Slots.MONSTER_SLOT_2);
			BattleSlots monstersInUpperOrLowerSlot = monsters.WithSlot(Slots.MON_1_UP_DOWN).NotRooted ();
			// Moves are needed only when the middle slot is empty and an up or down monster can
			// move; rooted ones stay put.
			if(monstersInMiddleSlot.Count == 0 && monstersInUpperOrLowerSlot.Count > 0){
				//Move monsters:
				return monstersInUpperOrLowerSlot;
			}
			return new BattleSlots();
		}

		public override void start () 
		{
			base.start ();
			
			// Timers are reset on each start, and 0.1s is the shortest wait even when nothing
			// moves.
			maxTime = 0.1f;
			elapsedTime = 0.0f;

			// The first monster that shifts takes the middle slot; later ones move to the outer
			// column of their row.
			bool monsterInMiddle = false;
			BattleSlots monsterToMove = checkMonstersPositions();
			//Find monsters that need to move:
			if(monsterToMove.Count > 0){
				foreach(BattleSlotMonster monster in monsterToMove){
					GameConsole.LogFormat("Monster {0} is shifting...",monster.Title);

					//Get new position:
					GameObject newParent = null;
					//Determine new position on row of monster that is shifting:
					if(monster.Slot == Slots.MON_1_UP){
						//Top spot is empty
						if( monsterInMiddle ){
							newParent = BattleController.Instance.hostileMonstersSlots[1];
							monster.Slot = Slots.MON_2_UP;
						} else {
							newParent = BattleController.Instance.hostileMonstersSlots[0];
							monster.Slot = Slots.MON_1_MIDDLE;
							monsterInMiddle = true;
						}
					}else if(monster.Slot == Slots.MON_1_DOWN){
						//Bottom spot is empty
						if( monsterInMiddle ){
							newParent = BattleController.Instance.hostileMonstersSlots[2];
							monster.Slot = Slots.MON_3_DOWN;
						} else {
							newParent = BattleController.Instance.hostileMonstersSlots[0];
							monster.Slot = Slots.MON_1_MIDDLE;
							monsterInMiddle = true;
						}
					}
					
					// A model already in the target slot swaps back into the moving monster's old
					// slot.
					if( newParent.transform.childCount > 0 ){
						//Switch children
						Transform child = newParent.transform.GetChild(0);
						child.parent = monster.transform.parent;
						child.localPosition = Vector3.zero;
					}

					//Attatch it to new parent:
					monster.transform.parent = newParent.transform;

					Vector3 startPos = monster.transform.position;
					Vector3 finalPos = BattleController.getPositionForUnitAndSlot(monster,monster.Slot);
					
					// Time grows with distance, e.g. distance 2 at 0.25 per unit gives 0.5s.
					float timeForAction = Vector3.Distance( startPos , finalPos) * BattleController.Instance.timeForAnimationMoveBack;
					// The node waits for the slowest move before reporting placement.
					maxTime	= Mathf.Max(maxTime, timeForAction);

					// Sorting and input priority follow the new slot so draw order and clicks
					// match.
					monster.updateSortingOrders();
					monster.updateInputPriority();

					MoveAnimation.CreateOrAdd (monster.gameObject, startPos,  finalPos, timeForAction, true);
				}
			}

		}
		
		public override void update ( float dt ) 
		{
			base.update ( dt );
			
			if ( isRunning ) {

				elapsedTime += dt;

				// Strictly greater, so the wait covers the full longest move.
				if (elapsedTime > maxTime) {

					end ();
					SyncVia( "OnMonstersPlaced" );

				}
			
			}
		}

		public override float GetProgress() 
		{
			if (isRunning) {
				// Progress is elapsed over the wait, e.g. 0.05 of 0.1s gives 0.5.
				return Mathf.Clamp01( elapsedTime / maxTime );
			} else {
				return base.GetProgress ();
			}
		}

		/// <summary>
		/// Sync starts the placement; update reports the monsters as placed once they have moved.
		/// </summary>
		public void Sync () {
			start ();
		}

	}
}
