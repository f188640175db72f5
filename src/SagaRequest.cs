using System;
using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.storage;
using SimpleJSON;

/// <summary>
/// A request to the cloud. start() raises OnRequestStarted and calls send(), which asks the cloud
/// with this request as the callback. The answer is kept in result, receive() turns it into the
/// subclass's Result, and OnRequestFinished is raised from the game loop (SagaRequestHandler), so
/// a caller that starts itself after the request still gets it. With Options.Timeout a request
/// left unanswered for TimeoutSeconds finishes with Status.TimedOut.
/// </summary>
public class SagaRequest : App42CallBack {
	public enum Status {
		Created,
		Sent,
		Received,
		Failed,
		TimedOut
	}

	[Flags]
	public enum Options {
		Timeout = 1,
		WaitForResponse = 2,
		DoNotShowInPopup = 4
	}

	public delegate void RequestStartedDelegate(SagaRequest request);
	public delegate void RequestFinishedDelegate(SagaRequest request);

	public const float TimeoutSeconds = 30f;

	public Status status = Status.Created;
	public Options options;
	public object result;
	public string ErrorMessage;
	public event RequestStartedDelegate OnRequestStarted;
	public event RequestFinishedDelegate OnRequestFinished;

	/// <summary>
	/// The end of each request's New: subscribes the callbacks, arms the timeout and starts it.
	/// </summary>
	protected static T begin<T>(T request, RequestFinishedDelegate finished, RequestStartedDelegate started) where T : SagaRequest {
		request.OnRequestStarted += started;
		request.OnRequestFinished += finished;
		request.options = Options.Timeout;
		request.start();
		return request;
	}

	public void start() {
		status = Status.Sent;
		if (OnRequestStarted != null) OnRequestStarted(this);
		SagaRequestHandler.Instance.started(this);
		send();
	}

	public virtual void send() {
	}

	public virtual void receive() {
	}

	public void OnSuccess(object response) {
		if (status != Status.Sent) return;
		result = response;
		status = Status.Received;
		receive();
		SagaRequestHandler.Instance.answered(this);
	}

	public void OnException(Exception ex) {
		if (status != Status.Sent) return;
		ErrorMessage = ex.Message;
		status = Status.Failed;
		SagaRequestHandler.Instance.answered(this);
	}

	/// <summary>
	/// Finishes a request still waiting for its answer.
	/// </summary>
	internal void expire() {
		if (status != Status.Sent) return;
		ErrorMessage = "Request timed out";
		status = Status.TimedOut;
		finish();
	}

	internal void finish() {
		if (OnRequestFinished != null) OnRequestFinished(this);
	}

	/// <summary>
	/// The first document of the answer read into a record; null when it does not parse.
	/// </summary>
	public static T deserializeResult<T>(Storage storage) where T : Saga.Database.DbBase, new() {
		T record = new T();
		return record.Parse(storage.jsonDocList[0].jsonDoc) ? record : null;
	}

	/// <summary>
	/// The JSON of the answer's first document.
	/// </summary>
	protected string firstDocument() {
		return ((Storage)result).jsonDocList[0].jsonDoc;
	}

	/// <summary>
	/// A document read into plain fields; enums are written by name.
	/// </summary>
	protected static T fromJson<T>(string json) {
		return (T)Saga.Database.DbBase.FromNode(JSON.Parse(json), typeof(T));
	}

	public static string getDocId(Storage storage) {
		return storage.jsonDocList[0].docId;
	}
}
