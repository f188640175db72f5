// Stand-in for the game's own server, which is not rebuilt here. It answers a batch of request
// modes, {"modes": [...], "inputs": {...}} in and one JSON object out, with a section per answered
// mode. Its state is seeded from the JSON files in data/ (copied beside the stub assembly), one
// node per file, and the requests change it. A refused request answers its section as null; a
// mode it does not serve is left out.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer {
	public static class Server {
		/// <summary>
		/// The state, by seed file name. Stand-in only: tests read and change it.
		/// </summary>
		public static JsonObject Data { get; private set; }

		static Server() {
			Reset();
		}

		/// <summary>
		/// Stand-in only: forgets every change and reloads the seed files.
		/// </summary>
		public static void Reset() {
			Data = new JsonObject();
			string folder = Path.Combine(Path.GetDirectoryName(typeof(Server).Assembly.Location), "GameServer", "data");
			foreach (string file in Directory.GetFiles(folder, "*.json").OrderBy(f => f)) {
				Data[Path.GetFileNameWithoutExtension(file)] = JsonNode.Parse(File.ReadAllText(file));
			}
		}

		public static string Handle(string batch) {
			JsonObject request = JsonNode.Parse(batch).AsObject();
			JsonObject inputs = request["inputs"].AsObject();
			JsonObject reply = new JsonObject();
			foreach (JsonNode mode in request["modes"].AsArray()) {
				switch ((string)mode) {
					case "ServerInfo":
						reply["ServerInfoResponse"] = ServerInfo();
						break;
					case "Register":
						reply["Register"] = Register(inputs);
						break;
					case "Balance":
						reply["Balance"] = Data["balance"]["stats_sheet"].DeepClone();
						break;
					case "LocalizedLanguage":
						reply["LanguageOutput"] = Language(inputs["LangInput"]);
						break;
					case "EnterQuest":
						EnterQuest(inputs);
						break;
					case "Explore":
						reply["Explore"] = Explore(inputs);
						break;
					case "PlayerInventory":
						reply["Inventory"] = Section("items", Player(inputs), "items");
						break;
					case "PlayerParty":
						reply["Squad"] = Section("units", Player(inputs), "units");
						break;
					case "NotifyBattleFinished":
						reply["NotifyBattle"] = NotifyBattle(inputs["NotifyBattleData"]);
						break;
					case "CompleteQuest":
						reply["CompleteQuest"] = Book("completed", inputs);
						break;
					case "LeaveQuest":
						reply["LeaveQuest"] = Book("left", inputs);
						break;
					case "ClaimRewards":
						reply["ClaimRewards"] = Book("claimed", inputs);
						break;
					case "StatusBarInfo":
						reply["StatusBarInfo"] = StatusBarInfo(inputs);
						break;
					case "MercenariesDailyGeneration":
						MercenariesDailyGeneration(inputs);
						break;
					case "RefillStamina":
						reply["RefillStamina"] = RefillStamina(inputs);
						break;
					case "UpdateQuest":
						UpdateQuest(inputs);
						break;
				}
			}
			return reply.ToJsonString();
		}

		/// <summary>
		/// The loot of the player's current quest becomes the items given.
		/// </summary>
		static void UpdateQuest(JsonObject inputs) {
			JsonObject player = Player(inputs);
			if (player != null && player["quest"] != null) player["quest"]["LootItems"] = inputs["LootItems"]?.DeepClone();
		}

		static JsonNode ServerInfo() {
			JsonObject info = Data["server"].DeepClone().AsObject();
			info["serverDate"] = DateTime.UtcNow.ToString("o");
			return info;
		}

		static JsonObject Player(JsonObject inputs) {
			return (JsonObject)Data["players"].AsArray().FirstOrDefault(p => (string)p["PlayerId"] == (string)inputs["PlayerID"]);
		}

		/// <summary>
		/// The player's value under key as a section {name: value}; null for an unknown player.
		/// </summary>
		static JsonNode Section(string name, JsonObject player, string key) {
			return player == null ? null : new JsonObject { [name] = player[key].DeepClone() };
		}

		/// <summary>
		/// The player enters the quest's encounter: it becomes the player's current one.
		/// </summary>
		static void EnterQuest(JsonObject inputs) {
			JsonObject player = Player(inputs);
			if (player != null) player["quest"] = new JsonObject { ["QuestID"] = (string)inputs["QuestID"], ["EncounterID"] = (string)inputs["EncounterID"] };
		}

		/// <summary>
		/// The battle of a quest's encounter for the player: its waves, the first one to fight.
		/// </summary>
		static JsonNode Explore(JsonObject inputs) {
			JsonObject player = Player(inputs);
			JsonNode encounter = Data["quests"][(string)inputs["QuestID"] ?? ""]?[(string)inputs["EncounterID"] ?? ""];
			if (player == null || encounter == null) return null;
			JsonArray waves = encounter["waves"].AsArray();
			return new JsonObject {
				["battleInfo"] = new JsonObject {
					["mode"] = "PVE", ["PlayerId"] = (string)player["PlayerId"], ["PlayerName"] = (string)player["UserName"],
					["PlayerLevel"] = (int)player["level"], ["MainQuestId"] = (string)inputs["QuestID"], ["SubQuestId"] = (string)inputs["EncounterID"],
					["EnemyName"] = (string)encounter["name"], ["weavesCount"] = waves.Count, ["WaveInfo"] = new JsonObject { ["Monsters"] = waves[0].DeepClone() }
				}
			};
		}

		static long Now() {
			return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
		}

		/// <summary>
		/// The player's gems, level and experience, the level table, the stamina refill's price and
		/// pace (the level's seconds per stamina), the mercenaries' offer left and the register
		/// date; null for an unknown player.
		/// </summary>
		static JsonNode StatusBarInfo(JsonObject inputs) {
			JsonObject player = Player(inputs);
			if (player == null) return null;
			JsonObject bar = Data["statusbar"].AsObject();
			int level = (int)player["level"];
			JsonNode levelData = bar["levels"].AsArray().First(l => (int)l["level"] == level);
			JsonNode mercs = player["mercs"];
			long left = mercs == null ? 0 : Math.Max((long)mercs["expires"] - Now(), 0);
			return new JsonObject {
				["gems"] = (long)player["gems"], ["level"] = level, ["experienceCurrent"] = (long)player["experience"],
				["levels"] = bar["levels"].DeepClone(), ["refillStaminaCost"] = (int)bar["refillStaminaCost"],
				["refill1StaminaInSeconds"] = (int)levelData["sec_per_stamina"],
				["mercsCount"] = left > 0 ? (int)mercs["count"] : 0, ["mercsTimeLeft"] = left,
				["registerDateMilis"] = (long)player["registerDateMilis"]
			};
		}

		/// <summary>
		/// The player's mercenaries' offer of the day: a new one, lasting to the end of the UTC day,
		/// once the last one has run out.
		/// </summary>
		static void MercenariesDailyGeneration(JsonObject inputs) {
			JsonObject player = Player(inputs);
			if (player == null || (player["mercs"] != null && (long)player["mercs"]["expires"] > Now())) return;
			long endOfDay = new DateTimeOffset(DateTime.UtcNow.Date.AddDays(1)).ToUnixTimeMilliseconds();
			player["mercs"] = new JsonObject { ["count"] = (int)Data["statusbar"]["mercsDaily"], ["expires"] = endOfDay };
		}

		/// <summary>
		/// The player pays the refill's price in gems; refused (false) without enough gems.
		/// </summary>
		static JsonNode RefillStamina(JsonObject inputs) {
			JsonObject player = Player(inputs);
			if (player == null) return null;
			int cost = (int)Data["statusbar"]["refillStaminaCost"];
			bool paid = (long)player["gems"] >= cost;
			if (paid) player["gems"] = (long)player["gems"] - cost;
			return new JsonObject { ["StaminaRefilled"] = paid };
		}

		/// <summary>
		/// A new player from the name, password and mail; an empty name is refused.
		/// </summary>
		static JsonNode Register(JsonObject inputs) {
			string name = (string)inputs["PlayerName"];
			if (string.IsNullOrEmpty(name)) return null;
			JsonArray players = Data["players"].AsArray();
			string number = (players.Count + 1).ToString();
			JsonObject ids = new JsonObject { ["UserName"] = name, ["PlayerId"] = "player-" + number, ["UserId"] = "user-" + number };
			JsonObject player = ids.DeepClone().AsObject();
			player["Password"] = (string)inputs["PlayerPassword"];
			player["Mail"] = (string)inputs["PlayerMail"];
			players.Add(player);
			return ids;
		}

		/// <summary>
		/// Books a battle report and answers the player's experience and gems over all its reports.
		/// </summary>
		static JsonNode NotifyBattle(JsonNode report) {
			JsonArray battles = Data["reports"]["battles"].AsArray();
			battles.Add(report.DeepClone());
			JsonNode[] mine = battles.Where(b => (string)b["playerId"] == (string)report["playerId"]).ToArray();
			return new JsonObject { ["experience"] = mine.Sum(b => (int)b["experience"]), ["gems"] = mine.Sum(b => (int)b["gems"]) };
		}

		/// <summary>
		/// Books a quest as completed, left or with its rewards claimed; answers the quest.
		/// </summary>
		static JsonNode Book(string list, JsonObject inputs) {
			string quest = (string)inputs["QuestID"];
			Data["reports"][list].AsArray().Add(quest);
			return quest;
		}

		/// <summary>
		/// The strings changed after the given date, a page at a time. The client asks again with
		/// the same date while repeatRequest is true, so the server counts the pages it has sent
		/// for that date.
		/// </summary>
		static JsonNode Language(JsonNode input) {
			JsonObject language = Data["language"].AsObject();
			string since = (string)input["lastDate"];
			DateTime sinceDate;
			if (!DateTime.TryParse(since, CultureInfo.InvariantCulture, DateTimeStyles.None, out sinceDate)) sinceDate = DateTime.MinValue;
			JsonNode[] changed = language["strings"].AsArray()
				.Where(s => DateTime.Parse((string)s["updated"], CultureInfo.InvariantCulture) > sinceDate)
				.OrderBy(s => DateTime.Parse((string)s["updated"], CultureInfo.InvariantCulture)).ToArray();
			JsonObject pagesSent = language["pagesSent"].AsObject();
			int page = pagesSent.ContainsKey(since) ? (int)pagesSent[since] : 0;
			int size = (int)language["pageSize"];
			JsonNode[] strings = changed.Skip(page * size).Take(size).ToArray();
			bool more = changed.Length > (page + 1) * size;
			pagesSent.Remove(since);
			if (more) pagesSent[since] = page + 1;
			JsonObject texts = new JsonObject();
			foreach (JsonNode s in strings) texts[(string)s["id"]] = (string)s["text"];
			return new JsonObject {
				["lang_en"] = texts,
				["lastDateUpdated"] = strings.Length > 0 ? (string)strings.Last()["updated"] : since,
				["repeatRequest"] = more
			};
		}
	}
}
