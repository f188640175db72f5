// Stand-in for the game engine's editor attribute that shows a header above a field in the
// inspector.
using System;

namespace UnityEngine {
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public sealed class HeaderAttribute : Attribute {
		public HeaderAttribute(string header) {
		}
	}
}
