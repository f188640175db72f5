// Stand-in for the game engine's download (WWW), for asset bundles only: LoadFromCacheOrDownload
// takes the bundle from Caching when that URL and version are there, else reads it from a file
// path or file:// URL (there is no network here) and caches it. The download is done when the
// caller yields it; error is null on success.
using System;
using System.IO;

namespace UnityEngine {
	public class WWW : IDisposable {
		public string error;
		public AssetBundle assetBundle;

		public static WWW LoadFromCacheOrDownload(string url, int version) {
			WWW www = new WWW();
			string key = url + "#" + version;
			if (!Caching.bundles.ContainsKey(key)) {
				if (url.Contains("://") && !url.StartsWith("file://")) {
					www.error = "no network to download " + url;
					return www;
				}
				try {
					Caching.bundles[key] = File.ReadAllBytes(url.StartsWith("file://") ? new Uri(url).LocalPath : url);
				} catch (IOException e) {
					www.error = e.Message;
					return www;
				}
			}
			www.assetBundle = new AssetBundle { name = Path.GetFileNameWithoutExtension(url) };
			return www;
		}

		public void Dispose() {
		}
	}
}
