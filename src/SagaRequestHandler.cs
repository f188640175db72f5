using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The hub of every SagaRequest: raises OnRequestStarted and OnRequestFinished for each, delivers
/// the answers on the next frame of the game loop and times out requests that ask for it.
/// </summary>
public class SagaRequestHandler : MonoBehaviour {
	static SagaRequestHandler instance;
	readonly List<SagaRequest> answers = new List<SagaRequest>();

	public event SagaRequest.RequestStartedDelegate OnRequestStarted;
	public event SagaRequest.RequestFinishedDelegate OnRequestFinished;

	public static SagaRequestHandler Instance {
		get {
			if (instance == null) instance = new GameObject("SagaRequestHandler").AddComponent<SagaRequestHandler>();
			return instance;
		}
	}

	internal void started(SagaRequest request) {
		request.OnRequestFinished += finished;
		if (OnRequestStarted != null) OnRequestStarted(request);
		if ((request.options & SagaRequest.Options.Timeout) != 0) StartCoroutine(timeout(request));
	}

	internal void answered(SagaRequest request) {
		answers.Add(request);
	}

	void finished(SagaRequest request) {
		if (OnRequestFinished != null) OnRequestFinished(request);
	}

	IEnumerator timeout(SagaRequest request) {
		yield return new WaitForSeconds(SagaRequest.TimeoutSeconds);
		request.expire();
	}

	void Update() {
		SagaRequest[] ready = answers.ToArray();
		answers.Clear();
		foreach (SagaRequest request in ready) request.finish();
	}
}
