/*
 * Edits the game's cloud document storage through chains of asynchronous App42 callbacks. The
 * giver classes start their first lookup from the constructor. Each callback then deserializes the
 * returned document, edits it and writes it back, and failures go to a console-logging error
 * handler. The paged fetcher first asks for a document count, then pulls the collection one page
 * at a time into one JSON array, while the entity fetcher reads a single document by its id field.
 * ChangePlayer finds a player by encoded name and switches the local profile to it.
 */
using UnityEngine;

using Saga;
using Saga.Database;
using Saga.Database.Entities;


using System.Text;
using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.storage;

using AppWarpNet;
using Saga.App42;
using System;


using SimpleJSON;

public class DbUtils
{

	#region Converters

	/// <summary>
	/// Adapts the App42 callback interface to a single delegate that receives both success
	/// responses and exceptions, so handlers tell them apart by casting the result to Storage.
	/// </summary>
	public class App42CallbackToDelegate : com.shephertz.app42.paas.sdk.csharp.App42CallBack
	{

		public delegate void OnResult (object result);
		public event OnResult handler;

		public App42CallbackToDelegate(OnResult h) {
			handler = h;
		}

		#region App42CallBack implementation
		public void OnSuccess (object response)
		{
			if(handler != null) handler(response);
		}

		public void OnException (System.Exception ex)
		{
			if(handler != null) handler(ex);
		}
		#endregion
	}
	#endregion


	#region Items

	/// <summary>
	/// Adds items to a player's inventory in up to four requests: the player document, the
	/// inventory document named by the player's InventoryDocId, optionally the item looked up by
	/// title id, then the inventory update. The storage field is overwritten at every step.
	/// </summary>
	public class ItemGiver
	{
		private string pid;
		private string itemId;
		private int count;
		private bool isTitle;

		private com.shephertz.app42.paas.sdk.csharp.storage.Storage storage;

		private Saga.Database.Entities.Player player;

		private PlayerBagInfo playerBagInfo;

		private Saga.Database.Entities.Item item;


		/// <summary>
		/// The request starts inside the constructor, so creating the object is enough to run the
		/// whole chain.
		/// </summary>
		public ItemGiver(string pid, string itemId, int count, bool isTitle) {
			this.isTitle = isTitle;
			this.pid = pid;
			this.itemId = itemId;
			this.count = count;
			this.request();
		}


		public static ItemGiver GiveByTitleId(string pid, string itemTitleId, int count) {
			return new ItemGiver(pid, itemTitleId, count, true);
		}

		public static ItemGiver GiveByItemId(string pid, string itemId, int count) {
			return new ItemGiver(pid, itemId, count, false);
		}


		public void request() {
			Saga.Cloud.storageService.FindDocumentById("game_db", "players", this.pid, new App42CallbackToDelegate(OnPlayerResult));
		}

		#region Callbacks
		/// <summary>
		/// Logs a string result as is, an exception by its message and anything else as an unknown
		/// error; no further request follows, so the chain stops here.
		/// </summary>
		private void OnError(object result) {
			if(result is string) GameConsole.WriteLine(result as string);
			else if(result is System.Exception) GameConsole.WriteLine((result as System.Exception).Message);
			else GameConsole.WriteLine("Unknown error!");
		}

		/// <summary>
		/// A failed lookup arrives as an exception rather than Storage, so the cast yields null and
		/// the error path runs.
		/// </summary>
		private void OnPlayerResult(object result) {
			this.storage = result as com.shephertz.app42.paas.sdk.csharp.storage.Storage;
			if(this.storage != null) {
				this.player = SagaRequest.deserializeResult<Saga.Database.Entities.Player>(this.storage);
				Saga.Cloud.storageService.FindDocumentById("game_db", "pitems", this.player.InventoryDocId, new App42CallbackToDelegate(OnBagResult));
			} else OnError(result);
		}



		private void OnBagResult(object result) {
			this.storage = result as com.shephertz.app42.paas.sdk.csharp.storage.Storage;
			if(this.storage != null) {
				this.playerBagInfo = SagaRequest.deserializeResult<PlayerBagInfo>(this.storage);

				// A plain item id can be added directly, but a title id must first be resolved to
				// the item's numeric Id through the items table's tid key.
				if(!this.isTitle) {
					this.playerBagInfo.items.AddItem(this.itemId, this.count);
					Saga.Cloud.storageService.UpdateDocumentByDocId("game_db", "pitems", this.player.InventoryDocId, this.playerBagInfo.ToString(), new App42CallbackToDelegate(OnBagUpdated));
				} else {
					Saga.Cloud.storageService.FindDocumentByKeyValue("game_db", "items", "tid", this.itemId, new App42CallbackToDelegate(OnItemResult));
				}
			} else OnError(result);
		}

