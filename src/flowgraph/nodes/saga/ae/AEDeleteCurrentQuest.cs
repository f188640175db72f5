/*
 * Removes the key_started_quest_id entry from UserPrefs, then passes flow on through Sync, so
 * later nodes already see the key gone.
 */
namespace flowgraph.nodes.saga.ae {
    [FlowgraphInput("Sync", AnchorType.Default)]
    [FlowgraphOutput("Sync", AnchorType.Default)]
    public class AEDeleteCurrentQuest : Node {

        public AEDeleteCurrentQuest() : base() { }

        public void Sync() {
            UserPrefs.RemoveKey(UserPrefsKey.key_started_quest_id);
            SyncVia("Sync");
        }
    }
}
