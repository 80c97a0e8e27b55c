// The user battle's answers that depend on the request or on what the user did before: the ranking by tab and range,
// the opponent's team, the battle's play data from the chosen opponent, supporter and team, its result and the rank
// change computed from what the client reports, the history and the top's rank; the matching battle's teams. Kept per
// user in the state file's "battle" section: rank and rank points, win and loss counts, the battles fought (history) and
// the battle under way; in "matching" the matching teams as last saved. The user's teams and cards are the ones the
// card part keeps (Cards).
// Rank points: 5 per round won beyond the opponent's (3–1 +10, 2–3 −5, a draw 0), never below 0; the rank is the
// highest of GET_RANK_REWARD_LIST whose need_pt they reach. A battle's start spends use_bp of the user's battle_pt.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using JObject = System.Text.Json.Nodes.JsonObject;

public partial class GameServer
{
	/// <summary>The user's kept battle state, first from the data's top (rank) and result (counts).</summary>
	JObject Battle(JObject user)
	{
		return KeptFor("battle", user, () =>
		{
			JsonNode rank = Payload("GET_USER_BATTLE_INFO")["rank_info"];
			JsonNode counts = Payload("GET_USER_BATTLE_RESULT")["user_battle_info"];
			return new JObject
			{
				["rank_id"] = (int)rank["rank_id"], ["rank_pt"] = (int)rank["rank_pt"],
				["win_cnt"] = (int)counts["win_cnt"], ["lose_cnt"] = (int)counts["lose_cnt"],
				["next_id"] = 1, ["history"] = new JsonArray(),
			};
		});
	}

	JsonArray RankList()
	{
		return Payload("GET_RANK_REWARD_LIST")["rank_list"].AsArray();
	}

	/// <summary>The points a rank needs; past the last rank 0 (the client reads 0 as the top rank).</summary>
	int NeedPt(int rank)
	{
		return (int?)RankList().FirstOrDefault(r => (int)r["rank_id"] == rank)?["need_pt"] ?? 0;
	}

	int RankOf(int points)
	{
		return RankList().Where(r => (int)r["need_pt"] <= points).Max(r => (int)r["rank_id"]);
	}

	static JsonNode CardRow(JsonNode card, int order)
	{
		return new JObject
		{
			["user_card_id"] = (int)card["user_card_id"], ["card_id"] = (int)card["card_id"], ["level"] = (int)card["level"],
			["limit_break_cnt"] = (int)card["limit_break_cnt"], ["card_skill_level"] = (int?)card["card_skill_level"] ?? 1,
			["add_at_cnt"] = 0, ["add_df_cnt"] = 0, ["add_sp_cnt"] = 0, ["add_technique_cnt"] = 0, ["add_evade_cnt"] = 0, ["def_order"] = order,
		};
	}

	/// <summary>The master rows of the cards named and of their characters.</summary>
	void AddMasters(JObject answer, IEnumerable<int> cardIds)
	{
		var cards = Payload("GET_ALL_CARDMASTER")["card_master"].AsArray().Where(c => cardIds.Contains((int)c["card_id"])).ToList();
		var charas = cards.Select(c => (int)c["character_id"]).ToList();
		answer["card_master"] = new JsonArray(cards.Select(c => c.DeepClone()).ToArray());
		answer["chara_master"] = new JsonArray(Payload("GET_ALL_CHARAMASTER")["chara_master"].AsArray().Where(c => charas.Contains((int)c["character_id"])).Select(c => c.DeepClone()).ToArray());
	}

	JObject GET_USER_BATTLE_INFO(JObject answer, Dictionary<string, string> param, JObject user)
	{
		JObject state = Battle(user);
		int rank = (int)state["rank_id"];
		JsonNode next = RankList().FirstOrDefault(r => (int)r["rank_id"] == rank + 1);
		JsonNode reward = next?["reward"].AsArray().FirstOrDefault();
		answer["rank_info"] = new JObject
		{
			["rank_id"] = rank, ["rank_pt"] = (int)state["rank_pt"], ["need_pt"] = NeedPt(rank + 1),
			["reward_name"] = (string)reward?["name"] ?? "", ["reward_num"] = (int?)reward?["num"] ?? 0,
		};
		return answer;
	}

