// Stand-in for the game engine's asset bundle cache: bundles downloaded by WWW.LoadFromCacheOrDownload
// are kept in memory by URL and version for the rest of the run.
using System.Collections.Generic;

namespace UnityEngine {
	public static class Caching {
		internal static readonly Dictionary<string, byte[]> bundles = new Dictionary<string, byte[]>();

		public static bool ready {
			get { return true; }
		}
	}
}
