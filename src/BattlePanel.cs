using System;
using System.Collections;
using Saga.Common;
using UnityEngine;

/// <summary>
/// The battle HUD: the autofight switch, whose turn it shows, and the victory and defeat banners,
/// which call back once they have been shown for sequenceTime seconds.
/// </summary>
public class BattlePanel : MonoBehaviour {
	public bool autofight;
	public Relation turn;
	public GameObject victory;
	public GameObject defeat;
	public float sequenceTime = 2f;

	public void setAutofightValue(bool value) {
		autofight = value;
	}

	public void toggleAutofightValue() {
		autofight = !autofight;
	}

	public void setTurn(Relation relation) {
		turn = relation;
	}

	public void showVictory(Action onFinished) {
		StartCoroutine(show(victory, onFinished));
	}

	public void showDefeat(Action onFinished) {
		StartCoroutine(show(defeat, onFinished));
	}

	IEnumerator show(GameObject banner, Action onFinished) {
		BattleHandler.Instance.callBattleEnded(turn);
		banner.SetActive(true);
		yield return new WaitForSeconds(sequenceTime);
		onFinished();
	}
}