		private void OnItemResult(object result) {
			this.storage = result as com.shephertz.app42.paas.sdk.csharp.storage.Storage;
			if(this.storage != null) {
				this.item = SagaRequest.deserializeResult<Saga.Database.Entities.Item>(this.storage);
				this.playerBagInfo.items.AddItem(this.item.Id.ToString(), this.count);
				Saga.Cloud.storageService.UpdateDocumentByDocId("game_db", "pitems", this.player.InventoryDocId, this.playerBagInfo.ToString(), new App42CallbackToDelegate(OnBagUpdated));
			} else OnError(result);
		}


		private void OnBagUpdated(object result) {
			this.storage = result as com.shephertz.app42.paas.sdk.csharp.storage.Storage;
			if(this.storage != null) {
				GameConsole.WriteLine("Item(s) added :)");
			} else OnError(result);
		}
		#endregion
	}

	/// <summary>
	/// Resolves display text to a string id and uses it as a title id; when no id matches, null is
	/// passed on as the title id.
	/// </summary>
	public static void giveItemWithNameTo(string pid, string itemName, int count) {
		giveItemWithTitleIdTo(pid, findStringIdByText(itemName), count);
	}

	public static void giveItemWithIdTo(string pid, string itemId, int count) {
		ItemGiver.GiveByItemId(pid, itemId, count);
	}	

	public static void giveItemWithTitleIdTo(string pid, string itemTitleId, int count) {
		ItemGiver.GiveByTitleId(pid, itemTitleId, count);
	}
	#endregion


	#region Gems

	/// <summary>
	/// Reads the player document, adds count to Gems and writes the whole document back under the
	/// same pid; a negative count lowers the balance.
	/// </summary>
	public class GemsGiver
	{
		private string pid;
		private int count;

		private com.shephertz.app42.paas.sdk.csharp.storage.Storage storage;

		private Saga.Database.Entities.Player player;

		public GemsGiver(string pid, int count) {
			this.pid = pid;
			this.count = count;
			this.request();
		}


		public static GemsGiver Give(string pid, int count) {
			return new GemsGiver(pid, count);
		}


		public void request() {
			Saga.Cloud.storageService.FindDocumentById("game_db", "players", this.pid, new App42CallbackToDelegate(OnPlayerResult));
		}

		#region Callbacks
		private void OnError(object result) {
			if(result is string) GameConsole.WriteLine(result as string);
			else if(result is System.Exception) GameConsole.WriteLine((result as System.Exception).Message);
			else GameConsole.WriteLine("Unknown error!");
		}

		private void OnPlayerResult(object result) {
			this.storage = result as com.shephertz.app42.paas.sdk.csharp.storage.Storage;
			if(this.storage != null) {
				this.player = SagaRequest.deserializeResult<Saga.Database.Entities.Player>(this.storage);

				this.player.Gems += this.count;

				Saga.Cloud.storageService.UpdateDocumentByDocId("game_db", "players", this.pid, this.player.ToString(), new App42CallbackToDelegate(OnPlayerUpdated));

			} else OnError(result);
		}

		private void OnPlayerUpdated(object result) {
			this.storage = result as com.shephertz.app42.paas.sdk.csharp.storage.Storage;
			if(this.storage != null) {
				GameConsole.WriteLine("Gems(s) added :)");
			} else OnError(result);
		}
		#endregion
	}

	public static void giveGemsTo(string pid, int count) {
		GemsGiver.Give(pid, count);
	}

	#endregion




	#region Pagination and generic...

	/// <summary>
	/// Fetches a whole collection in pages of maxItems documents, acting as its own App42 callback
	/// for the count request and for every page request.
	/// </summary>
	public class PopPagedCallback : com.shephertz.app42.paas.sdk.csharp.App42CallBack
	{
		public class PageDataInfo
		{
			public JSONArray jarray;
			public int currentPage;
			public int totalPages;
			public int maxItems;
			public int documentsCount;
		}
		/// <summary>
		/// documentsCount doubles as the phase flag: while it is zero, the next response is read as
		/// the count; after that, every response is read as a page.
		/// </summary>
		protected PageDataInfo pageInfo;
		public string tableName = string.Empty;

