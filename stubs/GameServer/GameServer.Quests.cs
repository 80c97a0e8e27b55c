// The quest part's answers that depend on the request or on what the user did before (see GameServer.cs): a stage's
// play and progress, its stage boss, the raid bosses, their history and log. Kept per user in the state file's "quests"
// section: "degree" (stage id → progress 0..100), "cleared" (stage ids), "plays" (user quest id → stage, run, progress
// before and after, steps), "bosses" (stage boss battle id → stage), "beaten" (stage ids whose boss fell) and "raids"
// (raid id → hp, end time, battle count, help, attacks). Stamina and battle points are spent from the user's user_info.
// The payloads give the forms: GET_QUEST_PLAY_DATA's steps are a step on the way, the clearing step and the step that
// brings a raid boss (the first step of stage 201 while the user has no raid of its own); GET_STAGE_BOSS_INFO is stage
// 102's boss, met once the stage is cleared until it falls; GET_RAID_BATTLE_INFO is the raid boss; GET_REQUEST_RAID_BATTLE_LIST
// holds a friend's help request, found on the user's first look, an hour to go.
// A battle hits with the user's active team: each card its master's attack_def, three times over in a full attack.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using JObject = System.Text.Json.Nodes.JsonObject;

public partial class GameServer
{
	const int BossStage = 102, RaidStage = 201;
	const string TimeFormat = "yyyy-MM-dd HH:mm:ss";

	JObject Quests(JObject user)
	{
		return KeptFor("quests", user, () => new JObject { ["degree"] = new JObject(), ["cleared"] = new JsonArray(), ["plays"] = new JObject(), ["bosses"] = new JObject(), ["beaten"] = new JsonArray(), ["next"] = 70001 });
	}

	int NextId(JObject state)
	{
		int id = (int)state["next"];
		state["next"] = id + 1;
		return id;
	}

	/// <summary>The stages of the quest list, each line in its order: the normal quest's chapters, then each special quest.</summary>
	static List<List<JsonNode>> StageLines(JsonNode list)
	{
		return new[] { list["normal_quest"] }.Concat(list["special_quest"].AsArray())
			.Select(line => line["quest_list"].AsArray().SelectMany(q => q["stage_list"].AsArray()).ToList()).ToList();
	}

	JsonNode Stage(int id)
	{
		return StageLines(Payload("GET_QUEST_LIST")).SelectMany(l => l).First(s => (int)s["id"] == id);
	}

	static int Int(Dictionary<string, string> param, string key)
	{
		return int.Parse(param.GetValueOrDefault(key, "0"));
	}

	/// <summary>A stage the user cleared shows so.</summary>
	JObject GET_QUEST_LIST(JObject answer, Dictionary<string, string> param, JObject user)
	{
		JsonArray cleared = (JsonArray)Quests(user)["cleared"];
		foreach (JsonNode stage in StageLines(answer).SelectMany(l => l))
			if (cleared.Any(s => (int)s == (int)stage["id"])) stage["status"] = (int)Torrenia.Fc.QuestSelection.QuestSectionInfo.StageStatus.Clear;
		return answer;
	}

	/// <summary>A play of the stage from its progress (a cleared stage from the start); run=1 asks for the whole run.</summary>
	JObject EXE_QUEST_READY(JObject answer, Dictionary<string, string> param, JObject user)
	{
		JObject state = Quests(user);
		int stage = Int(param, Api.AddParamKey.EXE_SATGE_ID);
		int degree = (int?)state["degree"][stage.ToString()] ?? 0;
		if (degree >= 100) degree = 0;
		int id = NextId(state);
		state["plays"][id.ToString()] = new JObject { ["stage"] = stage, ["run"] = param.GetValueOrDefault("run") == "1", ["before"] = degree };
		Save();
		answer["user_quest_id"] = id;
		answer["before_degree"] = degree;
		return answer;
	}

