/*
 * Runs one skill use and relays the battle handler's events as graph outputs. Start reads the
 * caster, target and skill from the inputs and subscribes to three handler events. With a caster,
 * the caster performs the skill on the affected targets. Without one, the skill is treated as an
 * item and its actions are applied here, paced by update: the main action first, the other actions
 * after its timer, then the end event after theirs. The handler's skill-performed event ends the
 * node, unsubscribes it and fires OnSkillPerformed.
 */
using UnityEngine;
using System.Collections.Generic;


namespace flowgraph.nodes.saga.battle
{
	[FlowgraphInput("Sync")]
	[FlowgraphOutput("OnPrePerformMainStarted", AnchorType.Event )]
	[FlowgraphOutput("OnPerformAOEStarted", AnchorType.Event )]
	[FlowgraphOutput("OnPerformMainStarted", AnchorType.Event )]
	[FlowgraphOutput("OnSkillPerformed", AnchorType.Event )]
	[FlowgraphInput("caster", AnchorType.Other )]
	[FlowgraphInput("target", AnchorType.Other )]
	[FlowgraphInput("skill", AnchorType.Other )]
	public class PerformSkill : Node 
	{
		private SkillInfo skill;
		private BattleSlotBase caster;
		private BattleSlotBase target;

		public bool anyIfNone = true;
		
		/// <summary>
		/// State for the item path, saved by performItemSkill so that update can run the timed
		/// steps later.
		/// </summary>
		BattleSlotBase _savedMainTarget;
		SkillInfo _savedSkill;
		Dictionary<Saga.Database.Entities.Action, BattleSlots> _savedActions;
		bool _isPerformingItemSkill;
		/// <summary>
		/// Seconds the current item step waits, and seconds waited so far; update runs the next
		/// step once the waited time reaches the total.
		/// </summary>
		float _timerTotal;
		float _timerActual;
		enum PerfomItemState{
			None,
			OnPerformItemAOEStarted,
			OnPerformItemSkillEnded
		};
		/// <summary>
		/// Next step for update to run: the AOE actions, then the end event; None runs nothing.
		/// </summary>
		PerfomItemState _state;

		public void Sync () 
		{	
			start ();
		}
		
		public override void start () {
			base.start ();

			// Reset so that update does nothing on the caster path, where the handler's events
			// drive the node.
			_isPerformingItemSkill = false;

			caster = getInputValue ("caster", null) as BattleSlotBase;
			target = getInputValue ("target", null) as BattleSlotBase;

			skill = getInputValue ("skill", null) as SkillInfo;

			// Subscribed before the skill is performed so that events raised during it reach this
			// node; end removes the handlers again.
			BattleHandler.Instance.OnSkillPerformed += OnSkillPerformed;
			BattleHandler.Instance.OnSkillPerformStarted += OnSkillPerformStarted;
			BattleHandler.Instance.OnMainActionStarted += OnMainActionStarted;
			
			GameConsole.Log ("PERFORM SKILL:");

			// The bool test sends a missing caster down the item path.
			if (caster) {
				BattleSlots targets = BattleController.Instance.AllSlots.FindAffectedTargets (caster, target, anyIfNone);
				GameConsole.LogFormat ("POSSIBLE TARGETS: [{0}]", targets.ToString ());
				caster.performSkill (skill, targets, target);
			} else {
				Dictionary<Saga.Database.Entities.Action, BattleSlots> actions = null;
				// For an item, the targets come with a map from each of the skill's actions to the
				// slots it affects; performItemSkill and the AOE step read that map.
				BattleSlots targets = BattleController.Instance.AllSlots.FindAffectedTargetsForAnItem (skill, target, out actions);

				if (performItemSkill (skill, targets, target, actions)) {
				}
			}
		}

		private bool performItemSkill(SkillInfo skillInfo, BattleSlots targets, BattleSlotBase selected, Dictionary<Saga.Database.Entities.Action, BattleSlots> actions){
			
			_savedMainTarget = selected;
			_savedSkill = skillInfo;
			_savedActions = actions;
			
			_isPerformingItemSkill = true;
			_state = PerfomItemState.None;
			_timerTotal = 0.01f;
			
			// With an item selected, the skill takes that item's name, description and icon, which
			// the persistent effects copy further down.
			if (BattleController.Instance.SelectedItem != null) {
				skillInfo.Name = BattleController.Instance.SelectedItem.name;
				skillInfo.Description = BattleController.Instance.SelectedItem.description;
				skillInfo.Icon = BattleController.Instance.SelectedItem.icon;
			}
			
			Saga.Database.Entities.Action action = _savedSkill.mainAction;
			if (action != null) {
				action.importActionDerivedData(skillInfo);
				
				//call skill perform (pre)started
				BattleHandler.Instance.callSkillPerformStarted(null, _savedMainTarget, _savedSkill);
				//call main action started skill perform (pre)started because in skill perform we can have only main action
				BattleHandler.Instance.callMainActionStarted(null, _savedMainTarget, _savedSkill, action);
				
				//spawn initial trail
				if(BattleController.Instance){
					// The trail starts at the selected slot's center with no delay, so the
					// selected slot must not be null here.
					BattleController.Instance.SpawnTrail(_savedMainTarget, _savedSkill.mainAction.trail, selected.center.position, 0f);
				}
				
				//apply real action (ApplyAction depends on previous final action position)
				// Throws if actions has no entry for the main action.
				BattleSlots targetsForAction = _savedActions[action];
				
				// Applied with no caster, no conditions and the player's level; the returned
				// duration becomes the wait before the AOE step.
				ApplyActionInfo applyActionInfo = new ApplyActionInfo();
				applyActionInfo.action = action;
				applyActionInfo.caster = null;
				applyActionInfo.targets = targetsForAction;
				applyActionInfo.isMainAction = false;
				applyActionInfo.applyConditions = false;
				applyActionInfo.casterLevel = BattleController.Instance.battle.PlayerLevel;
				applyActionInfo.characters = BattleController.Instance.AllSlots;
				applyActionInfo.previous = new BattleSlots();
				applyActionInfo.skill = skillInfo;
				
				_timerTotal = BattleSlotBase.applyActionForTargets(applyActionInfo);
				
				//in case of pers effect we need to adjust efect action values from item not from real action!
				if(applyActionInfo.effects != null){
					foreach(var effect in applyActionInfo.effects){
						if(effect.action.AsPersistentAction != null){
							effect.action.AsPersistentAction.PersistentIcon = skillInfo.Icon;
							effect.action.AsPersistentAction.PersistentTitleId = skillInfo.Name;
							effect.action.AsPersistentAction.PersistentDescriptionId = skillInfo.Description;
						}
					}
				}
				
				// Update waits _timerTotal seconds, then runs the remaining actions.
				_state = PerfomItemState.OnPerformItemAOEStarted;
				_timerActual = 0f; 
				
				return true;
				
			} else {
				
				//call skill ended if there is no action
				_state = PerfomItemState.OnPerformItemSkillEnded;
				// With no main action nothing is applied, and update fires the end event after the
				// 0.01 second wait.
				_timerActual = 0f; 
				
				return false;
			}
		}


