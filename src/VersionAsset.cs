using UnityEngine;

/// <summary>
/// The build's version, a data asset (Resources/version).
/// </summary>
public class VersionAsset : ScriptableObject {
	public int MajorVersion;
	public int MinorVersion;
	public int Build;
}