	/// <summary>One step, or with run the steps to the clear; a step that brings a raid boss ends the play.</summary>
	JObject GET_QUEST_PLAY_DATA(JObject answer, Dictionary<string, string> param, JObject user)
	{
		JObject state = Quests(user);
		JsonNode play = state["plays"][Int(param, Api.AddParamKey.GET_USER_QUEST_ID).ToString()];
		if (play == null) return null;
		int stageId = (int)play["stage"];
		JsonNode stage = Stage(stageId);
		JsonArray forms = answer["user_quest_play_data"].AsArray();
		bool raid = stageId == RaidStage && !Raids(user).Any(r => (int)r.Value["raid_battle_type"] == 0 && Live(r.Value));
		var steps = new JsonArray();
		int degree = (int)play["before"];
		do
		{
			int after = Math.Min(100, degree + (int)forms[0]["get_degree"]);
			JsonNode step = forms[raid ? 2 : after >= 100 ? 1 : 0].DeepClone();
			step["before_degree"] = degree;
			step["after_degree"] = degree = after;
			steps.Add(step);
		} while ((bool)play["run"] && degree < 100 && !raid);
		play["after"] = degree;
		play["steps"] = steps.Count;
		Save();
		answer["user_quest_play_conf"]["action_pt"] = stage["stamina"].DeepClone();
		answer["user_quest_play_conf"]["quest_title"] = (string)stage["stage_name_serial"] + " " + (string)stage["stage_name"];
		answer["user_quest_play_data"] = steps;
		return answer;
	}

	/// <summary>The play's progress is kept and its stamina spent (once); a clear opens the next stage.</summary>
	JObject EXE_QUEST_RESULT(JObject answer, Dictionary<string, string> param, JObject user)
	{
		JObject state = Quests(user);
		JsonNode play = state["plays"][Int(param, Api.AddParamKey.GET_USER_QUEST_ID).ToString()];
		if (play?["after"] == null) return null;
		int stageId = (int)play["stage"], after = (int)play["after"];
		if (play["done"] == null)
		{
			play["done"] = true;
			state["degree"][stageId.ToString()] = after;
			if (after >= 100 && !state["cleared"].AsArray().Any(s => (int)s == stageId)) state["cleared"].AsArray().Add(stageId);
			JsonNode info = user["user_info"];
			info["action_pt"] = Math.Max(0, (int)info["action_pt"] - (int)Stage(stageId)["stamina"] * (int)play["steps"]);
			Save();
		}
		List<JsonNode> line = StageLines(Payload("GET_QUEST_LIST")).First(l => l.Any(s => (int)s["id"] == stageId));
		int next = line.FindIndex(s => (int)s["id"] == stageId) + 1;
		answer["next_stage_id"] = after >= 100 && next < line.Count ? (int)line[next]["id"] : 0;
		return answer;
	}

	/// <summary>Stage 102's boss, once the stage is cleared and until the boss falls.</summary>
	JObject GET_STAGE_BOSS_INFO(JObject answer, Dictionary<string, string> param, JObject user)
	{
		JObject state = Quests(user);
		int stage = Int(param, Api.AddParamKey.GET_USER_QUEST_ID);
		if (stage != BossStage || ((int?)state["degree"][stage.ToString()] ?? 0) < 100 || state["beaten"].AsArray().Any(s => (int)s == stage))
			answer.Remove(DefsJsonKey.GetStageBossInfo.STAGE_BOSS_INFO);
		return answer;
	}

	/// <summary>The user's active team: its cards and their masters.</summary>
	List<(JsonNode card, JsonNode master)> Team(JObject user)
	{
		JObject cards = Cards(user);
		return cards["team_list"][cards["active_team_no"].ToString()].AsArray()
			.Select(t => Row(cards["user_card_list"], "user_card_id", (int)t["user_card_id"]))
			.Select(c => (c, CardMaster((int)c["card_id"]))).ToList();
	}

	/// <summary>The team hits the boss: battle_production_info's hp before and after, each card's damage, the cards' masters.</summary>
	int Fight(JObject answer, JObject user, int hp, int hpMax, int times)
	{
		var team = Team(user);
		var list = new JsonArray();
		int total = 0;
		foreach (var (card, master) in team)
		{
			int damage = (int)master["attack_def"] * times;
			total += damage;
			list.Add(new JObject
			{
				["user_card_id"] = card["user_card_id"].DeepClone(), ["card_id"] = card["card_id"].DeepClone(), ["level"] = card["level"].DeepClone(),
				["limit_break_cnt"] = card["limit_break_cnt"].DeepClone(), ["add_hp_cnt"] = 0, ["add_at_cnt"] = card["add_at_cnt"].DeepClone(),
				["damage"] = damage, ["skill_active"] = 0,
			});
		}
		int after = Math.Max(0, hp - total);
		JsonNode production = answer["battle_production_info"];
		production["player_chara_name"] = team[0].master["name"].DeepClone();
		production["enemy_now_hp"] = hp;
		production["enemy_max_hp"] = hpMax;
		production["enemy_after_hp"] = after;
		answer["battle_user_card_list"] = list;
		answer["card_master"] = new JsonArray(team.Select(t => t.master).DistinctBy(m => (int)m["card_id"]).Select(m => m.DeepClone()).ToArray());
		return after;
	}