	/// <summary>type W or M; the rows from ofs+1 to ofs+lim, the user among them at its own ranking.</summary>
	JObject GET_RANKING_LIST(JObject answer, Dictionary<string, string> param, JObject user)
	{
		JsonNode board = answer[param.GetValueOrDefault("type", "W")] ?? answer["W"];
		int ofs = int.Parse(param.GetValueOrDefault("ofs", "0")), lim = int.Parse(param.GetValueOrDefault("lim", "50"));
		JsonNode info = user["user_info"];
		var rows = board["ranking_list"].AsArray().Select(r => r.DeepClone()).Append(new JObject
		{
			["ranking"] = (int)board["ranking"], ["nickname"] = (string)info["nickname"], ["level"] = (int)info["level"],
			["rank"] = (int)Battle(user)["rank_id"], ["point"] = (int)board["point"],
			["leader_card"] = new JObject { ["card_id"] = (int)Payload("GET_USER_BATTLE_INFO")["deck_info"][0]["card_id"] },
		});
		return new JObject
		{
			["ranking_list"] = new JsonArray(rows.Where(r => (int)r["ranking"] > ofs && (int)r["ranking"] <= ofs + lim).OrderBy(r => (int)r["ranking"]).ToArray()),
			["range_list"] = answer["range_list"].DeepClone(),
			["ranking"] = (int)board["ranking"],
		};
	}

	/// <summary>The team of the opponent asked for (mid).</summary>
	JObject GET_USER_BATTLE_DECK_INFO(JObject answer, Dictionary<string, string> param, JObject user)
	{
		return (JObject)answer[param.GetValueOrDefault("mid", "")]?.DeepClone();
	}

	JObject GET_USER_BATTLE_HISTORY(JObject answer, Dictionary<string, string> param, JObject user)
	{
		JsonArray attack = answer["battle_log"]["attack"].AsArray();
		foreach (JsonNode row in Battle(user)["history"].AsArray())
			attack.Insert(0, row.DeepClone());
		return answer;
	}

	/// <summary>The battle starts: BP spent, the opponent, supporter and team kept under a new battle id.</summary>
	JObject EXE_USER_BATTLE_READY(JObject answer, Dictionary<string, string> param, JObject user)
	{
		JObject state = Battle(user);
		int id = (int)state["next_id"];
		state["next_id"] = id + 1;
		state["battle"] = new JObject
		{
			["id"] = id,
			["omid"] = param.GetValueOrDefault(Api.AddParamKey.EXE_READY_USER_BATTLE_OMID, ""),
			["smid"] = param.GetValueOrDefault(Api.AddParamKey.EXE_READY_USER_BATTLE_SMID, ""),
			["deck"] = int.Parse(param.GetValueOrDefault(Api.AddParamKey.EXE_READY_USER_BATTLE_DECK, "1")),
		};
		JsonNode info = user["user_info"];
		info["battle_pt"] = Math.Max(0, (int)info["battle_pt"] - (int)Payload("GET_USER_BATTLE_LIST")["use_bp"]);
		Save();
		answer["user_battle_id"] = id;
		return answer;
	}

	JsonNode Opponent(JObject battle)
	{
		JsonNode decks = Payload("GET_USER_BATTLE_DECK_INFO");
		return decks[(string)battle["omid"]] ?? decks.AsObject().First().Value;
	}

	JsonNode Supporter(JObject battle)
	{
		JsonNode list = Payload("GET_USER_SUPPORTER_LIST");
		return list["friend_list"].AsArray().Concat(list["supporter_list"].AsArray()).FirstOrDefault(s => s["mid"].ToString() == (string)battle["smid"]);
	}

	/// <summary>The user's team (1–5) as its team formation keeps it: the cards' rows in team order.</summary>
	List<JsonNode> Team(JObject user, int deck)
	{
		JObject cards = Cards(user);
		JsonNode team = cards["team_list"][deck.ToString()] ?? cards["team_list"]["1"];
		return team.AsArray().OrderBy(c => (int)c["def_order"])
			.Select(c => cards["user_card_list"].AsArray().First(u => (int)u["user_card_id"] == (int)c["user_card_id"])).ToList();
	}

