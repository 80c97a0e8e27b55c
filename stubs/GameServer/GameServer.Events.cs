// The events' and Flappy Circus' answers that depend on the request or on what the user did before (shared/DESIGN.md).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using JObject = System.Text.Json.Nodes.JsonObject;

public partial class GameServer
{
	/// <summary>The event top page of the event asked for by "id" (data: the events by id).</summary>
	JObject GET_EVENT_INFO(JObject answer, Dictionary<string, string> param, JObject user)
	{
		return (JObject)answer["events"][param.GetValueOrDefault("id", "")]?.DeepClone();
	}

	/// <summary>The rows ranked ofs+1 .. ofs+lim (all without a range), the caller's own rank in the event asked for,
	/// and the ranges to choose from, each for that event.</summary>
	JObject GET_EVENT_RANKING_LIST(JObject answer, Dictionary<string, string> param, JObject user)
	{
		JObject info = GET_EVENT_INFO(Payload("GET_EVENT_INFO"), param, user);
		if (info == null) return null;
		answer["ranking"] = info["ranking"]?.DeepClone();
		answer["ranking_list"] = Ranked((JsonArray)answer["ranking_list"], "ranking", param);
		foreach (JsonNode range in (JsonArray)answer["range_list"])
			range["param_list"]["id"] = int.Parse(param["id"]);
		return answer;
	}

	/// <summary>The day's matching ranking: the rows the range asks for (all without one), and the ranges, for the event asked for.</summary>
	JObject GET_MATCHING_EVENT_DAILY_RANKING_LIST(JObject answer, Dictionary<string, string> param, JObject user)
	{
		answer["matching_battle_event_daily_ranking_list"] = Ranked((JsonArray)answer["matching_battle_event_daily_ranking_list"], "ranking", param);
		foreach (JsonNode range in (JsonArray)answer["matching_battle_event_daily_range_list"])
			range["param_list"]["id"] = int.Parse(param["id"]);
		return answer;
	}

	/// <summary>The rows of a ranking whose rank lies in the range ofs/lim asks for (all of them without one).</summary>
	static JsonArray Ranked(JsonArray rows, string rankKey, Dictionary<string, string> param)
	{
		int ofs = int.Parse(param.GetValueOrDefault("ofs", "0"));
		int lim = int.Parse(param.GetValueOrDefault("lim", int.MaxValue.ToString()));
		return new JsonArray(rows.Where(r => (int)r[rankKey] > ofs && (long)(int)r[rankKey] <= (long)ofs + lim).Select(r => r.DeepClone()).ToArray());
	}

	// ---- Flappy Circus: the user's tickets, total score and high score are kept per user ("flappy"); the other players
	// of the event data stand still, so the user's rank and the gap to the rank above follow from the user's scores.

	/// <summary>The user's Flappy Circus state: tickets, scores, the open flight and the last result's parameter hashes.</summary>
	JObject FlappyState(JObject user)
	{
		return KeptFor("flappy", user, () =>
		{
			JsonNode start = Payload("FLAPPY_GET_EVENT_DATA")["event"];
			return new JObject { ["ticket_num"] = (int)start["ticket_num"], ["total_score"] = (int)start["total_score"], ["hiscore"] = (int)start["hiscore"], ["games"] = 0 };
		});
	}

	/// <summary>The rank of a score among the event's players (1 + those above it) and the score of the rank just above (0 at the top).</summary>
	static (int rank, int prev) FlappyRank(JsonArray players, string key, int score)
	{
		int[] above = players.Select(p => (int)p[key]).Where(s => s > score).ToArray();
		return (above.Length + 1, above.Length == 0 ? 0 : above.Min());
	}

	/// <summary>The event top: the user's tickets, scores and ranks, and the gaps to the ranks above.</summary>
	JObject FLAPPY_GET_EVENT_DATA(JObject answer, Dictionary<string, string> param, JObject user)
	{
		JObject state = FlappyState(user);
		JsonArray players = (JsonArray)answer["players"];
		answer.Remove("players");
		JsonNode e = answer["event"];
		e["ticket_num"] = (int)state["ticket_num"];
		e["total_score"] = (int)state["total_score"];
		e["hiscore"] = (int)state["hiscore"];
		(int rank, int prev) total = FlappyRank(players, "total_score", (int)state["total_score"]);
		(int rank, int prev) high = FlappyRank(players, "hiscore", (int)state["hiscore"]);
		e["ranking"] = total.rank;
		e["prev_score"] = total.prev;
		e["hiscore_ranking"] = high.rank;
		e["prev_hi_score"] = high.prev;
		return answer;
	}

