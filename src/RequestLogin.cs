using System;
using System.Text;
using Saga;
using Saga.Database.Entities;
using com.shephertz.app42.paas.sdk.csharp.storage;

/// <summary>
/// Logs in: finds the player whose name (stored as base64 of its UTF-8 text) is the user name
/// and checks the password. An unknown name fails; a wrong password is answered with an error
/// message in the Result.
/// </summary>
public class RequestLogin : SagaRequest {
	public class LoginResult {
		public string ErrorMessage;
		public string PlayerId;
		public string UserId;
	}

	public LoginResult Result;
	string userName;
	string userPass;

	public static RequestLogin New(string userName, string userPass, RequestFinishedDelegate finished, RequestStartedDelegate started = null) {
		return begin(new RequestLogin { userName = userName, userPass = userPass }, finished, started);
	}

	public override void send() {
		string name = Convert.ToBase64String(Encoding.UTF8.GetBytes(userName ?? ""));
		Cloud.storageService.FindDocumentByKeyValue("game_db", "players", "name", name, this);
	}

	public override void receive() {
		Storage storage = (Storage)result;
		Player player = deserializeResult<Player>(storage);
		Result = new LoginResult { PlayerId = getDocId(storage), UserId = player.Id };
		if (player.Password != userPass) Result.ErrorMessage = "Wrong password";
	}
}
