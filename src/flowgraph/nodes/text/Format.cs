/*
 * On Sync, fills the {0} to {5} placeholders in format with the matching inputs' text, stores the
 * result in Value and continues through Sync.
 */
using UnityEngine;

namespace flowgraph.nodes.text
{
    [System.Serializable,
     FlowgraphOutput("Sync", AnchorType.Event),
     FlowgraphOutput("Value", AnchorType.String),
     FlowgraphInput("Sync", AnchorType.Default),
     FlowgraphInput("0", AnchorType.Other),
     FlowgraphInput("1", AnchorType.Other),
     FlowgraphInput("2", AnchorType.Other),
	 FlowgraphInput("3", AnchorType.Other),
	 FlowgraphInput("4", AnchorType.Other),
	 FlowgraphInput("5", AnchorType.Other),
	 FlowgraphNode("Format")]
    public class Format : Node
    {

        public string format = string.Empty;

        public Format()
        {
        }

        public string getParam(int idx) {
            // Input titles are the digits themselves; an empty string is the fallback.
            return getInputString("" + idx, string.Empty);
        }
        
        public void Sync() {
            string result = format;
            // This is plain replacement in index order, so text inserted earlier can be replaced
            // again later: with format "{0}", input 0 = "{1}" and input 1 = "x", the result is
            // "x".
            for (int i=0; i<=5; i++) {
                result = result.Replace("{" + i + "}", getParam(i));
            }
            setValue("Value", result);
            
            SyncVia("Sync");
        }

        
    }
}