	/// <summary>The total and high-score rankings: the event's players and the user, best first.</summary>
	JObject FLAPPY_GET_RANKING_DATA(JObject answer, Dictionary<string, string> param, JObject user)
	{
		JObject state = FlappyState(user);
		JsonArray players = (JsonArray)Payload("FLAPPY_GET_EVENT_DATA")["players"];
		var all = players.Select(p => (JObject)p.DeepClone()).ToList();
		all.Add(new JObject { ["card_id"] = 101, ["nickname"] = (string)user["user_info"]["nickname"], ["level"] = (int)user["user_info"]["level"],
			["total_score"] = (int)state["total_score"], ["hiscore"] = (int)state["hiscore"] });
		Func<string, JsonArray> ranking = key => new JsonArray(all.OrderByDescending(p => (int)p[key]).Select((p, i) => (JsonNode)new JObject
			{ ["card_id"] = (int)p["card_id"], ["rank"] = i + 1, ["nickname"] = (string)p["nickname"], ["level"] = (int)p["level"], ["score"] = (int)p[key] }).ToArray());
		answer["event"] = new JObject
		{
			["ranking_list"] = ranking("total_score"), ["hiscore_ranking_list"] = ranking("hiscore"),
			["ranking"] = FlappyRank(players, "total_score", (int)state["total_score"]).rank, ["hiscore_ranking"] = FlappyRank(players, "hiscore", (int)state["hiscore"]).rank,
		};
		return answer;
	}

	/// <summary>The rewards; a score reward is got once the user's high score or total score reaches it.</summary>
	JObject FLAPPY_GET_REWARD_DATA(JObject answer, Dictionary<string, string> param, JObject user)
	{
		JObject state = FlappyState(user);
		JsonNode e = answer["event"];
		foreach (JsonNode r in (JsonArray)e["hi_score_reward_list"]) r["is_get"] = (int)state["hiscore"] >= (int)r["score"];
		foreach (JsonNode r in (JsonArray)e["total_reward_list"]) r["is_get"] = (int)state["total_score"] >= (int)r["score"];
		return answer;
	}

	/// <summary>The cards to fly with and the user's tickets.</summary>
	JObject FLAPPY_GET_CARD_LIST(JObject answer, Dictionary<string, string> param, JObject user)
	{
		answer["event"]["ticket_num"] = (int)FlappyState(user)["ticket_num"];
		return answer;
	}

	/// <summary>A flight starts: it takes the tickets, opens a game for the chosen card and answers the card, its event
	/// bonuses and the stage. A flight without the tickets it takes is refused.</summary>
	JObject FLAPPY_SET_GAME_DATA(JObject answer, Dictionary<string, string> param, JObject user)
	{
		JObject state = FlappyState(user);
		JsonNode cards = Payload("FLAPPY_GET_CARD_LIST");
		JsonNode card = ((JsonArray)cards["user_card_list"]).FirstOrDefault(c => c["user_card_id"].ToString() == param.GetValueOrDefault("user_card_id"));
		if (card == null || (int)state["ticket_num"] < (int)cards["event"]["use_ticket_num"]) return null;
		state["ticket_num"] = (int)state["ticket_num"] - (int)cards["event"]["use_ticket_num"];
		state["games"] = (int)state["games"] + 1;
		state["game"] = new JObject { ["game_id"] = (int)state["games"], ["card_id"] = (int)card["card_id"] };
		Save();
		JsonNode e = answer["event"];
		e["game_id"] = (int)state["games"];
		e["user_card"] = card.DeepClone();
		e["sp_card_id_list"] = cards["sp_card_id_list"].DeepClone();
		e["sp_element_list"] = cards["sp_element_list"].DeepClone();
		return answer;
	}

