// The game server's gacha, shop, item, exchange and story answers (shared/DESIGN.md). What they change is the user's
// user_info (wallet_free/wallet_pay/wallet, gacha_pt, action_pt, battle_pt, unit_max, equipment_max, deposit_max),
// its cards and equipment (as the card jobs keep them: GameServer.Cards.cs) and the state file's sections "items" (the
// user's item counts, first those of data/GET_USER_ITEM_LIST.json and StartItems), "gacha" (draws made, the box's
// draws, the panel sheet and its open panels, the board position), "exchange" (what each exchange item has left) and
// "scenario" (the character episodes read), so the next answer shows it. A draw gives the next entries of its gacha's
// pool, in turn. A request the user's wallet, points, tickets or materials don't cover is refused (process_status NG
// with a message), as the client's own checks are.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using JObject = System.Text.Json.Nodes.JsonObject;

public partial class GameServer
{
	/// <summary>Items a user holds beside the item list's own: a gacha ticket and exchange medals.</summary>
	static readonly Dictionary<int, int> StartItems = new Dictionary<int, int> { { (int)ItemModel.ItemId.Ticket, 1 }, { ExchangeMedal, 30 } };

	/// <summary>The exchange shop's medal (item id).</summary>
	const int ExchangeMedal = 401;

	/// <summary>What each gacha group gives, in turn ("C" card, "E" equipment; id): GachaAnimation reveals each as a card or gear.</summary>
	static readonly Dictionary<int, (string type, int id)[]> GachaPools = new Dictionary<int, (string, int)[]>
	{
		{ 1, new[] { ("C", 101), ("C", 102), ("E", 201), ("C", 103) } },
		{ 2, new[] { ("C", 103), ("C", 102), ("E", 202), ("C", 101) } },
		{ 3, new[] { ("C", 101), ("E", 202) } },
		{ 4, new[] { ("C", 102), ("C", 103), ("E", 201) } }, // the box: each entry once until the box is reset
		{ 5, new[] { ("C", 101), ("C", 103) } },
		{ 6, new[] { ("C", 102), ("E", 202) } },
	};

	const int BoxGroup = 4, PanelGroup = 5, BoardGroup = 6;
	const string BoardId = "1"; // the board gacha's sugoroku_id in data/GET_GACHA_DETAIL_LIST.json

	/// <summary>The panel gacha's sheets: each panel's reward.</summary>
	static readonly (string title, string type, int id, int num)[][] PanelSheets =
	{
		new[] { ("スタミナドリンク(中)×2", "I", 6, 2), ("BPドリンク(中)", "I", 9, 1) },
		new[] { ("ガチャチケット", "I", 3004, 1), ("強化石×3", "I", 302, 3) },
	};

	/// <summary>The board game's squares from the start to the goal (GridCategory, reward); a draw moves by the next dice.</summary>
	static readonly (int category, string type, int id, string name)[] BoardSquares =
	{
		(1, "", 0, ""), (2, "", 0, ""), (3, "I", 6, "スタミナドリンク(中)"), (2, "", 0, ""), (4, "C", 102, "リオ"),
		(2, "", 0, ""), (3, "I", 9, "BPドリンク(中)"), (2, "", 0, ""), (3, "I", 3004, "ガチャチケット"), (99, "", 0, ""),
	};
	static readonly int[] BoardDice = { 2, 3, 1 };

	static JObject Refused(string message)
	{
		return new JObject { [DefsJsonKey.Api.PROCESS_STATUS] = (int)ApiResult.PROCESS_STATUS.NG, [DefsJsonKey.Api.PROCESS_MESSAGE] = message };
	}

	/// <summary>The user's item counts (item id → count).</summary>
	JObject ShopItems(JObject user)
	{
		return KeptFor("items", user, () =>
		{
			var items = new JObject();
			foreach (var category in (JObject)Payload("GET_USER_ITEM_LIST")["item_list"])
				foreach (JsonNode item in category.Value.AsArray())
					items[item["item_id"].ToString()] = (int)item["num"];
			foreach (var start in StartItems) items[start.Key.ToString()] = start.Value;
			return items;
		});
	}

	int ItemCount(JObject user, int itemId)
	{
		return (int?)ShopItems(user)[itemId.ToString()] ?? 0;
	}

