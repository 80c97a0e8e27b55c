// The card jobs' answers that depend on the request or on what the user did before: the user's cards, gear, teams
// and wallet as the card box, sale, composition, limit break, evolution, equipping and team formation left them (the
// items they use come off the user's item counts, GameServer.Gacha.cs).
// They are kept per user in the state file's "cards" section, first taken from the data files (GET_USER_CARD_LIST,
// GET_USER_EQUIPMENT_LIST, GET_CARD_DECK_LIST) and the user's user_info; each answer is that payload
// with the kept lists.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using JObject = System.Text.Json.Nodes.JsonObject;

public partial class GameServer
{
	/// <summary>The user's kept card state; user_info's wallet and counts follow it.</summary>
	JObject Cards(JObject user)
	{
		JObject state = KeptFor("cards", user, () =>
		{
			JObject deck = Payload("GET_CARD_DECK_LIST");
			return new JObject
			{
				["user_card_list"] = Payload("GET_USER_CARD_LIST")["user_card_list"].DeepClone(),
				["user_equipment_list"] = Payload("GET_USER_EQUIPMENT_LIST")["user_equipment_list"].DeepClone(),
				["team_list"] = deck["team_list"].DeepClone(),
				["active_team_no"] = deck["active_team_no"].DeepClone(),
				["money"] = user["user_info"]["money"].DeepClone(),
			};
		});
		// a card in a team is in use (use_flg), as the box and the sale read it
		var inTeams = new HashSet<int>(((JObject)state["team_list"]).SelectMany(t => t.Value.AsArray()).Select(c => (int)c["user_card_id"]));
		foreach (JsonNode card in state["user_card_list"].AsArray())
			card["use_flg"] = inTeams.Contains((int)card["user_card_id"]) ? 1 : 0;
		JsonNode info = user["user_info"];
		info["money"] = (int)state["money"];
		info["unit_cnt"] = state["user_card_list"].AsArray().Count(c => (int)c["status"] == 1);
		info["deposit_cnt"] = state["user_card_list"].AsArray().Count(c => (int)c["status"] == 2);
		info["equipment_cnt"] = state["user_equipment_list"].AsArray().Count;
		return state;
	}

