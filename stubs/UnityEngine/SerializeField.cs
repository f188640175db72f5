// Stand-in for the game engine's attribute that makes the editor save a field; it changes nothing
// at run time.
using System;

namespace UnityEngine {
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute {
	}
}