	void AddItem(JObject user, int itemId, int num)
	{
		ShopItems(user)[itemId.ToString()] = ItemCount(user, itemId) + num;
	}

	/// <summary>Takes from the wallet, the free stones first (or the paid ones only); false when it holds too few.</summary>
	static bool Pay(JsonNode info, int price, bool paidOnly)
	{
		int free = (int)info["wallet_free"], paid = (int)info["wallet_pay"];
		if ((paidOnly ? paid : free + paid) < price) return false;
		int fromFree = paidOnly ? 0 : Math.Min(free, price);
		info["wallet_free"] = free - fromFree;
		info["wallet_pay"] = paid - (price - fromFree);
		info["wallet"] = (int)info["wallet_free"] + (int)info["wallet_pay"];
		return true;
	}

	/// <summary>Gives the user a card or a piece of equipment (into its card box, as the card jobs keep it) or items; true
	/// when it held none of that card or equipment before.</summary>
	bool Give(JObject user, string type, int id, int num)
	{
		if (type == "I")
		{
			AddItem(user, id, num);
			return false;
		}
		JObject box = Cards(user);
		bool card = type == "C";
		JsonArray list = box[card ? "user_card_list" : "user_equipment_list"].AsArray();
		string key = card ? "card_id" : "equipment_id", userKey = card ? "user_card_id" : "user_equipment_id";
		bool isNew = !list.Any(c => (int)c[key] == id);
		JObject got = card
			? new JObject { ["limit_break_cnt"] = 0, ["level"] = 1, ["card_skill_level"] = 1, ["exp"] = 0, ["friendship_pt"] = 0, ["status"] = 1, ["use_flg"] = 0, ["lock_flg"] = 0, ["new_flg"] = 1, ["set_user_equipment_id"] = 0 }
			: new JObject { ["limit_break_cnt"] = 0, ["level"] = 1, ["lock_flg"] = 0, ["set_user_card_id"] = 0, ["set_user_card_name_level"] = "" };
		foreach (string add in new[] { "add_at_cnt", "add_df_cnt", "add_sp_cnt", "add_technique_cnt", "add_evade_cnt" }) got[add] = 0;
		got[userKey] = list.Select(c => (int)c[userKey]).DefaultIfEmpty(0).Max() + 1;
		got[key] = id;
		list.Add(got);
		Cards(user);
		return isNew;
	}

	// ---- gacha ----

	/// <summary>The list with the user's wallet and points, its tickets, the box's draws left and the panel sheet.</summary>
	JObject GET_GACHA_DETAIL_LIST(JObject answer, Dictionary<string, string> param, JObject user)
	{
		JsonNode info = user["user_info"];
		answer["category_user_point"] = new JObject
		{
			["view"] = new JObject { ["WALLET"] = ((int)info["wallet"]).ToString(), ["POINT"] = ((int)info["gacha_pt"]).ToString() },
			["calc"] = new JObject { ["WALLET_FREE"] = (int)info["wallet_free"], ["WALLET_PAY"] = (int)info["wallet_pay"], ["POINT_POINT"] = (int)info["gacha_pt"] },
		};
		JObject kept = KeptFor("gacha", user);
		foreach (JsonNode gacha in answer["gacha_list"].AsArray())
		{
			int group = (int)gacha["gacha_group_id"];
			JsonNode gachaInfo = gacha["gacha_info"];
			if ((string)gachaInfo["gacha_category"] == "TICKET") gachaInfo["ticket_num"] = ItemCount(user, (int)ItemModel.ItemId.Ticket);
			if (group == BoxGroup)
			{
				int drawn = (int?)kept["box"] ?? 0, size = GachaPools[BoxGroup].Length;
				gachaInfo["gacha_expla"] = "残り " + (size - drawn) + "/" + size;
				string reset = DefsJsonKey.GachaDetailList.GachaList.GachaInfo.DetailList.IS_BOX_RESET;
				foreach (var detail in (JObject)gachaInfo["detail_list"])
					if (detail.Value[reset] != null) detail.Value[reset] = drawn > 0;
					else detail.Value["gacha_status"] = (int)(drawn >= size ? Torrenia.Fc.Constants.Gacha.GachaButtonStatus.Finish : Torrenia.Fc.Constants.Gacha.GachaButtonStatus.SelectGachaCnt);
			}
			if (group == PanelGroup) PanelSheet(kept, (JObject)gachaInfo);
		}
		return answer;
	}

