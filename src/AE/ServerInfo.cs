namespace AE {
	/// <summary>
	/// The server info as the UnifiedRequest reply gives it.
	/// </summary>
	public class ServerInfo : flowgraph.nodes.saga.data.ServerInfo {
	}
}
