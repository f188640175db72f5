using System;
using System.Text;
using Saga;
using Saga.Database.Entities;
using com.shephertz.app42.paas.sdk.csharp.storage;

/// <summary>
/// Finds a player by user id, or by name (stored as base64 of its UTF-8 text); PlayerId is the
/// player document's id.
/// </summary>
public class RequestPlayer : SagaRequest {
	public Player Result;
	public string PlayerId;
	string key;
	string value;

	public static RequestPlayer New(string userId, RequestFinishedDelegate finished, RequestStartedDelegate started = null) {
		return begin(new RequestPlayer { key = "id", value = userId }, finished, started);
	}

	public static RequestPlayer ByName(string userName, RequestFinishedDelegate finished, RequestStartedDelegate started = null) {
		return begin(new RequestPlayer { key = "name", value = Convert.ToBase64String(Encoding.UTF8.GetBytes(userName ?? "")) }, finished, started);
	}

	public override void send() {
		Cloud.storageService.FindDocumentByKeyValue("game_db", "players", key, value, this);
	}

	public override void receive() {
		Result = deserializeResult<Player>((Storage)result);
		PlayerId = getDocId((Storage)result);
	}
}