	/// <summary>The panel sheet as the user left it, into a gacha info (or a draw's answer).</summary>
	static void PanelSheet(JObject kept, JObject target)
	{
		int sheet = (int?)kept["panel_sheet"] ?? 0;
		var open = (kept["panel_open"] ??= new JsonArray()).AsArray().Select(n => (int)n).ToList();
		var panels = new JsonArray();
		for (int i = 0; i < PanelSheets[sheet].Length; i++)
		{
			var p = PanelSheets[sheet][i];
			int panelId = PanelId(sheet, i);
			panels.Add(new JObject
			{
				["panel_id"] = panelId, ["send_type"] = p.type, ["send_id"] = p.id, ["num"] = p.num, ["is_get"] = open.Contains(panelId),
				["title"] = p.title, ["message"] = p.title + "を獲得しました", ["main_category"] = "None", ["sub_category"] = "None",
			});
		}
		bool all = open.Count == PanelSheets[sheet].Length;
		target["panel_sheet_id"] = sheet + 1;
		target["panel_sheet_cnt"] = PanelSheets[sheet].Length;
		target["is_reset"] = all && sheet + 1 < PanelSheets.Length ? 1 : 0;
		target["is_end"] = all && sheet + 1 == PanelSheets.Length ? 1 : 0;
		target["panel_list"] = panels;
		target["gacha_expla"] = "シート " + (sheet + 1) + "/" + PanelSheets.Length;
	}

	static int PanelId(int sheet, int index)
	{
		return sheet * 10 + index + 1;
	}

	/// <summary>A draw: its price from the wallet (free stones first, or paid ones for a paid-only draw), the friend points
	/// or tickets; the next entries of the gacha's pool; a box gives each entry once, a panel draw opens the next panel, a
	/// board draw moves on the board.</summary>
	JObject EXE_GACHA(JObject answer, Dictionary<string, string> param, JObject user)
	{
		int group = int.Parse(param[Api.AddParamKey.EXE_GACHA_GROUP_ID]);
		string gachaId = param[Api.AddParamKey.EXE_GACHA_ID];
		JsonNode gacha = Payload("GET_GACHA_DETAIL_LIST")["gacha_list"].AsArray().FirstOrDefault(g => (int)g["gacha_group_id"] == group);
		JsonNode detail = gacha?["gacha_info"]["detail_list"][gachaId];
		if (detail == null) return Refused("このガチャは終了しました");
		int count = (int)detail["gacha_cnt"], price = (int)detail["unit_price"] * count;
		string category = (string)gacha["gacha_info"]["gacha_category"];
		JObject kept = KeptFor("gacha", user);
		JsonNode info = user["user_info"];
		int beforeWallet = (int)info["wallet"], beforePt = (int)info["gacha_pt"];
		var pool = GachaPools[group];
		int boxDrawn = (int?)kept["box"] ?? 0;
		if (group == BoxGroup && boxDrawn + count > pool.Length) return Refused("ボックスが空です");
		if (group == PanelGroup && (kept["panel_open"]?.AsArray().Count ?? 0) == PanelSheets[(int?)kept["panel_sheet"] ?? 0].Length)
			return Refused("パネルはすべて開いています");

		if (category == "POINT")
		{
			if (beforePt < price) return Refused(DefsStr.ConceptName.GACHA_POINT + "が不足しています");
			info["gacha_pt"] = beforePt - price;
		}
		else if (category == "TICKET")
		{
			if (ItemCount(user, (int)ItemModel.ItemId.Ticket) < price) return Refused(DefsStr.ConceptName.GACHA_TICKET + "が不足しています");
			AddItem(user, (int)ItemModel.ItemId.Ticket, -price);
		}
		else if (!Pay(info, price, (bool)detail["is_wallet"])) return Refused(DefsStr.ConceptName.WALLER_ITEM + "が不足しています");

		int drawn = (int?)kept["draws_" + group] ?? 0;
		var cards = new JsonArray();
		for (int i = 0; i < count; i++)
		{
			var (type, id) = group == BoxGroup ? pool[boxDrawn + i] : pool[(drawn + i) % pool.Length];
			cards.Add(new JObject { ["type"] = type, ["card_id"] = id, ["new_flg"] = Give(user, type, id, 1) ? 1 : 0, ["level"] = 1, ["color"] = 1 });
		}
		kept["draws_" + group] = drawn + count;
		if (group == BoxGroup) kept["box"] = boxDrawn + count;

		answer["gacha_group_id"] = group;
		answer["gacha_id"] = int.Parse(gachaId);
		answer["before_wallet"] = beforeWallet;
		answer["after_wallet"] = (int)info["wallet"];
		answer["before_gacha_pt"] = beforePt;
		answer["after_gacha_pt"] = (int)info["gacha_pt"];
		answer["opne_panel_id"] = 0;
		answer["card_list"] = cards;
		answer["card_master"] = Payload("GET_ALL_CARDMASTER")["card_master"].DeepClone();
		answer["chara_master"] = Payload("GET_ALL_CHARAMASTER")["chara_master"].DeepClone();
		answer["equipment_master"] = Payload("GET_ALL_EQUIPMENT")["equipment_master"].DeepClone();
		if (group == PanelGroup) OpenPanel(user, kept, answer);
		if (group == BoardGroup) MoveOnBoard(user, kept, answer);
		Save();
		return answer;
	}

