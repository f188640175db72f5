// Stand-in for the game engine's SystemInfo: the device id is made from this machine's name.
using System;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine {
	public static class SystemInfo {
		public static string deviceUniqueIdentifier {
			get { return Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName))).ToLowerInvariant(); }
		}
	}
}
