// Stand-in for the game's own server, which is not rebuilt here. It answers a batch of request
// modes, {"modes": [...], "inputs": {...}} in and one JSON object out, with a section per answered
// mode. Its state is seeded from the JSON files in data/ (copied beside the stub assembly), one
// node per file, and the requests change it. A refused request answers its section as null; a
// mode it does not serve is left out.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json.Nodes;
using com.shephertz.app42.paas.sdk.csharp.storage;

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
						CompleteOnMap(inputs);
						break;
					case "LeaveQuest":
						reply["LeaveQuest"] = Book("left", inputs);
						Player(inputs)?.Remove("quest");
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
					case "MapInfo":
						reply["MapInfo"] = MapInfo(inputs);
						break;
					case "ReviveUnits":
						reply["Revive"] = Revive(inputs);
						break;
					case "BlacksmithSchemas":
						reply["BlacksmithSchemas"] = BlacksmithSchemas(inputs);
						break;
					case "BlacksmithLearnSchema":
						reply["BlacksmithLearnSchema"] = LearnSchema(inputs);
						break;
					case "BlacksmithRemoveSchema":
						reply["BlacksmithRemoveSchema"] = RemoveSchema(inputs);
						break;
					case "BlacksmithAddSlots":
						reply["BlacksmithAddSlots"] = AddSlots(inputs);
						break;
					case "BlacksmithCraft":
						reply["BlacksmithCraftItems"] = Craft(inputs);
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
					["EnemyId"] = (string)inputs["EncounterID"], ["EnemyName"] = (string)encounter["name"], ["weavesCount"] = waves.Count,
					["WaveInfo"] = new JsonObject { ["Monsters"] = waves[0].DeepClone() }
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
		/// A new player from the name, password and mail, at level 1 with nothing yet, and its cloud
		/// document with an empty bag; an empty or taken name is refused.
		/// </summary>
		static JsonNode Register(JsonObject inputs) {
			string name = (string)inputs["PlayerName"];
			string cloudName = Convert.ToBase64String(Encoding.UTF8.GetBytes(name ?? ""));
			if (string.IsNullOrEmpty(name) || DocumentStore.Collection("game_db", "players").Any(d => DocumentStore.Value(d, "name") == cloudName)) return null;
			JsonArray players = Data["players"].AsArray();
			string number = (players.Count + 1).ToString();
			JsonObject ids = new JsonObject { ["UserName"] = name, ["PlayerId"] = "player-" + number, ["UserId"] = "user-" + number };
			JsonObject player = ids.DeepClone().AsObject();
			player["Password"] = (string)inputs["PlayerPassword"];
			player["Mail"] = (string)inputs["PlayerMail"];
			player["level"] = 1;
			player["gems"] = 0L;
			player["experience"] = 0L;
			player["registerDateMilis"] = Now();
			player["units"] = new JsonArray();
			player["items"] = new JsonArray();
			players.Add(player);
			DocumentStore.Add("game_db", "pitems", "bag-" + number, new JsonObject { ["items"] = new JsonObject() });
			DocumentStore.Add("game_db", "players", "player-" + number, new JsonObject {
				["id"] = "user-" + number, ["name"] = cloudName, ["pass"] = (string)player["Password"], ["level"] = 1, ["gems"] = 0, ["inventory"] = "bag-" + number
			});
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
		/// The player's map shows the quest completed.
		/// </summary>
		static void CompleteOnMap(JsonObject inputs) {
			JsonObject completed = Data["map"]["completed"].AsObject();
			string player = (string)inputs["PlayerID"] ?? "";
			if (!completed.ContainsKey(player)) completed[player] = new JsonArray();
			completed[player].AsArray().Add((string)inputs["QuestID"]);
		}

		/// <summary>
		/// The strings changed after the given date, oldest first, a page at a time. While
		/// repeatRequest is true the client asks again from the date of the page's last string.
		/// </summary>
		static JsonNode Language(JsonNode input) {
			JsonObject language = Data["language"].AsObject();
			string since = (string)input["lastDate"];
			DateTime sinceDate;
			if (!DateTime.TryParse(since, CultureInfo.InvariantCulture, DateTimeStyles.None, out sinceDate)) sinceDate = DateTime.MinValue;
			JsonNode[] changed = language["strings"].AsArray()
				.Where(s => DateTime.Parse((string)s["updated"], CultureInfo.InvariantCulture) > sinceDate)
				.OrderBy(s => DateTime.Parse((string)s["updated"], CultureInfo.InvariantCulture)).ToArray();
			int size = (int)language["pageSize"];
			JsonNode[] strings = changed.Take(size).ToArray();
			bool more = changed.Length > size;
			JsonObject texts = new JsonObject();
			foreach (JsonNode s in strings) texts[(string)s["id"]] = (string)s["text"];
			return new JsonObject {
				["lang_en"] = texts,
				["lastDateUpdated"] = strings.Length > 0 ? (string)strings.Last()["updated"] : since,
				["repeatRequest"] = more
			};
		}

		/// <summary>
		/// The map as the player has opened it: each quest whose previous one ("after") is
		/// completed, the completed ones first, latest first, then the others, InProgress for the
		/// player's current quest; the regions holding them; the player's lottery keys. Null for an
		/// unknown player.
		/// </summary>
		static JsonNode MapInfo(JsonObject inputs) {
			JsonObject player = Player(inputs);
			if (player == null) return null;
			JsonObject map = Data["map"].AsObject();
			string id = (string)player["PlayerId"];
			string[] done = (map["completed"][id]?.AsArray() ?? new JsonArray()).Select(q => (string)q).ToArray();
			string current = (string)player["quest"]?["QuestID"];
			JsonNode[] open = map["quests"].AsArray().Where(q => q["after"] == null || done.Contains((string)q["after"])).ToArray();
			JsonArray quests = new JsonArray();
			foreach (JsonNode q in open.OrderBy(q => -Array.IndexOf(done, (string)q["QuestID"]))) {
				string quest = (string)q["QuestID"];
				quests.Add(new JsonObject {
					["QuestID"] = quest, ["Type"] = (string)q["Type"], ["X"] = (float)q["X"], ["Y"] = (float)q["Y"],
					["Status"] = done.Contains(quest) ? "Completed" : quest == current ? "InProgress" : "NotStarted"
				});
			}
			JsonArray regions = new JsonArray(map["regions"].AsArray().Where(r => open.Any(q => (string)q["region"] == (string)r["skin"])).Select(r => r.DeepClone()).ToArray());
			return new JsonObject { ["Quests"] = quests, ["Regions"] = regions, ["TotalLotteryKeysCount"] = (int?)map["lotteryKeys"][id] ?? 0 };
		}

		/// <summary>
		/// Heals the player's squad: a dead unit lives again and a unit hurt in its last battle gets
		/// its full health back. Answers whether any needed it.
		/// </summary>
		static JsonNode Revive(JsonObject inputs) {
			JsonObject player = Player(inputs);
			if (player == null) return null;
			bool damaged = false;
			foreach (JsonNode unit in player["units"].AsArray()) {
				JsonObject stats = unit["Stats"] as JsonObject;
				if ((bool?)unit["IsAlive"] != false && (stats?["Health"] == null || (float)stats["Health"] >= (int)unit["HP"])) continue;
				damaged = true;
				unit["IsAlive"] = true;
				stats?.Remove("Health");
			}
			return new JsonObject { ["SquadUnitsWereDamaged"] = damaged };
		}

		/// <summary>
		/// The player's blacksmith (slots, schematics held, materials); null for a player without one.
		/// </summary>
		static JsonObject Smith(JsonObject inputs) {
			return (JsonObject)Data["blacksmith"]["players"][(string)inputs["PlayerID"] ?? ""];
		}

		/// <summary>The player's schematic the request names (CraftItemID), null when not held.</summary>
		static JsonObject Schematic(JsonObject smith, JsonObject inputs) {
			return smith == null ? null : (JsonObject)smith["schematics"].AsArray().FirstOrDefault(s => (string)s["Id"] == (string)inputs["CraftItemID"]);
		}

		/// <summary>Takes the gems from the player; false, taking none, when the player has fewer.</summary>
		static bool Pay(JsonObject inputs, int gems) {
			JsonObject player = Player(inputs);
			if ((long)player["gems"] < gems) return false;
			player["gems"] = (long)player["gems"] - gems;
			return true;
		}

		/// <summary>
		/// The blacksmith's level and prices, the player's slots and materials, and the schematics
		/// held, each with its recipe and craft price; null for a player without a blacksmith.
		/// </summary>
		static JsonNode BlacksmithSchemas(JsonObject inputs) {
			JsonObject smith = Smith(inputs);
			if (smith == null) return null;
			JsonNode bs = Data["blacksmith"];
			JsonArray schemas = new JsonArray();
			foreach (JsonNode held in smith["schematics"].AsArray()) {
				JsonNode recipe = bs["schematics"][(string)held["Id"]];
				schemas.Add(new JsonObject {
					["Id"] = (string)held["Id"], ["itemID"] = (string)held["Id"], ["isLearned"] = (bool)held["isLearned"],
					["costCraft"] = (int)recipe["costCraft"], ["items"] = recipe["items"].DeepClone()
				});
			}
			return new JsonObject {
				["schemas"] = schemas, ["bsUpCost"] = bs["bsUpCost"].DeepClone(), ["bsLevel"] = (int)bs["bsLevel"],
				["costAddSlotsGems"] = (int)bs["costAddSlotsGems"], ["costLearnSchematicGems"] = (int)bs["costLearnSchematicGems"],
				["schemSlotsCount"] = (int)smith["schemSlotsCount"], ["craftMats"] = smith["craftMats"].DeepClone()
			};
		}

		/// <summary>
		/// The player learns a schematic held, for the learning price in gems; refused (null) when it
		/// is learned already, every slot holds a learned one or the gems are short.
		/// </summary>
		static JsonNode LearnSchema(JsonObject inputs) {
			JsonObject smith = Smith(inputs);
			JsonObject schematic = Schematic(smith, inputs);
			if (schematic == null || (bool)schematic["isLearned"]) return null;
			int learned = smith["schematics"].AsArray().Count(s => (bool)s["isLearned"]);
			if (learned >= (int)smith["schemSlotsCount"] || !Pay(inputs, (int)Data["blacksmith"]["costLearnSchematicGems"])) return null;
			schematic["isLearned"] = true;
			return true;
		}

		/// <summary>The player scraps a schematic held; refused (null) when not held.</summary>
		static JsonNode RemoveSchema(JsonObject inputs) {
			JsonObject smith = Smith(inputs);
			JsonObject schematic = Schematic(smith, inputs);
			if (schematic == null) return null;
			smith["schematics"].AsArray().Remove(schematic);
			return true;
		}

		/// <summary>The player buys more slots for gems; answers the slots now, refused (null) when the gems are short.</summary>
		static JsonNode AddSlots(JsonObject inputs) {
			JsonObject smith = Smith(inputs);
			if (smith == null || !Pay(inputs, (int)Data["blacksmith"]["costAddSlotsGems"])) return null;
			smith["schemSlotsCount"] = (int)smith["schemSlotsCount"] + (int)Data["blacksmith"]["slotsAdded"];
			return new JsonObject { ["SlotsCount"] = (int)smith["schemSlotsCount"] };
		}

		/// <summary>
		/// The player crafts a learned schematic's item, paying the recipe's materials and the craft
		/// price in gems; the item joins the player's items. Refused (no items) when the schematic
		/// is not learned or a material or the gems are short.
		/// </summary>
		static JsonNode Craft(JsonObject inputs) {
			JsonObject smith = Smith(inputs);
			JsonObject schematic = Schematic(smith, inputs);
			JsonObject none = new JsonObject { ["items"] = new JsonArray() };
			if (schematic == null || !(bool)schematic["isLearned"]) return none;
			JsonNode recipe = Data["blacksmith"]["schematics"][(string)schematic["Id"]];
			JsonArray mats = smith["craftMats"].AsArray();
			Func<JsonNode, JsonNode> held = m => mats.FirstOrDefault(h => (string)h["id"] == (string)m["Id"]);
			if (recipe["items"].AsArray().Any(m => held(m) == null || (int)held(m)["count"] < (int)m["ccount"])) return none;
			if (!Pay(inputs, (int)recipe["costCraft"])) return none;
			foreach (JsonNode m in recipe["items"].AsArray()) held(m)["count"] = (int)held(m)["count"] - (int)m["ccount"];
			JsonObject item = new JsonObject { ["Id"] = (string)recipe["result"], ["itemID"] = (string)recipe["result"], ["itemCount"] = 1 };
			Player(inputs)["items"].AsArray().Add(item.DeepClone());
			return new JsonObject { ["items"] = new JsonArray(item) };
		}
	}
}
