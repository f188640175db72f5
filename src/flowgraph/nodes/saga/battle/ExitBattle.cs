/*
 * Leaves the battle by loading the Map scene asynchronously with a result that holds the current
 * battle and the configured completion state. The started quest key is cleared first when
 * removeKey is set.
 */
using UnityEngine;
using Saga.Common;

namespace flowgraph.nodes.saga.battle
{
	[System.Serializable]
	[FlowgraphInput("Sync")]
	public class ExitBattle : Node 
	{
		public BattleCompletionState state;
		public bool removeKey = true; // set to true because standard click exiting
		

		public void Sync () 
		{
			BattleResult result = new BattleResult ();
			result.battleInfo = BattleController.Instance.battle;
			result.battleCompletionState = state;
			if (removeKey) {
				UserPrefs.RemoveKey(UserPrefsKey.key_started_quest_id);
			}
			
			SceneManager.sharedManager.changeSceneAsyncEx("Map",result);
		}
	}
}
