/*
 * Fetches every document of the cloud's "items" collection and, once answered, joins their JSON
 * into one array that fills an ItemList.
 */
using System.Linq;
using Saga;
using Saga.Database.Entities;
using com.shephertz.app42.paas.sdk.csharp.storage;

/// <summary>
/// Downloads the whole item table.
/// </summary>
public class RequestInventoryItems : SagaRequest {
	public ItemList Result;

	public static RequestInventoryItems New(RequestFinishedDelegate finished, RequestStartedDelegate started = null) {
		return begin(new RequestInventoryItems(), finished, started);
	}

	public override void send() {
		Cloud.storageService.FindAllDocuments("game_db", "items", this);
	}

	public override void receive() {
		Result = new ItemList();
		// The documents' JSON texts are comma-joined inside brackets, so two documents {a} and {b}
		// become [{a},{b}], and no documents give [].
		Result.Parse("[" + string.Join(",", ((Storage)result).jsonDocList.Select(doc => doc.jsonDoc)) + "]");
	}
}