		public PopPagedCallback(
			OnResultSuccess callbackOnSuccess,
			OnResultException callbackOnSException,
			OnStateChanged callbackOnState,
			string tableName,
			int max) {

			this.tableName = tableName;

			this.handlerOnSuccess 	= callbackOnSuccess;
			this.handlerOnException = callbackOnSException;
			this.handlerOnState 	= callbackOnState;
			this.pageInfo = new PageDataInfo();
			this.pageInfo.jarray = new JSONArray();
			this.pageInfo.currentPage = 0;
			this.pageInfo.totalPages = 0;
			this.pageInfo.documentsCount = 0;
			this.pageInfo.maxItems = max;
		}

		/// <summary>
		/// Call once; all later progress is driven by OnSuccess issuing the next request.
		/// </summary>
		public void start() {
			requestCount();
		}

		protected void requestCount() {

			// The storage service is initialized on demand, before its first use here.
			if(!Saga.Cloud.IsInitialized()) {
				Saga.Cloud.initialize ("game_db", "YOUR_APP42_API_KEY", "YOUR_APP42_SECRET_KEY");
			}

			Saga.Cloud.storageService.FindAllDocumentsCount("game_db", this.tableName, this);
			if(this.handlerOnState != null) {
				this.handlerOnState("Requesting count...", 0f);
			}
		}

		#region App42CallBack implementation

		public delegate void OnResultException(Exception exception);
		public event OnResultException handlerOnException;

		public delegate void OnResultSuccess(JSONArray result);
		public event OnResultSuccess handlerOnSuccess;

		public delegate void OnStateChanged(string message, float value);
		public event OnStateChanged handlerOnState;


		public void OnException (System.Exception ex)
		{
			if(handlerOnException != null)
				handlerOnException(ex);
		}

		public void OnSuccess (object response)
		{
			// Just recieved a count?
			if(this.pageInfo.documentsCount == 0) {
				var countResponse = response as App42Response;
				if(countResponse != null) {
					this.pageInfo.documentsCount = countResponse.GetTotalRecords();

					// If we got documents in the collection...
					if(this.pageInfo.documentsCount > 0) {
						// Ceiling division: 25 documents with maxItems 10 gives 2 full pages, and
						// since 20 is below 25, totalPages becomes 3.
						this.pageInfo.totalPages = this.pageInfo.documentsCount / this.pageInfo.maxItems;
						var pagedDocCount = this.pageInfo.totalPages * this.pageInfo.maxItems;
						if(pagedDocCount < this.pageInfo.documentsCount) {
							this.pageInfo.totalPages ++;
						}
						this.pageInfo.currentPage = 0;
					} else {
						// An empty collection is reported as an exception and no page is
						// requested.
						OnException(new System.Exception("No documents in the collection found!"));
						return;
					}

				} else {
					OnException(new System.Exception("Cant retreive items count!"));
					return;
				}
			} else {
				// A page response that is not Storage adds nothing, but it still counts as a
				// fetched page.
				var storageDocs = response as Storage;
				if(storageDocs != null) {
					foreach(var doc in storageDocs.GetJsonDocList()) {
						var jnode = JSON.Parse(doc.GetJsonDoc()) as JSONClass;
						this.pageInfo.jarray.Add(jnode);			
					}
				}
				this.pageInfo.currentPage ++;
				// After the last page, the Complete state and the success handler fire only when a
				// success handler is attached; either way no further request is made.
				if(this.pageInfo.currentPage == this.pageInfo.totalPages) {
					if(handlerOnSuccess != null) {
						if(this.handlerOnState != null) this.handlerOnState("Complete", 1f);
						this.handlerOnSuccess(this.pageInfo.jarray);
					}
					return;
				}
			}

			// Both the count branch and unfinished pages reach this point; page n is requested at
			// offset n times maxItems, so with maxItems 10 page 2 starts at document 20, and
			// progress is currentPage over totalPages.
			if(this.handlerOnState != null) this.handlerOnState(String.Format("Requesting page {0} / {1}", this.pageInfo.currentPage, this.pageInfo.totalPages), (float)this.pageInfo.currentPage / (float)this.pageInfo.totalPages);
			Saga.Cloud.storageService.FindAllDocuments("game_db", this.tableName, this.pageInfo.maxItems, this.pageInfo.currentPage * this.pageInfo.maxItems, this);
		}
		#endregion
	}




