/*
 * Returns the current battle's enemy name through BattleController.Instance, or an empty string
 * when there is no controller; writes to its output are ignored.
 */
using UnityEngine;

/// <summary>
/// Enemy name.		
/// </summary>
namespace flowgraph.nodes.data.battle {
	[FlowgraphOutput("Value", AnchorType.String), 
	FlowgraphNode("EnemyName")]
	public class EnemyName : Node {

		public EnemyName() {
		}
		public override object getValue(string name) {
			if (BattleController.Instance != null) {
				return BattleController.Instance.battle.EnemyName;
			}
			return string.Empty;
		}

		public override void setValue(string outputTitle, object value) {
			
		}
		
	}
}
