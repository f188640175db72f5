using System.Collections.Generic;
using Saga.Common;
using UnityEngine;

/// <summary>
/// A quest's pin on the world map. The live pins are listed in items; posAmplifier scales the
/// region grid to map space.
/// </summary>
public class MapQuestButton : MonoBehaviour {
	public static readonly List<MapQuestButton> items = new List<MapQuestButton>();
	public static float posAmplifier = 10f;

	public Camera cam;
	public bool autoFade;

	public EncounterInfo Quest { get; set; }

	public Vector3 CenterPosition {
		get { return transform.position; }
	}

	void Awake() {
		items.Add(this);
	}

	void OnDestroy() {
		items.Remove(this);
	}

	public void Fade(bool visible, float time) {
		AE.Utils.FadeRecursive(transform, visible, time, 0f);
	}
}