	/// <summary>
	/// Reads the documents whose id field equals entityId and hands the first one to the success
	/// handler as a JSON object.
	/// </summary>
	public class PopEntityCallback : com.shephertz.app42.paas.sdk.csharp.App42CallBack
	{
		public string tableName = string.Empty;
		public string entityId = string.Empty;

		public PopEntityCallback(
			OnResultSuccess callbackOnSuccess,
			OnResultException callbackOnSException,
			string tableName,
			string entityId) {

			this.tableName = tableName;
			this.entityId = entityId;

			this.handlerOnSuccess 	= callbackOnSuccess;
			this.handlerOnException = callbackOnSException;
		}

		public void start() {
			Saga.Cloud.storageService.FindDocumentByKeyValue("game_db", this.tableName, "id", this.entityId, this);
		}

		#region App42CallBack implementation

		public delegate void OnResultException(Exception exception);
		public event OnResultException handlerOnException;
		
		public delegate void OnResultSuccess(JSONClass result);
		public event OnResultSuccess handlerOnSuccess;
		
		
		public void OnException (System.Exception ex)
		{
			if(handlerOnException != null) {
				handlerOnException(ex);
			}
		}
		
		public void OnSuccess (object response)
		{
			var storageDoc = response as Storage;
			if(storageDoc != null) {
				// Only the first document of the result is used, and a response that is not
				// Storage produces no callback at all.
				var jnode = JSON.Parse(storageDoc.GetJsonDocList()[0].GetJsonDoc()) as JSONClass;
				if(handlerOnSuccess != null) {
					handlerOnSuccess(jnode);
				}
			}
		}
		#endregion
	}
	#endregion


	#region Player

	public class ChangePlayer
	{
		private string pname;

		private com.shephertz.app42.paas.sdk.csharp.storage.Storage storage;

		private Saga.Database.Entities.Player player;




		public ChangePlayer(string playerName) {
			this.pname = playerName;
			this.request();
		}


		public static ChangePlayer ChangeWithName(string playerName) {
			return new ChangePlayer(playerName);
		}


		public void request() {
			// Names are matched in Base64 of their UTF-8 bytes, so the query value is encoded the
			// same way; for example Bob becomes Qm9i.
			var encodedNickname = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(this.pname));
			Saga.Cloud.storageService.FindDocumentByKeyValue("game_db", "players", "name", encodedNickname, new App42CallbackToDelegate(OnPlayerResult));
		}

		#region Callbacks
		private void OnError(object result) {
			if(result is string) GameConsole.WriteLine(result as string);
			else if(result is System.Exception) GameConsole.WriteLine((result as System.Exception).Message);
			else GameConsole.WriteLine("Unknown error!");
		}

		private void OnPlayerResult(object result) {
			this.storage = result as com.shephertz.app42.paas.sdk.csharp.storage.Storage;
			if(this.storage != null) {
				this.player = SagaRequest.deserializeResult<Saga.Database.Entities.Player>(this.storage);

				var docId = SagaRequest.getDocId(storage);

				// The profile is replaced only when the found document has a document id; that id
				// becomes playerId, while the entity's Id becomes userId.
				if(!string.IsNullOrEmpty(docId)) {
					// Clearing first drops the previous profile's data before the new ids are set
					// and saved.
					PlayerInfo.sharedInstance.Clear ();
					PlayerInfo.sharedInstance.playerId = docId;
					PlayerInfo.sharedInstance.userId = this.player.Id;
					PlayerInfo.sharedInstance.userName = this.pname ;

					// This should help for demo...
					TutorialManager.Instance.SkipToStep(TutorialStep.State_Finished);

					PlayerInfo.sharedInstance.Save();
					GameConsole.LogWarningFormat("Player with name {0}; PID: {1}; LEVEL: {2}", pname, docId, player.Level);

					SceneManager.sharedManager.changeScene(SceneIDs.Login);
				} else {
					OnError("Invalid player document id");
				}
			} else OnError(result);
		}
		#endregion
	}
	#endregion


	/// <summary>
	/// Returns null for empty input or when the language asset finds no id; otherwise returns the
	/// found id.
	/// </summary>
	public static string findStringIdByText(string text) {
		if(string.IsNullOrEmpty(text)) return null;
		var id = LanguageAsset.Instance.findId(text);
		if(!string.IsNullOrEmpty(id)) return id;

		return null;
	}
}
