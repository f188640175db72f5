/*
 * Measures first-start timings and reports them to analytics. A single instance is created on
 * demand from a resource prefab and kept across scene loads. StartRecording stamps the start time,
 * clears the totals and subscribes to scene transitions and request events. FinishAndSend turns
 * the totals into whole seconds, logs them, unsubscribes and destroys the instance. Request and
 * transition timestamps are recorded only while the client's debug timer flag is on.
 */
using UnityEngine;

public class DebugTimer : MonoBehaviour {

	public System.DateTime dateTimeStart;
	public System.DateTime dateTimeStartTransitionToBattle;
	public System.TimeSpan durationRequests = System.TimeSpan.Zero;
	public System.TimeSpan durationTotal = System.TimeSpan.Zero;
	public System.DateTime requestStartedTime;
	public bool active = true;

	static DebugTimer _instance = null;
	
	/// <summary>
	/// Creates the prefab instance on first access; FinishAndSend clears it, so the next access
	/// creates a fresh one.
	/// </summary>
	static DebugTimer Instance
	{
		get {
			if(_instance == null) {
				_instance = Instantiate(Resources.Load<DebugTimer>("_DebugTimer"));
				DontDestroyOnLoad(_instance.gameObject);
			}
			
			return _instance;
		}
	}

	static void StartRecording() {
		DebugTimer.Instance.dateTimeStart = System.DateTime.Now;
		DebugTimer.Instance.durationRequests = System.TimeSpan.Zero;
		DebugTimer.Instance.durationTotal = System.TimeSpan.Zero;

		// Removing each handler before adding it keeps repeated StartRecording calls from
		// subscribing twice.
		SceneManager.sharedManager.OnSceneTransitionBegin -= SharedManager_OnSceneTransitionBegin;
		SceneManager.sharedManager.OnSceneTransitionBegin += SharedManager_OnSceneTransitionBegin;

		SagaRequestHandler.Instance.OnRequestStarted -= Instance.OnRequestStarted;
		SagaRequestHandler.Instance.OnRequestFinished -= Instance.OnRequestFinished;
		SagaRequestHandler.Instance.OnRequestStarted += Instance.OnRequestStarted;
		SagaRequestHandler.Instance.OnRequestFinished += Instance.OnRequestFinished;
	}

	static void SharedManager_OnSceneTransitionBegin (string sceneName)
	{
		if(PlayerInfo.sharedInstance.clientData.isDebugTimerOn && sceneName == SceneIDs.PVE) {
			DebugTimer.Instance.dateTimeStartTransitionToBattle = System.DateTime.Now;
		}
	}

	static void FinishAndSend() {
		DebugTimer.Instance.durationTotal = System.DateTime.Now - DebugTimer.Instance.dateTimeStart;
		var durationStartTransition = System.DateTime.Now - DebugTimer.Instance.dateTimeStartTransitionToBattle;

		// Durations are rounded to whole seconds, so 1.6 s reports as 2, and negative values are
		// raised to 0 below.
		var requestsInt 	= Mathf.RoundToInt((float)DebugTimer.Instance.durationRequests.TotalSeconds);
		var totalInt 		= Mathf.RoundToInt((float)DebugTimer.Instance.durationTotal.TotalSeconds);

		if(requestsInt < 0) requestsInt = 0;
		GoogleAnaliticsComponent.Instance.LogEvent("timings", "first_start_combined_requests_time", requestsInt.ToString ());
		Debug.LogFormat("FIRST_START_COMBINED_REQUESTS_TIME: {0}", requestsInt); 

		if(totalInt < 0) totalInt = 0;
		GoogleAnaliticsComponent.Instance.LogEvent("timings", "first_start_until_tutorial_battle_time", totalInt.ToString ());
		Debug.LogFormat("FIRST_START_UNTIL_TUTORIAL_BATTLE_TIME: {0}", totalInt); 

		SagaRequestHandler.Instance.OnRequestStarted -= Instance.OnRequestStarted;
		SagaRequestHandler.Instance.OnRequestFinished -= Instance.OnRequestFinished;

		SceneManager.sharedManager.OnSceneTransitionBegin -= SharedManager_OnSceneTransitionBegin;

		Destroy(_instance.gameObject);
		_instance = null;
	}

	void OnRequestStarted(SagaRequest request) {
		if(PlayerInfo.sharedInstance.clientData.isDebugTimerOn) {
			requestStartedTime = System.DateTime.Now;
		}
	}

	/// <summary>
	/// Adds the time since the most recent request start, so the total is the sum of these
	/// start-to-finish intervals.
	/// </summary>
	void OnRequestFinished(SagaRequest request) {
		if(PlayerInfo.sharedInstance.clientData.isDebugTimerOn) {
			durationRequests += System.DateTime.Now - requestStartedTime;
		}
	}
}
