using Saga;

/// <summary>
/// Checks that the server's data versions (the "server" document) can be read.
/// </summary>
public class RequestUpdates : SagaRequest {
	public static RequestUpdates New(RequestFinishedDelegate finished, RequestStartedDelegate started = null) {
		return begin(new RequestUpdates(), finished, started);
	}

	public override void send() {
		Cloud.storageService.FindDocumentByKeyValue("game_db", "server", "id", "serverInfoId", this);
	}
}