	/// <summary>The stage boss fight (its id is the stage's); the boss falls when the team's damage reaches its hp.</summary>
	JObject EXE_STAGE_BOSS_BATTLE(JObject answer, Dictionary<string, string> param, JObject user)
	{
		JObject state = Quests(user);
		int stage = Int(param, Api.AddParamKey.GET_USER_QUEST_ID);
		int hp = (int)Payload("GET_STAGE_BOSS_INFO")["stage_boss_info"]["hp"];
		int id = NextId(state);
		state["bosses"][id.ToString()] = stage;
		if (Fight(answer, user, hp, hp, 1) == 0 && !state["beaten"].AsArray().Any(s => (int)s == stage)) state["beaten"].AsArray().Add(stage);
		Save();
		answer["boss_battle_id"] = id;
		answer["stage_id"] = stage;
		return answer;
	}

	/// <summary>The result's exp line: the exp won on top of the user's, within its level.</summary>
	static void ExpLine(JsonNode info, JsonNode user, string name)
	{
		int exp = (int)user["exp"], from = (int)user["level_exp"], to = (int)user["next_exp"], won = (int)info["get_exp"];
		info["boss_name"] = name;
		info["exp_per_st"] = (exp - from) * 100 / (to - from);
		info["exp_per_ed"] = Math.Min(100, (exp + won - from) * 100 / (to - from));
		info["exp_short"] = Math.Max(0, to - exp - won);
	}

	JObject GET_STAGE_BOSS_BATTLE_RESULT(JObject answer, Dictionary<string, string> param, JObject user)
	{
		if (Quests(user)["bosses"][Int(param, Api.AddParamKey.ID).ToString()] == null) return null;
		ExpLine(answer["boss_battle_info"], user["user_info"], (string)Payload("GET_STAGE_BOSS_INFO")["stage_boss_info"]["name"]);
		return answer;
	}

	/// <summary>The raids the user met: first the friend's help requests of the payload, an hour to go from the first look.</summary>
	JObject Raids(JObject user)
	{
		JObject state = Quests(user);
		if (state["raids"] == null)
		{
			state["raids"] = new JObject();
			foreach (JsonNode row in Payload("GET_REQUEST_RAID_BATTLE_LIST")["request_list"].AsArray())
			{
				JsonNode raid = row.DeepClone();
				raid["end_raid_time"] = DateTime.Now.AddHours(1).ToString(TimeFormat);
				raid["help_status"] = 1; // RaidBossAlternativeView.HelpType.NonExecute: not the user's to ask
				raid["battle_count"] = 0;
				raid["attacks"] = new JsonArray();
				state["raids"][row["raid_battle_id"].ToString()] = raid;
			}
			Save();
		}
		return (JObject)state["raids"];
	}

	static bool Live(JsonNode raid)
	{
		return (int)raid["raid_boss_hp"] > 0 && DateTime.Parse((string)raid["end_raid_time"]) > DateTime.Now;
	}

	JsonNode Raid(JObject user, Dictionary<string, string> param, string key)
	{
		return Raids(user)[Int(param, key).ToString()];
	}

	/// <summary>The live raids, the user's own first (the first one's countdown shows on the quest screen).</summary>
	JObject GET_REQUEST_RAID_BATTLE_LIST(JObject answer, Dictionary<string, string> param, JObject user)
	{
		string[] fields = { "raid_battle_id", "raid_battle_type", "raid_battle_title", "raid_boss_name", "raid_boss_level", "raid_boss_hp", "raid_boss_hp_max", "status", "end_raid_time", "discovery_mid" };
		answer["request_list"] = new JsonArray(Raids(user).Select(r => r.Value).Where(Live).OrderBy(r => (int)r["raid_battle_type"]).ThenByDescending(r => (int)r["raid_battle_id"])
			.Select(r => (JsonNode)new JObject(fields.Select(f => new KeyValuePair<string, JsonNode>(f, r[f]?.DeepClone())))).ToArray());
		return answer;
	}

