using Saga;
using Saga.Database.Entities;
using com.shephertz.app42.paas.sdk.csharp.storage;

/// <summary>
/// Finds a player by user id.
/// </summary>
public class RequestPlayer : SagaRequest {
	public Player Result;
	string userId;

	public static RequestPlayer New(string userId, RequestFinishedDelegate finished, RequestStartedDelegate started = null) {
		return begin(new RequestPlayer { userId = userId }, finished, started);
	}

	public override void send() {
		Cloud.storageService.FindDocumentByKeyValue("game_db", "players", "id", userId, this);
	}

	public override void receive() {
		Result = deserializeResult<Player>((Storage)result);
	}
}
