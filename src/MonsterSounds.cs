using UnityEngine;

/// <summary>
/// A monster's own sounds.
/// </summary>
public class MonsterSounds : MonoBehaviour {
	public string hit;

	public void playHit() {
		SoundManager.sharedManager.sfx.playSound(SoundLayers.Effects, hit, 1f);
	}
}