	static List<int> Ids(Dictionary<string, string> param, string key)
	{
		return param.GetValueOrDefault(key, "").Split('_', StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToList();
	}

	static JsonNode Row(JsonNode list, string key, int id)
	{
		return list.AsArray().FirstOrDefault(r => (int)r[key] == id);
	}

	JsonNode CardMaster(int cardId)
	{
		return Row(Payload("GET_ALL_CARDMASTER")["card_master"], "card_id", cardId);
	}

	JsonNode EquipmentMaster(int equipmentId)
	{
		return Row(Payload("GET_ALL_EQUIPMENT")["equipment_master"], "equipment_id", equipmentId);
	}

	/// <summary>The card box asks for "all" (roster and storage); the other screens get the roster.</summary>
	JObject GET_USER_CARD_LIST(JObject answer, Dictionary<string, string> param, JObject user)
	{
		bool all = param.GetValueOrDefault("type") == "all";
		answer["user_card_list"] = new JsonArray(Cards(user)["user_card_list"].AsArray().Where(c => all || (int)c["status"] == 1).Select(c => c.DeepClone()).ToArray());
		return answer;
	}

	JObject GET_USER_EQUIPMENT_LIST(JObject answer, Dictionary<string, string> param, JObject user)
	{
		answer["user_equipment_list"] = Cards(user)["user_equipment_list"].DeepClone();
		return answer;
	}

	JObject GET_CARD_DECK_LIST(JObject answer, Dictionary<string, string> param, JObject user)
	{
		JObject state = Cards(user);
		answer["user_card_list"] = state["user_card_list"].DeepClone();
		answer["team_list"] = state["team_list"].DeepClone();
		answer["active_team_no"] = state["active_team_no"].DeepClone();
		return answer;
	}

	/// <summary>An evolution list's entries as they are now: one evolved (or sold) is gone.</summary>
	static JsonArray AsKept(JsonNode listed, JsonNode kept, string idKey, string masterKey)
	{
		return new JsonArray(listed.AsArray().Select(l => (listed: l, now: Row(kept, idKey, (int)l[idKey])))
			.Where(e => e.now != null && (int)e.now[masterKey] == (int)e.listed[masterKey]).Select(e => e.now.DeepClone()).ToArray());
	}

	JObject GET_CARD_EVOLUTION_LIST(JObject answer, Dictionary<string, string> param, JObject user)
	{
		answer["user_card_list"] = AsKept(answer["user_card_list"], Cards(user)["user_card_list"], "user_card_id", "card_id");
		return answer;
	}

	JObject GET_USER_EQUIPMENT_EVO_LIST(JObject answer, Dictionary<string, string> param, JObject user)
	{
		answer["user_equipment_list"] = AsKept(answer["user_equipment_list"], Cards(user)["user_equipment_list"], "user_equipment_id", "equipment_id");
		return answer;
	}

	/// <summary>An evolution uses its material items; the answer lists them (mtrl_item_id_list).</summary>
	JsonArray UseMaterials(JObject user, JsonNode evolution)
	{
		foreach (JsonNode material in evolution["material_list"].AsArray())
			AddItem(user, (int)material["item_id"], -(int)material["num"]);
		return new JsonArray(evolution["material_list"].AsArray().Select(m => (JsonNode)new JObject { ["item_id"] = (int)m["item_id"] }).ToArray());
	}

	/// <summary>Team formation's save: "teamN" lists "user_card_id-def_order", "active" the main team.</summary>
	JObject EXE_SET_CARD_DECK(JObject answer, Dictionary<string, string> param, JObject user)
	{
		JObject state = Cards(user);
		var teams = new JObject();
		for (int i = 1; param.ContainsKey("team" + i); i++)
			teams[i.ToString()] = new JsonArray(param["team" + i].Split('_', StringSplitOptions.RemoveEmptyEntries).Select(c => c.Split('-'))
				.Select(c => (JsonNode)new JObject { ["user_card_id"] = int.Parse(c[0]), ["def_order"] = int.Parse(c[1]) }).ToArray());
		state["team_list"] = teams;
		state["active_team_no"] = int.Parse(param.GetValueOrDefault("active", "1"));
		Save();
		return answer;
	}

	JObject EXE_USER_CARD_LOCK(JObject answer, Dictionary<string, string> param, JObject user)
	{
		JsonNode card = Row(Cards(user)["user_card_list"], "user_card_id", int.Parse(param[Api.AddParamKey.EXE_USER_CARD_LOCK_ID]));
		card["lock_flg"] = int.Parse(param[Api.AddParamKey.EXE_USER_CARD_LOCK_STATUS]);
		Save();
		return new JObject();
	}

	JObject EXE_USER_EQUIPMENT_LOCK(JObject answer, Dictionary<string, string> param, JObject user)
	{
		JsonNode equipment = Row(Cards(user)["user_equipment_list"], "user_equipment_id", int.Parse(param[Api.AddParamKey.EXE_USER_EQUIPMENT_ID]));
		equipment["lock_flg"] = int.Parse(param[Api.AddParamKey.EXE_USER_CARD_LOCK_STATUS]);
		Save();
		return new JObject();
	}

	/// <summary>Storage: type "2" moves the cards to the box (status 2), "1" calls them back; a card in a team stays.</summary>
	JObject EXE_CARD_DEPOSIT(JObject answer, Dictionary<string, string> param, JObject user)
	{
		JObject state = Cards(user);
		foreach (int id in Ids(param, "id"))
		{
			JsonNode card = Row(state["user_card_list"], "user_card_id", id);
			if ((int)card["use_flg"] == 0) card["status"] = param["type"] == "2" ? 2 : 1;
		}
		Cards(user);
		Save();
		return new JObject();
	}

	/// <summary>The sale: each card's master price into the wallet; a card in a team or locked is not sold.</summary>
	JObject EXE_CARD_SALE(JObject answer, Dictionary<string, string> param, JObject user)
	{
		JObject state = Cards(user);
		foreach (int id in Ids(param, "id"))
		{
			JsonNode card = Row(state["user_card_list"], "user_card_id", id);
			if (card == null || (int)card["use_flg"] != 0 || (int)card["lock_flg"] != 0) continue;
			state["money"] = (int)state["money"] + (int)CardMaster((int)card["card_id"])["price"];
			state["user_card_list"].AsArray().Remove(card);
		}
		Cards(user);
		Save();
		return new JObject { ["money"] = (int)state["money"] };
	}

	JObject EXE_USER_EQUIPMENT_SALE(JObject answer, Dictionary<string, string> param, JObject user)
	{
		JObject state = Cards(user);
		foreach (int id in Ids(param, "user_equipment_id"))
		{
			JsonNode equipment = Row(state["user_equipment_list"], "user_equipment_id", id);
			if (equipment == null || (int)equipment["lock_flg"] != 0) continue;
			state["money"] = (int)state["money"] + (int)EquipmentMaster((int)equipment["equipment_id"])["price"];
			Unequip(state, (int)equipment["set_user_card_id"]);
			state["user_equipment_list"].AsArray().Remove(equipment);
		}
		Cards(user);
		Save();
		return new JObject { ["money"] = (int)state["money"] };
	}

	/// <summary>The level a total exp reaches on the card's (or gear's) level table, at most the max level of its rarity and limit
	/// break (as UserCardManager.calcLevelByExp and CardLevel.getCardMaxLevel on the client).</summary>
	int LevelOf(JsonNode card, JsonNode master, bool gear = false)
	{
		List<int> table = Payload(gear ? "GET_LEVEL_UP_EQUIPMENT_MASTER" : "GET_CARD_LEVEL_UP_MASTER")["level_up_master"][master["level_up_type"].ToString()].AsObject().Select(l => (int)l.Value).ToList();
		int level = table.Count(exp => exp <= (int)card["exp"]);
		return Math.Min(Math.Max(level, 1), CardLevel.getCardMaxLevel((int)master["rarity"], (int)card["limit_break_cnt"]));
	}

	/// <summary>Power up ("base", "mtrl"): each material gives its master's comp_base_exp times its level, half as much again
	/// for the base's element; the gold is the base's level times 100 a material (CardCompositionMaterial's rule).</summary>
	JObject EXE_CARD_COMPOSITION(JObject answer, Dictionary<string, string> param, JObject user)
	{
		return Compose(param, user, false);
	}

	/// <summary>Limit break ("base", "mtrl"): as the power up, and each material of the base's card id raises the count by
	/// one, up to Defs.CARD_LIMITBREAK_MAX_COUNT.</summary>
	JObject EXE_CARD_LIMIT_BREAK(JObject answer, Dictionary<string, string> param, JObject user)
	{
		return Compose(param, user, true);
	}

	/// <summary>Gear power up and limit break: as the card's, with the user's gear (its exp from 0 where a row has none).</summary>
	JObject EXE_USER_EQUIPMENT_COMPOSITION(JObject answer, Dictionary<string, string> param, JObject user)
	{
		return Compose(param, user, false, 0, true);
	}

	JObject EXE_USER_EQUIPMENT_LIMIT_BREAK(JObject answer, Dictionary<string, string> param, JObject user)
	{
		return Compose(param, user, true, 0, true);
	}

	/// <summary>The item limit break ("base", "mtrl" the item): the item is used and raises the count by one.</summary>
	JObject EXE_USE_ITEM_LIMITBREAK(JObject answer, Dictionary<string, string> param, JObject user)
	{
		AddItem(user, int.Parse(param["mtrl"]), -1);
		return Compose(new Dictionary<string, string> { ["base"] = param["base"] }, user, true, 1);
	}

	JObject Compose(Dictionary<string, string> param, JObject user, bool limitBreak, int itemBreaks = 0, bool gear = false)
	{
		JObject state = Cards(user);
		string list = gear ? "user_equipment_list" : "user_card_list", userKey = gear ? "user_equipment_id" : "user_card_id", key = gear ? "equipment_id" : "card_id";
		JsonNode card = Row(state[list], userKey, int.Parse(param["base"]));
		JsonNode master = gear ? EquipmentMaster((int)card[key]) : CardMaster((int)card[key]);
		int baseLevel = (int)card["level"], baseLimitBreak = (int)card["limit_break_cnt"], exp = 0, gold = 0;
		card["limit_break_cnt"] = Math.Min(baseLimitBreak + itemBreaks, Defs.CARD_LIMITBREAK_MAX_COUNT);
		var materials = new JsonArray();
		foreach (int id in Ids(param, "mtrl"))
		{
			JsonNode material = Row(state[list], userKey, id);
			JsonNode materialMaster = gear ? EquipmentMaster((int)material[key]) : CardMaster((int)material[key]);
			materials.Add((int)material[key]);
			if (limitBreak && (int)material[key] == (int)card[key])
				card["limit_break_cnt"] = Math.Min((int)card["limit_break_cnt"] + 1, Defs.CARD_LIMITBREAK_MAX_COUNT);
			exp += (int)Math.Round((int)materialMaster["comp_base_exp"] * (int)material["level"] * ((int)materialMaster["element"] == (int)master["element"] ? 1.5 : 1.0));
			gold += baseLevel * 100;
			state[list].AsArray().Remove(material);
		}
		card["exp"] = ((int?)card["exp"] ?? 0) + exp;
		card["level"] = LevelOf(card, master, gear);
		state["money"] = (int)state["money"] - gold;
		Cards(user);
		Save();
		// the card's answer, or the gear's under the same names with "equipment" for "card"
		string kind = gear ? "equipment" : "card";
		var result = new JObject
		{
			["user_" + kind + "_detail"] = card.DeepClone(),
			[kind + "_master"] = new JsonArray(master.DeepClone()),
			["mtrl_" + kind + "_id_list"] = materials,
			["comp_result"] = 1,
			["get_exp"] = exp,
			["base_" + kind + "_level"] = baseLevel,
			["after_" + kind + "_level"] = (int)card["level"],
			["base_limit_break_cnt"] = baseLimitBreak,
			["after_limit_break_cnt"] = (int)card["limit_break_cnt"],
			["money"] = (int)state["money"],
		};
		if (!gear)
		{
			result["base_skill_level"] = (int)card["card_skill_level"];
			result["after_skill_level"] = (int)card["card_skill_level"];
		}
		return result;
	}

	/// <summary>Evolution ("exe_card_evolution_base_id", "exe_card_evolution_evol_id"): the card becomes the evolution master's
	/// card at level 1 and its material items are used.</summary>
	JObject EXE_CARD_EVOLUTION(JObject answer, Dictionary<string, string> param, JObject user)
	{
		JObject state = Cards(user);
		JsonNode card = Row(state["user_card_list"], "user_card_id", int.Parse(param[Api.AddParamKey.EXE_CARD_EVOLUTION_BASE_ID]));
		JsonNode evolution = Payload("GET_CARD_EVOLUTION_LIST")["evo_card_master"].AsObject()
			.Select(e => e.Value).First(e => (int)e["evo_id"] == int.Parse(param[Api.AddParamKey.EXE_CARD_EVOLUTION_EVOL_ID]));
		JsonNode before = card.DeepClone();
		card["card_id"] = (int)evolution["evo_card_id"];
		card["level"] = 1;
		card["exp"] = 0;
		card["limit_break_cnt"] = 0;
		card["friendship_pt"] = 0;
		JsonArray materials = UseMaterials(user, evolution);
		Cards(user);
		Save();
		return new JObject
		{
			["user_card_list"] = new JObject { ["base_card"] = before, ["evo_card"] = card.DeepClone(), ["friendship_pt"] = 0 },
			["card_master"] = new JsonArray(CardMaster((int)before["card_id"]).DeepClone(), CardMaster((int)card["card_id"]).DeepClone()),
			["mtrl_item_id_list"] = materials,
		};
	}

	/// <summary>Gear evolution (the base a user_equipment_id): the gear becomes the equipment after it (CardEvolutionModel shows
	/// the master row whose id is one more) at level 1, its material items are used, and it comes off a card whose rarity
	/// (to the ten) it now exceeds, as the confirmation warns.</summary>
	JObject EXE_USER_EQUIPMENT_EVO(JObject answer, Dictionary<string, string> param, JObject user)
	{
		JObject state = Cards(user);
		JsonNode equipment = Row(state["user_equipment_list"], "user_equipment_id", int.Parse(param[Api.AddParamKey.EXE_CARD_EVOLUTION_BASE_ID]));
		var evolution = Payload("GET_USER_EQUIPMENT_EVO_LIST")["evo_equipment_master"].AsObject()
			.First(e => (int)e.Value["evo_id"] == int.Parse(param[Api.AddParamKey.EXE_CARD_EVOLUTION_EVOL_ID]));
		JsonNode before = equipment.DeepClone();
		equipment["equipment_id"] = int.Parse(evolution.Key) + 1;
		equipment["level"] = 1;
		equipment["exp"] = 0;
		equipment["limit_break_cnt"] = 0;
		JsonNode card = Row(state["user_card_list"], "user_card_id", (int)equipment["set_user_card_id"]);
		if (card != null && Math.Ceiling((int)CardMaster((int)card["card_id"])["rarity"] / 10.0) * 10 < (int)EquipmentMaster((int)equipment["equipment_id"])["rarity"])
		{
			Unequip(state, (int)card["user_card_id"]);
			equipment["set_user_card_id"] = 0;
			equipment["set_user_card_name_level"] = "";
		}
		JsonArray materials = UseMaterials(user, evolution.Value);
		Save();
		return new JObject
		{
			["user_equipment_list"] = new JObject { ["base_equipment"] = before, ["evo_equipment"] = equipment.DeepClone() },
			["equipment_master"] = new JsonArray(EquipmentMaster((int)before["equipment_id"]).DeepClone(), EquipmentMaster((int)equipment["equipment_id"]).DeepClone()),
			["mtrl_item_id_list"] = materials,
		};
	}

	void Unequip(JObject state, int userCardId)
	{
		JsonNode card = Row(state["user_card_list"], "user_card_id", userCardId);
		if (card != null) card["set_user_equipment_id"] = 0;
	}

	/// <summary>Equipping: the gear goes on the card ("get_user_card_detail_id"; 0 takes it off), off the card it was on.</summary>
	JObject EXE_USER_EQUIPMENT_SETTING(JObject answer, Dictionary<string, string> param, JObject user)
	{
		JObject state = Cards(user);
		int cardId = int.Parse(param[Api.AddParamKey.GET_USER_CARD_DETAIL_ID]);
		JsonNode equipment = Row(state["user_equipment_list"], "user_equipment_id", int.Parse(param[Api.AddParamKey.EXE_USER_EQUIPMENT_ID]));
		Unequip(state, (int)equipment["set_user_card_id"]);
		JsonNode card = Row(state["user_card_list"], "user_card_id", cardId);
		if (card != null)
		{
			JsonNode worn = Row(state["user_equipment_list"], "user_equipment_id", (int)card["set_user_equipment_id"]);
			if (worn != null) { worn["set_user_card_id"] = 0; worn["set_user_card_name_level"] = ""; }
			card["set_user_equipment_id"] = (int)equipment["user_equipment_id"];
		}
		equipment["set_user_card_id"] = cardId;
		equipment["set_user_card_name_level"] = card == null ? "" : (string)CardMaster((int)card["card_id"])["name"] + " Lv." + (int)card["level"];
		Save();
		return new JObject();
	}

	JObject GET_USER_EQUIPMENT_DETAIL(JObject answer, Dictionary<string, string> param, JObject user)
	{
		JsonNode equipment = Row(Cards(user)["user_equipment_list"], "user_equipment_id", int.Parse(param["user_equipment_id"]));
		return new JObject
		{
			["user_equipment_detail"] = new JsonArray(equipment.DeepClone()),
			["equipment_master"] = new JsonArray(EquipmentMaster((int)equipment["equipment_id"]).DeepClone()),
		};
	}

	/// <summary>The card a gear is on (the gear list's detail of an equipped gear).</summary>
	JObject GET_USER_CARD_DETAIL(JObject answer, Dictionary<string, string> param, JObject user)
	{
		return new JObject { ["user_card_detail"] = Row(Cards(user)["user_card_list"], "user_card_id", int.Parse(param["user_card_id"])).DeepClone() };
	}

	JObject GET_BOOK_EQUIPMENT_DETAIL(JObject answer, Dictionary<string, string> param, JObject user)
	{
		int id = int.Parse(param["equipment_id"]);
		return new JObject
		{
			["user_equipment_detail"] = new JsonArray(new JObject { ["equipment_id"] = id, ["level"] = 1 }),
			["equipment_master"] = new JsonArray(EquipmentMaster(id).DeepClone()),
		};
	}

	/// <summary>The album's card: its master with the lines it speaks (serif1-3) and its character.</summary>
	JObject GET_CARD_BOOK_DETAIL(JObject answer, Dictionary<string, string> param, JObject user)
	{
		JsonNode master = CardMaster(int.Parse(param["card_id"])).DeepClone();
		JsonNode serif = answer["serif"][master["card_id"].ToString()];
		for (int i = 1; i <= 3; i++) master["serif" + i] = serif[i - 1].DeepClone();
		return new JObject
		{
			["card_master"] = master,
			["chara_master"] = Row(Payload("GET_THUMBNAIL_MASTER")["chara_master"], "character_id", (int)master["character_id"]).DeepClone(),
		};
	}
}
