// Stand-in for the game engine's editor attribute that hides a field in the inspector.
using System;

namespace UnityEngine {
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute {
	}
}