	/// <summary>Opens the sheet's next panel: its reward to the user, and in the answer's dialog (the popup PanelGachaAnim opens).</summary>
	void OpenPanel(JObject user, JObject kept, JObject answer)
	{
		int sheet = (int?)kept["panel_sheet"] ?? 0;
		JsonArray open = (kept["panel_open"] ??= new JsonArray()).AsArray();
		int index = Enumerable.Range(0, PanelSheets[sheet].Length).FirstOrDefault(i => !open.Any(n => (int)n == PanelId(sheet, i)), -1);
		if (index >= 0)
		{
			open.Add(PanelId(sheet, index));
			answer["opne_panel_id"] = PanelId(sheet, index);
		}
		PanelSheet(kept, answer);
		if (index < 0) return;
		JsonNode panel = answer["panel_list"][index];
		Give(user, (string)panel["send_type"], (int)panel["send_id"], (int)panel["num"]);
		answer["panel_dialog_list"] = new JObject { ["panel_bonus"] = panel.DeepClone() };
	}

	/// <summary>The panel reset: a sheet all open goes on to the next, the last one back to the first.</summary>
	JObject EXE_PANEL_RESET(JObject answer, Dictionary<string, string> param, JObject user)
	{
		JObject kept = KeptFor("gacha", user);
		int sheet = (int?)kept["panel_sheet"] ?? 0;
		if ((kept["panel_open"]?.AsArray().Count ?? 0) < PanelSheets[sheet].Length) return Refused("まだ開いていないパネルがあります");
		kept["panel_sheet"] = (sheet + 1) % PanelSheets.Length;
		kept["panel_open"] = new JsonArray();
		Save();
		return answer ?? new JObject();
	}

	/// <summary>The box reset: the box is full again.</summary>
	JObject EXE_BOX_RESET(JObject answer, Dictionary<string, string> param, JObject user)
	{
		KeptFor("gacha", user)["box"] = 0;
		Save();
		return answer ?? new JObject();
	}

	/// <summary>A board draw moves by the next dice; each reward square passed or reached is got; the goal starts the board anew.</summary>
	void MoveOnBoard(JObject user, JObject kept, JObject answer)
	{
		int moves = (int?)kept["board_moves"] ?? 0, position = (int?)kept["board_position"] ?? 0;
		int dice = BoardDice[moves % BoardDice.Length];
		int to = Math.Min(position + dice, BoardSquares.Length - 1);
		var popups = new JsonArray();
		for (int i = position + 1; i <= to; i++)
		{
			var square = BoardSquares[i];
			if (square.type == "") continue;
			Give(user, square.type, square.id, 1);
			popups.Add(new JObject
			{
				["title"] = (i + 1) + "マス目", ["is_get"] = true,
				["reward"] = new JsonArray(new JObject { ["item_type"] = square.type, ["item_id"] = square.id, ["item_name"] = square.name }),
			});
		}
		kept["board_moves"] = moves + 1;
		kept["board_position"] = to == BoardSquares.Length - 1 ? 0 : to;
		answer["data"] = new JObject
		{
			["sugoroku_magnification"] = 1, ["sugoroku_popup_list"] = popups, ["sugoroku_progress_cnt"] = dice,
			["sugoroku_next_magnification"] = 1, ["sugoroku_character_id"] = 1,
		};
	}