	/// <summary>A raid boss the quest step brought: the user's own, an hour to go.</summary>
	JObject EXE_READY_RAID_BATTLE(JObject answer, Dictionary<string, string> param, JObject user)
	{
		JObject raids = Raids(user);
		JsonNode boss = Payload("GET_RAID_BATTLE_INFO")["raid_battle_info"];
		int id = NextId(Quests(user));
		raids[id.ToString()] = new JObject
		{
			["raid_battle_id"] = id, ["raid_battle_type"] = 0, ["raid_battle_title"] = (string)boss["raid_boss_name"] + "が現れた！",
			["raid_boss_name"] = boss["raid_boss_name"].DeepClone(), ["raid_boss_level"] = boss["raid_boss_level"].DeepClone(),
			["raid_boss_hp"] = boss["raid_boss_hp_max"].DeepClone(), ["raid_boss_hp_max"] = boss["raid_boss_hp_max"].DeepClone(),
			["status"] = DefsClient.CheerStatus.UNREAD, ["end_raid_time"] = DateTime.Now.AddHours(1).ToString(TimeFormat), ["discovery_mid"] = user["user_info"]["mid"].DeepClone(),
			["stage_id"] = Int(param, Api.AddParamKey.EXE_READY_RAID_BATTLE_ID), ["help_status"] = 0, ["battle_count"] = 0, ["attacks"] = new JsonArray(),
		};
		Save();
		answer["raid_battle_id"] = id;
		return answer;
	}

	/// <summary>The raid as the user sees it now (read from then on).</summary>
	JObject GET_RAID_BATTLE_INFO(JObject answer, Dictionary<string, string> param, JObject user)
	{
		JsonNode raid = Raid(user, param, Api.AddParamKey.EXE_READY_RAID_BATTLE_ID);
		if (raid == null) return null;
		raid["status"] = Math.Max(DefsClient.CheerStatus.READ, (int)raid["status"]);
		Save();
		JsonNode info = answer["raid_battle_info"];
		foreach (string f in new[] { "raid_battle_id", "raid_boss_name", "raid_boss_level", "raid_boss_hp", "raid_boss_hp_max", "help_status", "battle_count" })
			info[f] = raid[f].DeepClone();
		info["limit_time"] = raid["end_raid_time"].DeepClone();
		info["discovery_flg"] = (int)raid["raid_battle_type"] == 0 ? 1 : 0;
		return answer;
	}

	/// <summary>An attack on the raid (attack type 0 first, 1 normal, 2 full): its battle points spent, the team's damage taken from the boss's hp.</summary>
	JObject EXE_RAID_BATTLE(JObject answer, Dictionary<string, string> param, JObject user)
	{
		JsonNode raid = Raid(user, param, Api.AddParamKey.EXE_READY_RAID_BATTLE_ID);
		if (raid == null || !Live(raid)) return null;
		int type = Int(param, Api.AddParamKey.EXE_RAID_BATTLE_ATTACK_TYPE);
		JsonNode costs = Payload("GET_RAID_BATTLE_INFO")["raid_battle_info"]["battle_choice_list"];
		JsonNode info = user["user_info"];
		info["battle_pt"] = Math.Max(0, (int)info["battle_pt"] - (int)costs[new[] { "first_attack", "normal_attack", "full_attack" }[type]]);
		int before = (int)raid["raid_boss_hp"];
		int after = Fight(answer, user, before, (int)raid["raid_boss_hp_max"], type == 2 ? 3 : 1);
		raid["raid_boss_hp"] = after;
		raid["battle_count"] = (int)raid["battle_count"] + 1;
		raid["attacks"].AsArray().Add(new JObject { ["attack_time"] = DateTime.Now.ToString(TimeFormat), ["damage"] = before - after, ["card_id"] = Team(user)[0].card["card_id"].DeepClone() });
		Save();
		answer["raid_battle_id"] = raid["raid_battle_id"].DeepClone();
		return answer;
	}

	JObject EXE_REQUEST_RAID_BATTLE_HELP(JObject answer, Dictionary<string, string> param, JObject user)
	{
		JsonNode raid = Raid(user, param, Api.AddParamKey.ID);
		if (raid == null) return null;
		raid["help_status"] = 2; // RaidBossAlternativeView.HelpType.ExecuteAfter
		Save();
		return answer;
	}

	/// <summary>A player of the raid's result: the user or another (its friend state as friend_flg).</summary>
	JsonNode Player(JObject user, JObject shown)
	{
		JsonNode info = Info(shown);
		JObject relations = Relations(user);
		string id = (string)shown["id"];
		return new JObject
		{
			["mid"] = info["mid"].DeepClone(), ["nickname"] = info["nickname"].DeepClone(), ["rank_id"] = shown["rank_id"]?.DeepClone() ?? 1,
			["level"] = info["level"].DeepClone(), ["profile_text"] = info["profile_text"]?.DeepClone() ?? "", ["my_flg"] = shown == user,
			["friend_flg"] = Has(relations["friends"], id) ? 1 : Has(relations["applied"], id) ? 2 : 0,
			["leader_card"] = shown["leader_card"]?.DeepClone() ?? Team(user)[0].card.DeepClone(),
		};
	}