	/// <summary>The play data of the battle under way: the user's team, the opponent's and the supporter's leader card.</summary>
	JObject GET_USER_BATTLE_PLAY_DATA(JObject answer, Dictionary<string, string> param, JObject user)
	{
		var battle = (JObject)Battle(user)["battle"];
		if (battle == null) return null;
		JsonNode opponent = Opponent(battle), supporter = Supporter(battle);
		var player = Team(user, (int)battle["deck"]);
		var enemy = opponent["user_team_info"].AsArray().ToList();
		answer["user_battle_conf"]["battle_player_name"] = (string)user["user_info"]["nickname"];
		answer["user_battle_conf"]["battle_enemy_name"] = (string)opponent["user_info"]["name"];
		answer["user_battle_conf"]["support_friend_flg"] = (int?)supporter?["is_friend"] ?? 0;
		answer["player_user_card_list"] = new JsonArray(player.Select((c, i) => CardRow(c, i + 1)).ToArray());
		answer["enemy_user_card_list"] = new JsonArray(enemy.Select((c, i) => CardRow(c, i + 1)).ToArray());
		answer["support_user_card_list"] = new JsonArray(supporter == null ? new JsonNode[0] : new[] { CardRow(supporter["leader_card"], 0) });
		AddMasters(answer, player.Concat(enemy).Select(c => (int)c["card_id"]).Concat(supporter == null ? new int[0] : new[] { (int)supporter["leader_card"]["card_id"] }));
		return answer;
	}

	/// <summary>result 0 lost, 1 won, 2 drawn; score1 the user's rounds won, score2 the opponent's.</summary>
	JObject EXE_USER_BATTLE_RESULT(JObject answer, Dictionary<string, string> param, JObject user)
	{
		JObject state = Battle(user);
		var battle = (JObject)state["battle"];
		if (battle == null || battle["result"] != null) return answer;
		int result = int.Parse(param.GetValueOrDefault("result", "0"));
		int add = 5 * (int.Parse(param.GetValueOrDefault("score1", "0")) - int.Parse(param.GetValueOrDefault("score2", "0")));
		int before = (int)state["rank_pt"], beforeRank = (int)state["rank_id"];
		int after = Math.Max(0, before + add);
		int afterRank = RankOf(after);
		state["rank_pt"] = after;
		state["rank_id"] = afterRank;
		if (result == 1) state["win_cnt"] = (int)state["win_cnt"] + 1;
		if (result == 0) state["lose_cnt"] = (int)state["lose_cnt"] + 1;
		battle["result"] = new JObject
		{
			["battle_result"] = result, ["add_win_cnt"] = result == 1 ? 1 : 0, ["add_lose_cnt"] = result == 0 ? 1 : 0,
			["before_rank_pt"] = before, ["add_rank_pt"] = after - before, ["before_rank"] = beforeRank, ["after_rank"] = afterRank,
			// the next rank's points before; after, the next rank's (a rise) or the rank's own, below which it drops
			["before_need_pt"] = NeedPt(beforeRank + 1), ["after_need_pt"] = after >= before ? NeedPt(afterRank + 1) : NeedPt(beforeRank),
		};
		JsonNode opponent = Opponent(battle);
		JsonNode leader = opponent["user_team_info"][0];
		state["history"].AsArray().Add(new JObject
		{
			["enemy_info"] = new JObject
			{
				["name"] = (string)opponent["user_info"]["name"], ["level"] = (int)opponent["user_info"]["level"], ["rank"] = (int)opponent["user_info"]["rank_id"],
				["leader_card"] = new JObject { ["card_id"] = (int)leader["card_id"] },
			},
			["get_pt"] = after - before, ["create_time"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), ["battle_result"] = result,
		});
		Save();
		return answer;
	}

	/// <summary>The result window and the rank result of the battle last reported.</summary>
	JObject GET_USER_BATTLE_RESULT(JObject answer, Dictionary<string, string> param, JObject user)
	{
		JObject state = Battle(user);
		var battle = (JObject)state["battle"];
		JsonNode result = battle?["result"];
		if (result == null) return null;
		JsonNode info = answer["user_battle_info"], supporter = Supporter(battle);
		info["battle_result"] = (int)result["battle_result"];
		info["boss_name"] = (string)Opponent(battle)["user_info"]["name"];
		info["win_cnt"] = (int)state["win_cnt"];
		info["lose_cnt"] = (int)state["lose_cnt"];
		info["add_win_cnt"] = (int)result["add_win_cnt"];
		info["add_lose_cnt"] = (int)result["add_lose_cnt"];
		if (supporter != null)
		{
			info["supporter_mid"] = (int)supporter["mid"];
			info["supporter_name"] = (string)supporter["name"];
			info["supporter_level"] = (int)supporter["level"];
			info["friend_flg"] = (int)supporter["is_friend"];
			info["supporter_leader_card"] = supporter["leader_card"].DeepClone();
		}
		var team = Team(user, (int)battle["deck"]);
		for (int i = 0; i < team.Count; i++)
		{
			info["card_id" + (i + 1)] = (int)team[i]["card_id"];
			info["limit_break_cnt" + (i + 1)] = (int)team[i]["limit_break_cnt"];
		}
		JsonNode rank = answer["user_rank_info"];
		foreach (string key in new[] { "before_rank_pt", "before_need_pt", "add_rank_pt", "after_need_pt", "before_rank", "after_rank" })
			rank[key] = (int)result[key];
		AddMasters(answer, team.Select(c => (int)c["card_id"]));
		return answer;
	}