	/// <summary>The board asked for (the gacha list's sugoroku_id; another id is refused): each square (got when passed), where
	/// the user stands, and the next reward ahead.</summary>
	JObject GET_SUGOROKU_INFO(JObject answer, Dictionary<string, string> param, JObject user)
	{
		if (param.GetValueOrDefault("sugoroku_id") != BoardId) return Refused("このすごろくは終了しました");
		JObject kept = KeptFor("gacha", user);
		int position = (int?)kept["board_position"] ?? 0;
		var grid = new JsonArray();
		for (int i = 0; i < BoardSquares.Length; i++)
		{
			var square = BoardSquares[i];
			grid.Add(new JObject { ["category"] = square.category, ["grid_cnt"] = i + 1, ["is_get"] = i <= position && square.type != "", ["is_position"] = i == position, ["item_id"] = square.id, ["item_type"] = square.type });
		}
		int next = Enumerable.Range(position + 1, BoardSquares.Length - position - 1).FirstOrDefault(i => BoardSquares[i].type != "", BoardSquares.Length - 1);
		answer["data"]["sugoroku_grid_list"] = grid;
		answer["data"]["sugoroku_next_grid_data"] = new JObject { ["item_id"] = BoardSquares[next].id, ["item_type"] = BoardSquares[next].type, ["next_cnt"] = next - position };
		return answer;
	}

	// ---- shop ----

	/// <summary>A capacity expansion by paid currency: Defs.ITEM_CARD_LIMITUP_USE_NUM stones for Defs.ITEM_CARD_LIMITUP_COUNT
	/// more, up to the shop's limit (Shop.cs: cards 200, equipment 200, storage 500).</summary>
	JObject LimitUp(JObject user, string field, int limit, string afterKey)
	{
		JsonNode info = user["user_info"];
		int before = (int?)info[field] ?? 0, beforeWallet = (int)info["wallet"];
		if (before + Defs.ITEM_CARD_LIMITUP_COUNT > limit) return Refused("上限値に達しています");
		if (!Pay(info, Defs.ITEM_CARD_LIMITUP_USE_NUM, false)) return Refused(DefsStr.ConceptName.WALLER_ITEM + "が不足しています");
		info[field] = before + Defs.ITEM_CARD_LIMITUP_COUNT;
		Save();
		return new JObject
		{
			[DefsJsonKey.ItemExeCardLimitUp.BEFORE_WALLET] = beforeWallet, [DefsJsonKey.ItemExeCardLimitUp.AFTER_WALLET] = (int)info["wallet"],
			["before_" + field] = before, [afterKey] = (int)info[field],
		};
	}

	JObject EXE_USE_ITEM_CARD_LIMIT_UP(JObject answer, Dictionary<string, string> param, JObject user)
	{
		return LimitUp(user, "unit_max", 200, DefsJsonKey.ItemExeCardLimitUp.AFTER_CARD_MAX);
	}

	JObject EXE_USE_ITEM_EQUIPMENT_LIMIT_UP(JObject answer, Dictionary<string, string> param, JObject user)
	{
		return LimitUp(user, "equipment_max", 200, DefsJsonKey.ItemExeCardLimitUp.AFTER_EQUIP_MAX);
	}

	JObject EXE_USE_ITEM_DEPOSIT_LIMIT_UP(JObject answer, Dictionary<string, string> param, JObject user)
	{
		return LimitUp(user, "deposit_max", 500, DefsJsonKey.CardBox.AFTER_DEPOSIT_MAX);
	}

