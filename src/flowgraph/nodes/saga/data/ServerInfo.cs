using System;
using Saga.Database;
using SimpleJSON;

namespace flowgraph.nodes.saga.data {
	/// <summary>
	/// The server's "server" document: the current version of each data table, and the server's
	/// date and version.
	/// </summary>
	public class ServerInfo : DbBase {
		[Db("serverDate")]
		public DateTime serverDate { get; set; }
		[Db("majorVersion")]
		public int majorVersion { get; set; }
		[Db("minorVersion")]
		public int minorVersion { get; set; }
		[Db("revision")]
		public int revision { get; set; }

		/// <summary>
		/// The "tables" object (table name to version) as JSON text.
		/// </summary>
		[Db("tables")]
		public string tables { get; set; }

		/// <summary>
		/// The table's version; 0 for a table the server does not list.
		/// </summary>
		public int getTableVersion(string table) {
			JSONNode version = tables == null ? null : JSON.Parse(tables)[table];
			return version == null ? 0 : (int)FromNode(version, typeof(int));
		}
	}
}
