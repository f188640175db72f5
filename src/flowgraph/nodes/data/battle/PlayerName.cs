/*
 * Returns the current battle's player name through BattleController.Instance, or an empty string
 * when there is no controller; writes to its output are ignored.
 */
using UnityEngine;

/// <summary>
/// Player name.		
/// </summary>
namespace flowgraph.nodes.data.battle {
	[FlowgraphOutput("Value", AnchorType.String), 
	FlowgraphNode("PlayerName")]
	public class PlayerName : Node {

		public PlayerName() {
		}
		public override object getValue(string name) {
			if (BattleController.Instance != null) {
				return BattleController.Instance.battle.PlayerName;
			}
			return string.Empty;
		}

		public override void setValue(string outputTitle, object value) {
			
		}
		
	}
}