	/// <summary>A flight's result: the score is the coins the client counted per kind times the kinds' score values, the
	/// bonus the event bonus rate of the card flown; both add to the total. The rewards whose score the flight reached
	/// come with it. A result for no open game (or one without the client's parameter hashes) is refused.</summary>
	JObject FLAPPY_SET_RESULT(JObject answer, Dictionary<string, string> param, JObject user)
	{
		JObject state = FlappyState(user);
		JsonNode game = state["game"];
		if (game == null || param.GetValueOrDefault("game_id") != ((int)game["game_id"]).ToString()
			|| string.IsNullOrEmpty(param.GetValueOrDefault("hash1")) || string.IsNullOrEmpty(param.GetValueOrDefault("hash2")))
			return null;
		JsonNode cards = Payload("FLAPPY_GET_CARD_LIST");
		JsonArray scoreVal = (JsonArray)Payload("FLAPPY_SET_GAME_DATA")["event"]["score_val"];
		int score = 0;
		for (int i = 0; i < scoreVal.Count; i++)
			score += int.Parse(param.GetValueOrDefault("coin" + (i + 1), "0")) * (int)scoreVal[i];
		JsonNode sp = ((JsonArray)cards["sp_card_id_list"]).FirstOrDefault(c => (int)c["id"] == (int)game["card_id"]);
		int bonus = sp == null ? 0 : (int)(score * (double)sp["rate"]);
		int oldHigh = (int)state["hiscore"], oldTotal = (int)state["total_score"];
		state["hiscore"] = Math.Max(oldHigh, score);
		state["total_score"] = oldTotal + score + bonus;
		state.Remove("game");
		state["last_result"] = new JObject { ["game_id"] = (int)game["game_id"], ["score"] = score, ["hash1"] = param["hash1"], ["hash2"] = param["hash2"] };
		Save();

		JsonNode rewards = Payload("FLAPPY_GET_REWARD_DATA")["event"];
		var reached = ((JsonArray)rewards["hi_score_reward_list"]).Where(r => oldHigh < (int)r["score"] && (int)r["score"] <= (int)state["hiscore"])
			.Concat(((JsonArray)rewards["total_reward_list"]).Where(r => oldTotal < (int)r["score"] && (int)r["score"] <= (int)state["total_score"]));
		JsonArray players = (JsonArray)Payload("FLAPPY_GET_EVENT_DATA")["players"];
		JsonNode e = answer["event"];
		e["distance"] = (int)double.Parse(param.GetValueOrDefault("distance", "0"), System.Globalization.CultureInfo.InvariantCulture);
		e["score"] = score;
		e["bonus_score"] = bonus;
		e["hiscore"] = (int)state["hiscore"];
		e["total_score"] = (int)state["total_score"];
		e["ranking"] = FlappyRank(players, "total_score", (int)state["total_score"]).rank;
		e["ticket_num"] = (int)state["ticket_num"];
		e["use_ticket_num"] = (int)cards["event"]["use_ticket_num"];
		e["reward_list"] = new JsonArray(reached.Select(r => (JsonNode)new JObject
			{ ["score_name"] = "達成報酬", ["score_title"] = (string)r["title"], ["reward"] = r["reward"].DeepClone() }).ToArray());
		return answer;
	}

	// ---- Communication event: the user's communication exp (and level), event points, trainings, manuals (event items),
	// the open talk and the fever's end are kept per user ("communication"); a training spends the user's own stamina.

	/// <summary>The user's communication event state.</summary>
	JObject CommState(JObject user)
	{
		return KeptFor("communication", user, () => new JObject { ["exp"] = 0, ["score"] = 0, ["trainings"] = 0, ["comm_id"] = 0, ["fever_until"] = "",
			["event_item"] = (int)Payload("COMM_EXEC_QUEST")["event_item"] });
	}

	/// <summary>The level the exp reaches (levels: the exp each level starts at), its base and the next level's exp.</summary>
	JObject CommData(JObject state)
	{
		int[] levels = ((JsonArray)Payload("COMM_GET_EVENT_DATA")["levels"]).Select(l => (int)l).ToArray();
		int exp = (int)state["exp"];
		int level = levels.Count(l => l <= exp);
		return new JObject { ["comm_level"] = level, ["comm_exp"] = exp, ["base_comm_exp"] = levels[level - 1], ["next_comm_exp"] = level < levels.Length ? levels[level] : levels[level - 1] };
	}

	static bool CommFever(JObject state)
	{
		string until = (string)state["fever_until"];
		return until != "" && DateTime.Now < DateTime.Parse(until);
	}

	/// <summary>The fever, the user's status and the communication data that both quest answers carry.</summary>
	void CommStatus(JsonNode data, JObject state, JObject user)
	{
		bool fever = CommFever(state);
		data["fever"] = new JObject { ["is_fever"] = fever, ["limit_time"] = fever ? (string)state["fever_until"] : "" };
		JObject status = (JObject)user["user_info"].DeepClone();
		status["event_item"] = (int)state["event_item"];
		data["user_status"] = status;
		data["comm_data"] = CommData(state);
	}