	/// <summary>Stamina or battle points recovered by one paid stone: the maximum added (CreateItemPopUpNodeList shows current + max).</summary>
	JObject Recover(JObject user, string point, string max)
	{
		JsonNode info = user["user_info"];
		if (!Pay(info, 1, false)) return Refused(DefsStr.ConceptName.WALLER_ITEM + "が不足しています");
		info[point] = (int)info[point] + (int)info[max];
		Save();
		return new JObject();
	}

	JObject EXE_USE_ITEM_RECOVERY_ACTION_PT(JObject answer, Dictionary<string, string> param, JObject user)
	{
		return Recover(user, "action_pt", "action_max");
	}

	JObject EXE_USE_ITEM_RECOVERY_BATTLE_PT(JObject answer, Dictionary<string, string> param, JObject user)
	{
		return Recover(user, "battle_pt", "battle_max");
	}

	// ---- items ----

	/// <summary>The item list with the user's counts (an item used up leaves the list) and whether it holds stamina or BP items.</summary>
	JObject GET_USER_ITEM_LIST(JObject answer, Dictionary<string, string> param, JObject user)
	{
		foreach (var category in (JObject)answer["item_list"])
		{
			JsonArray list = category.Value.AsArray();
			foreach (JsonNode item in list.ToList())
			{
				item["num"] = ItemCount(user, (int)item["item_id"]);
				if ((int)item["num"] <= 0) list.Remove(item);
			}
		}
		JsonArray recov = answer["item_list"]["RECOV"]?.AsArray() ?? new JsonArray();
		answer[DefsJsonKey.ItemUserList.RECOVERY_AP_ITEM_FLG] = recov.Any(i => (string)i["sub_category"] == "AP");
		answer[DefsJsonKey.ItemUserList.RECOVERY_BP_ITEM_FLG] = recov.Any(i => (string)i["sub_category"] == "BP");
		return answer;
	}

	/// <summary>An item's use: the count taken from the user's items; a recovery item adds its rate of the maximum per item
	/// (ItemModel.recoveryItemIdListRecoveryRate, as the confirmation shows it).</summary>
	JObject EXE_USE_ITEM(JObject answer, Dictionary<string, string> param, JObject user)
	{
		int itemId = int.Parse(param[Api.AddParamKey.EXE_USE_ITEM_ID_KEY]), num = int.Parse(param[Api.AddParamKey.EXE_USE_ITEM_NUM_KEY]);
		if (num <= 0 || ItemCount(user, itemId) < num) return Refused(DefsStr.ConceptName.ITEM + "が不足しています");
		AddItem(user, itemId, -num);
		if (Enum.IsDefined(typeof(ItemModel.RecoveryItemId), itemId))
		{
			JsonNode info = user["user_info"];
			bool ap = param[Api.AddParamKey.EXE_USE_ITEM_SUB_CATEGORY_KEY] == ItemModel.SubCategory.AP.ToString();
			string point = ap ? "action_pt" : "battle_pt";
			int max = (int)info[ap ? "action_max" : "battle_max"];
			info[point] = (int)info[point] + (int)Math.Round(max * ItemModel.recoveryItemIdListRecoveryRate[(ItemModel.RecoveryItemId)itemId], MidpointRounding.AwayFromZero) * num;
		}
		Save();
		return answer ?? new JObject();
	}

	// ---- exchange ----

	/// <summary>How much of a material the user holds: the free stones (item WalletFree) or an item's count.</summary>
	int Material(JObject user, int id)
	{
		return id == (int)ItemModel.ItemId.WalletFree ? (int)user["user_info"]["wallet_free"] : ItemCount(user, id);
	}

	/// <summary>The exchange shop (cat: 1 the item exchange; the other shop has nothing now): each item with what it has
	/// left, and the user's materials.</summary>
	JObject GET_EXCHANGE_LIST(JObject answer, Dictionary<string, string> param, JObject user)
	{
		JObject left = KeptFor("exchange", user);
		if (param.GetValueOrDefault("cat") != ((int)Defs.ExchangeShopId.TICKET).ToString()) answer["exchange_list"] = new JsonArray();
		foreach (JsonNode item in answer["exchange_list"].AsArray())
			item["limit_count"] = (int?)left[item["id"].ToString()] ?? (int)item["limit_count"];
		foreach (JsonNode material in answer["all_material_list"].AsArray())
			material["num"] = Material(user, (int)material["id"]);
		return answer;
	}

