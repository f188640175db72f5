using Saga;

/// <summary>
/// Checks that the server's data versions (the "server" document) can be read.
/// </summary>
public class RequestUpdates : SagaRequest {
	public static RequestUpdates New(RequestFinishedDelegate finished, RequestStartedDelegate started = null) {
		RequestUpdates request = new RequestUpdates();
		request.OnRequestStarted += started;
		request.OnRequestFinished += finished;
		request.options = Options.Timeout;
		request.start();
		return request;
	}

	public override void send() {
		Cloud.storageService.FindDocumentByKeyValue("game_db", "server", "id", "serverInfoId", this);
	}
}