		/// <summary>
		/// Applies every mapped action except the main one, which has already run. The wait before
		/// the end event is the longest duration among them, and at least 0.01 seconds.
		/// </summary>
		private void OnPerformItemAOEStarted(){
			_timerTotal = 0.01f; 
			
			Saga.Database.Entities.Action mainAction = _savedSkill.mainAction;
			//ignore main action it has been already performed!
			//go trough every action in skill
			
			foreach (var action in _savedActions.Keys) {
				if(action != mainAction){
					
					action.importActionDerivedData (_savedSkill);
					
					BattleSlots targetsForAction = _savedActions[action];
					
					ApplyActionInfo applyActionInfo = new ApplyActionInfo();
					applyActionInfo.action = action;
					applyActionInfo.caster = null;
					applyActionInfo.targets = targetsForAction;
					applyActionInfo.isMainAction = false;
					applyActionInfo.applyConditions = false;
					applyActionInfo.casterLevel = BattleController.Instance.battle.PlayerLevel;
					applyActionInfo.characters = BattleController.Instance.AllSlots;
					applyActionInfo.previous = new BattleSlots();
					applyActionInfo.skill = _savedSkill;
					//apply result
					_timerTotal = Mathf.Max(BattleSlotBase.applyActionForTargets(applyActionInfo), _timerTotal);
					
					//in case of pers effect we need to adjust efect action values from item not from real action!
					if(applyActionInfo.effects != null){
						foreach(var effect in applyActionInfo.effects){
							if(effect.action.AsPersistentAction != null){
								// Unlike the main action, these effects keep the icon and texts of
								// their own action.
								effect.action.AsPersistentAction.PersistentIcon = effect.action.getBigIcon();
								effect.action.AsPersistentAction.PersistentTitleId = effect.action.getTitleId();
								effect.action.AsPersistentAction.PersistentDescriptionId = effect.action.getDescriptionId();
							}
						}
					}
				}
			}
			
			_state = PerfomItemState.OnPerformItemSkillEnded;
			_timerActual = 0f; 
		}
		
		private void OnPerformItemSkillEnded(){
			// Clearing the flag stops update from stepping; the node itself ends only through
			// OnSkillPerformed.
			_isPerformingItemSkill = false;
			_state = PerfomItemState.None;
			//call skill performed (end)
			BattleHandler.Instance.callSkillPerformed(null, _savedMainTarget, _savedSkill);
		}





		/// <summary>
		/// These handlers ignore their arguments and only relay the event; they fire for any skill
		/// the handler reports while this node is subscribed.
		/// </summary>
		void OnMainActionStarted (BattleSlotBase caster, BattleSlotBase target, SkillInfo skill, Saga.Database.Entities.Action action) {
			SyncVia ("OnPerformMainStarted");
		}

		void OnSkillPerformStarted (BattleSlotBase caster, BattleSlotBase target, SkillInfo skill) {
			SyncVia ("OnPrePerformMainStarted");
		}

		void OnSkillPerformed (BattleSlotBase caster, BattleSlotBase target, SkillInfo skill) {
			// Ending first unsubscribes all three handlers before OnSkillPerformed continues the
			// graph.
			end ();
			SyncVia ("OnSkillPerformed");
		}

		public override void update ( float dt ) 
		{
			base.update ( dt );

			if (isRunning && _isPerformingItemSkill) {
				
				_timerActual += dt;
				
				// For example, with a total of 0.01 seconds and frames of 0.016 seconds, the next
				// step runs on the first update.
				if(_timerActual >= _timerTotal)
				{
					_timerActual = 0f;
					
					if(_state == PerfomItemState.OnPerformItemAOEStarted){
						OnPerformItemAOEStarted();
					} else if(_state == PerfomItemState.OnPerformItemSkillEnded){
						OnPerformItemSkillEnded();
					}
				} 
			}
		}

		public override void end () 
		{
			// Handlers are removed before base.end so that no later handler event reaches a
			// finished node.
			BattleHandler.Instance.OnSkillPerformed -= OnSkillPerformed;
			BattleHandler.Instance.OnSkillPerformStarted -= OnSkillPerformStarted;
			BattleHandler.Instance.OnMainActionStarted -= OnMainActionStarted;
			
			base.end ();
		}

	}
}
