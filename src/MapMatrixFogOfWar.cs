using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The world map's fog: the regions up to the open one are revealed. Revealing with a callback
/// calls it once the reveal is done.
/// </summary>
public class MapMatrixFogOfWar : MonoBehaviour {
	public float revealTime = 0.5f;
	public string openRegion;

	public void SetRegion(string skin) {
		openRegion = skin;
	}

	public void SetRegion(string skin, AE.voidEmpty onDone) {
		SetRegion(skin);
		AE.TweenEngine.Instance.InvokeDelayed(() => {
			onDone();
			return false;
		}, revealTime);
	}

	public void SortRegionsBySkin(List<RequestMapInfo.Region> regions) {
		regions.Sort((a, b) => string.CompareOrdinal(a.skin, b.skin));
	}
}