	JObject Discoverer(JObject user, JsonNode raid)
	{
		return UserByMid(raid["discovery_mid"].ToString()) ?? user;
	}

	/// <summary>A fallen raid's result: the user hit it alone, so it is MVP and the one who beat it.</summary>
	JObject GET_RAID_BATTLE_RESULT(JObject answer, Dictionary<string, string> param, JObject user)
	{
		JsonNode raid = Raid(user, param, Api.AddParamKey.ID);
		if (raid == null) return null;
		ExpLine(answer["raid_battle_info"], user["user_info"], (string)raid["raid_boss_name"]);
		JObject discoverer = Discoverer(user, raid);
		answer["raid_battle_mvp_info"] = Player(user, user);
		answer["raid_battle_knock_info"] = Player(user, user);
		answer["raid_battle_discovery_info"] = Player(user, discoverer);
		answer["raid_battle_join_list"] = new JsonArray(new[] { user, discoverer }.Distinct().Select(u => Player(user, u)).ToArray());
		return answer;
	}

	/// <summary>A row of the raid history or the rewards (as CreateRivalHistoryNodeModel reads it).</summary>
	JsonNode HistoryRow(JObject user, JsonNode raid)
	{
		JObject discoverer = Discoverer(user, raid);
		JsonNode leader = discoverer["leader_card"] ?? Team(user)[0].card;
		string result = (int)raid["raid_boss_hp"] == 0 ? "討伐成功" : Live(raid) ? "討伐中" : "討伐失敗";
		return new JObject
		{
			["raid_battle_id"] = raid["raid_battle_id"].DeepClone(), ["end_raid_time"] = raid["end_raid_time"].DeepClone(),
			["raid_boss_name"] = raid["raid_boss_name"].DeepClone(), ["raid_boss_level"] = raid["raid_boss_level"].DeepClone(),
			["discovery_name"] = Info(discoverer)["nickname"].DeepClone(), ["discovery_card_id"] = leader["card_id"].DeepClone(),
			["discovery_limit_break_cnt"] = leader["limit_break_cnt"].DeepClone(), ["discovery_flg"] = (int)raid["raid_battle_type"] == 0,
			["result_message"] = "討伐結果：" + result, ["mvp_user_name"] = Info(user)["nickname"].DeepClone(),
		};
	}

	/// <summary>The raids the user attacked, the latest first.</summary>
	JObject GET_RAID_BATTLE_HISTORY(JObject answer, Dictionary<string, string> param, JObject user)
	{
		answer["raib_battle_history_list"] = new JsonArray(Raids(user).Select(r => r.Value).Where(r => r["attacks"].AsArray().Count > 0)
			.OrderByDescending(r => (int)r["raid_battle_id"]).Select(r => HistoryRow(user, r)).ToArray());
		return answer;
	}

	/// <summary>The fallen raids the user attacked, each with its reward.</summary>
	JObject GET_RECEIVE_RAID_PRESENT_LIST(JObject answer, Dictionary<string, string> param, JObject user)
	{
		answer["raib_present_list"] = new JsonArray(Raids(user).Select(r => r.Value).Where(r => r["attacks"].AsArray().Count > 0 && (int)r["raid_boss_hp"] == 0)
			.OrderByDescending(r => (int)r["raid_battle_id"]).Select(r => HistoryRow(user, r)).ToArray());
		return answer;
	}

	/// <summary>The raid's attacks, the latest first.</summary>
	JObject GET_RAID_BATTLE_LOG(JObject answer, Dictionary<string, string> param, JObject user)
	{
		JsonNode raid = Raid(user, param, Api.AddParamKey.ID);
		if (raid == null) return null;
		answer["raid_battle_log"] = new JsonArray(raid["attacks"].AsArray().Reverse().Select(a => (JsonNode)new JObject
		{
			["attack_time"] = a["attack_time"].DeepClone(), ["user_name"] = Info(user)["nickname"].DeepClone(), ["card_id"] = a["card_id"].DeepClone(),
			["log_message"] = (string)raid["raid_boss_name"] + "に" + (int)a["damage"] + "のダメージ", ["discovery_limit_break_cnt"] = 0,
		}).ToArray());
		return answer;
	}
}