	/// <summary>The user's matching teams (main, then the assist teams) as last saved, first from the data.</summary>
	JObject Matching(JObject user, JObject answer)
	{
		return KeptFor("matching", user, () => new JObject { ["active_team_no"] = answer["active_team_no"].DeepClone(), ["team_list"] = answer["team_list"].DeepClone() });
	}

	JObject GET_MATCHING_BATTLE_CARD_DECK_LIST(JObject answer, Dictionary<string, string> param, JObject user)
	{
		JObject kept = Matching(user, answer);
		answer["active_team_no"] = kept["active_team_no"].DeepClone();
		answer["team_list"] = kept["team_list"].DeepClone();
		return answer;
	}

	/// <summary>active: the main team; teamN: the team's cards as "userCardId-order" (order from 0) joined by "_".</summary>
	JObject EXE_SET_MATCHING_BATTLE_CARD_DECK(JObject answer, Dictionary<string, string> param, JObject user)
	{
		JObject kept = Matching(user, Payload("GET_MATCHING_BATTLE_CARD_DECK_LIST"));
		kept["active_team_no"] = int.Parse(param.GetValueOrDefault(DefsJsonKey.DeckModel.ParamApi.DECK_ACTIVE_NUMBER, "1"));
		var teams = (JObject)kept["team_list"];
		foreach (var team in param.Where(p => p.Key.StartsWith("team")))
			teams[team.Key.Substring(4)] = new JsonArray(team.Value.Split('_').Select(card => card.Split('-'))
				.Select(card => (JsonNode)new JObject { ["user_card_id"] = int.Parse(card[0]), ["def_order"] = int.Parse(card[1]) + 1 }).ToArray());
		Save();
		return answer;
	}

	/// <summary>The characters of the main team's cards, then of each card's assist team (main card n: the team at index
	/// n + 2, as MatchingBattleDeckModel.cs:214 counts); an empty place is character 0.</summary>
	JObject GET_MATCHING_DECK_SD_CHARA_DATA_LIST(JObject answer, Dictionary<string, string> param, JObject user)
	{
		JObject kept = Matching(user, Payload("GET_MATCHING_BATTLE_CARD_DECK_LIST"));
		var teams = ((JObject)kept["team_list"]).Select(t => t.Value.AsArray()).ToList();
		int main = (int)kept["active_team_no"] - 1;
		JsonArray userCards = Cards(user)["user_card_list"].AsArray();
		JsonArray cards = Payload("GET_ALL_CARDMASTER")["card_master"].AsArray(), charas = Payload("GET_ALL_CHARAMASTER")["chara_master"].AsArray();
		Func<JsonArray, JsonArray> characters = team => new JsonArray(team.OrderBy(c => (int)c["def_order"]).Select(c =>
		{
			JsonNode card = userCards.FirstOrDefault(u => (int)u["user_card_id"] == (int)c["user_card_id"]);
			JsonNode master = card == null ? null : cards.FirstOrDefault(m => (int)m["card_id"] == (int)card["card_id"]);
			JsonNode chara = master == null ? null : charas.FirstOrDefault(m => (int)m["character_id"] == (int)master["character_id"]);
			return (JsonNode)new JObject { ["character_id"] = (int?)chara?["character_id"] ?? 0, ["sdchara_asset_url"] = (string)chara?["sdchara_asset_url"] ?? "" };
		}).ToArray());
		var list = new JObject { ["main"] = characters(teams[main]) };
		for (int n = 0; n < teams[main].Count; n++)
			list["assist" + (n + 1)] = characters(teams[n + 2]);
		answer["sd_char_list"] = list;
		return answer;
	}
}
