// Stand-in for the game engine's editor attribute that adds space above a field in the inspector.
using System;

namespace UnityEngine {
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public sealed class SpaceAttribute : Attribute {
		public SpaceAttribute(float height) {
		}
	}
}
