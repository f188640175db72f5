using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Saga.Database;
using SimpleJSON;

namespace AE {
	/// <summary>
	/// The batch of requests to the game server: the modes and inputs appended are sent together
	/// by Send as one JSON request, and the one JSON reply is read, on the next frame, into an
	/// Output with a section per mode (null where that mode failed). The Output is kept in Data
	/// before the callbacks run.
	/// </summary>
	public class UnifiedRequest {
		public static readonly UnifiedRequest Instance = new UnifiedRequest();

		public static Output Data { get; set; }

		public SagaRequest.Options Options { get; set; }

		readonly List<RequestMode> modes = new List<RequestMode>();
		JSONClass inputs = new JSONClass();
		readonly List<voidOutput> completed = new List<voidOutput>();

		public void AppendRequest(params RequestMode[] requestModes) {
			modes.AddRange(requestModes);
		}

		public void AppendInputField(InputParam param, object value) {
			inputs.Add(param.ToString(), DbBase.ToNode(value));
		}

		/// <summary>
		/// Adds a callback for the reply of the next Send, run after Send's own.
		/// </summary>
		public void OnComplete(voidOutput callback) {
			completed.Add(callback);
		}

		public void Send(voidOutput callback) {
			JSONClass batch = new JSONClass();
			batch.Add("modes", DbBase.ToNode(modes));
			batch.Add("inputs", inputs);
			voidOutput[] callbacks = completed.ToArray();
			modes.Clear();
			inputs = new JSONClass();
			completed.Clear();
			SagaRequestHandler.Instance.StartCoroutine(deliver(GameServer.Server.Handle(batch.ToString()), callback, callbacks));
		}

		/// <summary>
		/// The reply reaches the callbacks on the next frame of the game loop, as a network answer
		/// would.
		/// </summary>
		static IEnumerator deliver(string reply, voidOutput callback, voidOutput[] callbacks) {
			yield return null;
			Data = Read(reply);
			callback(Data);
			foreach (voidOutput complete in callbacks) complete(Data);
		}

		static Output Read(string reply) {
			JSONNode sections = JSON.Parse(reply);
			Output output = new Output();
			foreach (FieldInfo field in typeof(Output).GetFields()) {
				JSONNode section = sections[field.Name];
				if (section == null) continue;
				if (typeof(DbBase).IsAssignableFrom(field.FieldType)) {
					DbBase record = (DbBase)Activator.CreateInstance(field.FieldType);
					field.SetValue(output, record.Parse(section.ToString()) ? record : null);
				} else {
					field.SetValue(output, DbBase.FromNode(section, field.FieldType));
				}
			}
			return output;
		}

		/// <summary>
		/// The reply: one section per mode, named as the field.
		/// </summary>
		public class Output {
			public ServerInfo ServerInfoResponse;
			public global::RequestRegister.RegisterResult Register;
			public string Balance;
			public LanguageResult LanguageOutput;
			public NotifyBattleResult NotifyBattle;
			public ExploreResult Explore;
			public InventoryResult Inventory;
			public SquadResult Squad;
			public global::RequestStatusBarInfo.RequestStatusBarInfoResult StatusBarInfo;
			public RefillStaminaResult RefillStamina;
			public global::RequestMapInfo.RequestMapInfoResult MapInfo;
			public ReviveResult Revive;
			public global::RequestBlacksmithSchematics.Data BlacksmithSchemas;
			public global::RequestBlacksmithCraft.Data BlacksmithCraftItems;
			public AddSlotsResult BlacksmithAddSlots;
		}

		public class ExploreResult {
			public BattleInfo battleInfo;
		}

		public class InventoryResult {
			public InventoryItemInfoList items;
		}

		public class SquadResult {
			public UnitInfoList units;
		}

		public class RefillStaminaResult {
			public bool StaminaRefilled;
		}

		public class ReviveResult {
			public bool SquadUnitsWereDamaged;
		}

		public class LanguageResult {
			public Saga.Database.Entities.StringIDList lang_en;
			public string lastDateUpdated;
			public bool repeatRequest;
		}

		public class AddSlotsResult {
			public int SlotsCount;
		}
	}
}