	/// <summary>An exchange of num times: refused when the materials or the stock don't cover it (ExchangeItemModel's
	/// cap); else the materials are taken and the item given.</summary>
	JObject EXE_EXCHANGE(JObject answer, Dictionary<string, string> param, JObject user)
	{
		string id = param.GetValueOrDefault("id");
		int num = int.Parse(param.GetValueOrDefault("num", "0"));
		JsonNode item = Payload("GET_EXCHANGE_LIST")["exchange_list"].AsArray().FirstOrDefault(i => i["id"].ToString() == id);
		if (item == null) return Refused("交換できません");
		JObject left = KeptFor("exchange", user);
		int limit = (int?)left[id] ?? (int)item["limit_count"];
		int max = item["material_list"].AsArray().Select(m => Material(user, (int)m["id"]) / (int)m["price"]).DefaultIfEmpty(0).Min();
		if (limit >= 0) max = Math.Min(max, limit);
		if (num <= 0 || num > max) return Refused("交換に必要な素材が足りません");
		foreach (JsonNode m in item["material_list"].AsArray())
		{
			int materialId = (int)m["id"], cost = (int)m["price"] * num;
			if (materialId == (int)ItemModel.ItemId.WalletFree) Pay(user["user_info"], cost, false);
			else AddItem(user, materialId, -cost);
		}
		for (int i = 0; i < num; i++) Give(user, (string)item["send_type"], (int)item["send_id"], (int)item["send_num"]);
		if (limit >= 0) left[id] = limit - num;
		Save();
		return answer ?? new JObject();
	}

	// ---- stories ----

	/// <summary>A character's episodes (those of its default card), an unread one read once the user played it.</summary>
	JsonArray CharacterEpisodes(JObject user, string characterId)
	{
		JObject read = KeptFor("scenario", user);
		JsonNode chara = ((JObject)Payload("GET_SCENARIO_CHARA_LIST")["character_list"]).SelectMany(c => c.Value.AsArray())
			.FirstOrDefault(c => c["character_id"].ToString() == characterId);
		var episodes = new JsonArray();
		foreach (JsonNode episode in Payload("GET_SCENARIO_SELECT_LIST")["scenario_title_list"].AsArray())
			if (chara != null && (int)episode["card_id"] == (int)chara["default_card_id"])
			{
				JsonNode e = episode.DeepClone();
				if ((int)e["scenario_status"] == (int)Torrenia.Fc.ScenarioCharacterEpisord.ScenarioInfo.SCENARIO_STATUS.UNCLEAR && read[characterId + "_" + e["scenario_no"]] != null)
					e["scenario_status"] = (int)Torrenia.Fc.ScenarioCharacterEpisord.ScenarioInfo.SCENARIO_STATUS.FREE;
				episodes.Add(e);
			}
		return episodes;
	}

	JObject GET_SCENARIO_SELECT_LIST(JObject answer, Dictionary<string, string> param, JObject user)
	{
		answer["scenario_title_list"] = CharacterEpisodes(user, param.GetValueOrDefault("id"));
		return answer;
	}

	/// <summary>The characters, each with its episodes not read yet.</summary>
	JObject GET_SCENARIO_CHARA_LIST(JObject answer, Dictionary<string, string> param, JObject user)
	{
		foreach (var category in (JObject)answer["character_list"])
			foreach (JsonNode chara in category.Value.AsArray())
				chara["unread_cnt"] = CharacterEpisodes(user, chara["character_id"].ToString())
					.Count(e => (int)e["scenario_status"] == (int)Torrenia.Fc.ScenarioCharacterEpisord.ScenarioInfo.SCENARIO_STATUS.UNCLEAR);
		return answer;
	}

	/// <summary>A story played to its end: a character's episode (type CHARACTER, id the character, no the episode) is read.</summary>
	JObject EXE_SCENARIO_RESULT(JObject answer, Dictionary<string, string> param, JObject user)
	{
		if (param.GetValueOrDefault("type") == ((int)ScenarioExecution.ScenarioType.CHARACTER).ToString())
		{
			KeptFor("scenario", user)[param.GetValueOrDefault("id") + "_" + param.GetValueOrDefault("no")] = true;
			Save();
		}
		return answer;
	}
}