	/// <summary>The event top: the user's points, rank among the event's players, the points to the next reward, and the communication level.</summary>
	JObject COMM_GET_EVENT_DATA(JObject answer, Dictionary<string, string> param, JObject user)
	{
		JObject state = CommState(user);
		int score = (int)state["score"];
		JsonNode data = answer["data"];
		data["score"]["total_score"] = score;
		data["score"]["ranking"] = ((JsonArray)answer["players"]).Count(p => (int)p > score) + 1;
		int[] next = ((JsonArray)answer["score_rewards"]).Select(r => (int)r).Where(r => r > score).ToArray();
		data["score"]["next_reward_score"] = next.Length == 0 ? 0 : next.Min() - score;
		JObject comm = CommData(state);
		comm["max_comm_level"] = ((JsonArray)answer["levels"]).Count;
		data["comm"] = comm;
		foreach (string key in new[] { "levels", "score_rewards", "players" }) answer.Remove(key);
		return answer;
	}

	/// <summary>The rewards; a point reward is got once the user's points reach it, a level reward once the level does.</summary>
	JObject COMM_GET_REWARD_DATA(JObject answer, Dictionary<string, string> param, JObject user)
	{
		JObject state = CommState(user);
		JsonNode data = answer["data"];
		foreach (JsonNode r in (JsonArray)data["achievement_reward_list"]) r["is_get"] = (int)state["score"] >= (int)r["score"];
		foreach (JsonNode r in (JsonArray)data["levelup_reward_list"]) r["is_get"] = (int)CommData(state)["comm_level"] >= (int)r["level"];
		return answer;
	}

	/// <summary>A training (menu_id), or without one the quest's state. A training takes stamina and gives event points,
	/// communication exp and its drops, both doubled in a fever; every comm_every-th training opens a talk (comm_id), the
	/// fever_at-th starts a fever of fever_minutes. Short of stamina, the state comes back unchanged.</summary>
	JObject COMM_EXEC_QUEST(JObject answer, Dictionary<string, string> param, JObject user)
	{
		JObject state = CommState(user);
		JsonNode data = answer["data"];
		JsonNode result = data["quest_result"];
		int use = (int)result["use_action_pt"];
		JsonNode menu = param.ContainsKey("menu_id") ? answer["menus"][param["menu_id"]] : null, info = user["user_info"];
		if (menu != null && (int)info["action_pt"] >= use)
		{
			int rate = CommFever(state) ? 2 : 1;
			info["action_pt"] = (int)info["action_pt"] - use;
			state["trainings"] = (int)state["trainings"] + 1;
			state["score"] = (int)state["score"] + (int)menu["score"] * rate;
			state["exp"] = (int)state["exp"] + (int)menu["comm_pt"] * rate;
			if ((int)state["trainings"] % (int)answer["comm_every"] == 0) state["comm_id"] = (int)state["trainings"];
			if ((int)state["trainings"] == (int)answer["fever_at"])
				state["fever_until"] = DateTime.Now.AddMinutes((int)answer["fever_minutes"]).ToString("yyyy-MM-dd HH:mm:ss");
			Save();
			result["words"] = (string)menu["words"];
			result["drop_item"] = new JsonArray(((JsonArray)menu["drop_item"]).Select(d => { JsonNode x = d.DeepClone(); x["num"] = (int)x["num"] * rate; return x; }).ToArray());
			result["drop_comm_pt"] = (int)menu["comm_pt"] * rate;
		}
		result["comm_id"] = (int)state["comm_id"];
		CommStatus(data, state, user);
		foreach (string key in new[] { "menus", "comm_every", "fever_at", "fever_minutes", "event_item" }) answer.Remove(key);
		return answer;
	}

	/// <summary>The open talk (comm_id) in the way talk_id asks: plain, with a manual or with a set of three (the manuals
	/// are the event items); its exp is doubled in a fever. It closes the talk; a talk not open, or manuals short, is refused.</summary>
	JObject COMM_EXEC_COMMUNICATION(JObject answer, Dictionary<string, string> param, JObject user)
	{
		JObject state = CommState(user);
		JsonNode talk = answer["talks"][param.GetValueOrDefault("talk_id", "")];
		if (talk == null || (int)state["comm_id"] == 0 || param.GetValueOrDefault("comm_id") != ((int)state["comm_id"]).ToString()
			|| (int)state["event_item"] < (int)talk["manual"])
			return null;
		int rate = CommFever(state) ? 2 : 1;
		state["event_item"] = (int)state["event_item"] - (int)talk["manual"];
		state["exp"] = (int)state["exp"] + (int)talk["comm_pt"] * rate;
		state["comm_id"] = 0;
		Save();
		JsonNode data = answer["data"];
		data["comm_result"]["state_id"] = (int)talk["state_id"];
		data["comm_result"]["words"] = (string)talk["words"];
		CommStatus(data, state, user);
		answer.Remove("talks");
		return answer;
	}
}
