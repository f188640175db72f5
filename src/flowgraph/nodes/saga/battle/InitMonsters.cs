using UnityEngine;

namespace flowgraph.nodes.saga.battle
{
	/// <summary>
	/// Initialize the enemies of the wave from the given monsters or the current wave
	/// </summary>
	[FlowgraphNode("Init monsters")]
	[FlowgraphInput("Sync")]
	[FlowgraphInput("Monsters", AnchorType.Array )]
	[FlowgraphOutput("Sync", AnchorType.Event )]
	public class InitMonsters : Node 
	{
		public void Sync () 
		{
			// A wired Monsters input takes priority over the current wave's monsters.
			MonsterInfoList monsterNodeInfoList = getInputValue("Monsters", null) as MonsterInfoList;
			if (monsterNodeInfoList == null) {
				//if monster has been not passed in graph inputs, fallback to standard one
				if (BattleController.Instance != null) {
					if(BattleController.Instance.battle != null){
						if(BattleController.Instance.battle.WaveInfo != null){
							monsterNodeInfoList = BattleController.Instance.battle.WaveInfo.Monsters;
						} else {
							Debug.Log("Battle info wave not initialized");
						}
					} else {
						Debug.Log("Battle info not initialized");
					}
				} else {
					Debug.Log("Battle Controller not initialized");
				}
			}
			// A null list is only logged; InitializeEnemies still gets it and decides success.
			if(monsterNodeInfoList == null){
				Debug.Log("First battle wave monsters are null!");
			}

			if (BattleController.Instance != null && BattleController.Instance.InitializeEnemies(monsterNodeInfoList)) {
				SyncVia ("Sync");

			} else {

				// On failure no output fires, so the graph stops at this node.
				Debug.LogError("Error initializing wave monsters!");
				return;

			}
		}
	}
}
