// The game server's social answers (shared/DESIGN.md): friends, the user search, the profile's name and
// self-introduction, presents and missions. What a user changes is kept in the state file's sections "friends",
// "profile", "presents" and "missions", so the next answer shows it.
// Friends: a user's friends and the users it applied to are ids, first those of its record in data/users.json
// ("friends", "applied"); those who applied to a user wait for its answer. A friend list row is made from the other
// user's record (user_info, last_login, rank_id, leader_card).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.Json.Nodes;
using JObject = System.Text.Json.Nodes.JsonObject;

public partial class GameServer
{
	/// <summary>The user's friends and the users it applied to, as kept (first from its record).</summary>
	JObject Relations(JObject user)
	{
		return KeptFor("friends", user, () => new JObject { ["friends"] = user["friends"]?.DeepClone() ?? new JsonArray(), ["applied"] = user["applied"]?.DeepClone() ?? new JsonArray() });
	}

	/// <summary>Those who applied to the user and wait for its answer.</summary>
	List<JObject> Waiting(JObject user)
	{
		return _users.Concat(_createdUsers).Cast<JObject>().Where(u => Has(Relations(u)["applied"], (string)user["id"])).ToList();
	}

	JObject UserById(string id)
	{
		return FindUser(u => (string)u["id"] == id);
	}

	JObject UserByMid(string mid)
	{
		return FindUser(u => u["user_info"]?[DefsJsonKey.UserInfo.MEMBER_ID]?.ToString() == mid);
	}

	static bool Has(JsonNode ids, string id)
	{
		return ids.AsArray().Any(n => (string)n == id);
	}

	static void Add(JsonNode ids, string id)
	{
		if (!Has(ids, id)) ids.AsArray().Add(id);
	}

	static void Drop(JsonNode ids, string id)
	{
		foreach (JsonNode n in ids.AsArray().Where(n => (string)n == id).ToList()) ids.AsArray().Remove(n);
	}

	/// <summary>A friend list row, as FriendInfo.SetInfo reads it.</summary>
	JObject FriendRow(JObject u)
	{
		JsonNode info = Info(u);
		return new JObject
		{
			[DefsJsonKey.FriendListNode.NAME] = info[DefsJsonKey.UserInfo.NICKNAME]?.DeepClone(),
			[DefsJsonKey.FriendListNode.MID] = info[DefsJsonKey.UserInfo.MEMBER_ID]?.DeepClone(),
			[DefsJsonKey.FriendListNode.SCREEN_ID] = info[DefsJsonKey.UserInfo.SCREEN_ID]?.DeepClone(),
			[DefsJsonKey.FriendListNode.LEVEL] = info[DefsJsonKey.UserInfo.LEVEL]?.DeepClone(),
			[DefsJsonKey.FriendListNode.LAST_UPDATE] = u["last_login"]?.DeepClone(),
			[DefsJsonKey.FriendListNode.PROFILE_TEXT] = info[DefsJsonKey.UserInfo.PROFILE_TEXT]?.DeepClone(),
			[DefsJsonKey.FriendListNode.NEW_FRIEND] = 0,
			["rank_id"] = u["rank_id"]?.DeepClone(),
			[DefsJsonKey.FriendListNode.LEADER_CARD] = u["leader_card"]?.DeepClone(),
		};
	}

	JsonArray FriendRows(IEnumerable<JObject> users)
	{
		return new JsonArray(users.Where(u => u != null).Select(u => (JsonNode)FriendRow(u)).ToArray());
	}

	JObject GET_FRIEND_LIST(JObject answer, Dictionary<string, string> param, JObject user)
	{
		JObject mine = Relations(user);
		answer["friend_user_list"] = FriendRows(mine["friends"].AsArray().Select(n => UserById((string)n)));
		answer["filed_user_list"] = FriendRows(mine["applied"].AsArray().Select(n => UserById((string)n)));
		answer["approve_user_list"] = FriendRows(Waiting(user));
		return answer;
	}

	/// <summary>The friend menu's badge: how many wait for the user's answer.</summary>
	JObject GET_NOTICE_LIST(JObject answer, Dictionary<string, string> param, JObject user)
	{
		answer[DefsJsonKey.NoticeBadge.APPROVE_COUNT] = Waiting(user).Count;
		return answer;
	}

	/// <summary>A friend request to to_mid (UserSearch, Profile); none to a friend.</summary>
	JObject REG_FRIEND(JObject answer, Dictionary<string, string> param, JObject user)
	{
		JObject to = UserByMid(param.GetValueOrDefault("to_mid"));
		if (to != null && !Has(Relations(user)["friends"], (string)to["id"])) Add(Relations(user)["applied"], (string)to["id"]);
		Save();
		return answer;
	}

	/// <summary>The user takes back its request to to_mid.</summary>
	JObject DEL_FRIEND_REQUEST(JObject answer, Dictionary<string, string> param, JObject user)
	{
		JObject to = UserByMid(param.GetValueOrDefault("to_mid"));
		if (to != null) Drop(Relations(user)["applied"], (string)to["id"]);
		Save();
		return answer;
	}

	/// <summary>accept (FriendApprovalWaitList.SelectType): 0 approves to_mid's request (both become friends), 1 denies it, 2 denies every waiting one.</summary>
	JObject EXE_FRIEND_APPROVAL(JObject answer, Dictionary<string, string> param, JObject user)
	{
		string me = (string)user["id"];
		string accept = param.GetValueOrDefault("accept");
		JObject from = UserByMid(param.GetValueOrDefault("to_mid"));
		foreach (JObject u in accept == "2" ? Waiting(user) : from == null ? new List<JObject>() : new List<JObject> { from })
		{
			Drop(Relations(u)["applied"], me);
			if (accept == "0")
			{
				Add(Relations(u)["friends"], me);
				Add(Relations(user)["friends"], (string)u["id"]);
			}
		}
		Save();
		return answer;
	}

	/// <summary>The friendship with to_mid ends on both sides.</summary>
	JObject DEL_FRIEND(JObject answer, Dictionary<string, string> param, JObject user)
	{
		JObject to = UserByMid(param.GetValueOrDefault("to_mid"));
		if (to != null)
		{
			Drop(Relations(user)["friends"], (string)to["id"]);
			Drop(Relations(to)["friends"], (string)user["id"]);
		}
		Save();
		return answer;
	}

	/// <summary>The user search by screen_id: that user's user_info, or null for none; without it, the caller's with its cards' counts and wallet.</summary>
	JObject GET_USER_INFO(JObject answer, Dictionary<string, string> param, JObject user)
	{
		string screenId;
		if (param.TryGetValue(DefsJsonKey.UserInfo.SCREEN_ID, out screenId))
			answer[DefsJsonKey.UserInfo.USER_INFO_KEY] = FindUser(u => (string)u["user_info"]?[DefsJsonKey.UserInfo.SCREEN_ID] == screenId) is JObject found ? Info(found).DeepClone() : null;
		else
		{
			Cards(user);
			answer[DefsJsonKey.UserInfo.USER_INFO_KEY] = user["user_info"].DeepClone();
		}
		return answer;
	}

	/// <summary>The user's user_info with the name and self-introduction it set (kept in "profile").</summary>
	JsonNode Info(JObject u)
	{
		JsonNode info = u["user_info"];
		if (Kept("profile")[(string)u["id"]] is JObject kept)
			foreach (var field in kept) info[field.Key] = field.Value?.DeepClone();
		return info;
	}

	void SetProfile(JObject user, string key, string value)
	{
		JObject kept = Kept("profile");
		string id = (string)user["id"];
		kept[id] ??= new JObject();
		kept[id][key] = value;
		Info(user);
		Save();
	}

	JObject EXE_SET_USER_NAME(JObject answer, Dictionary<string, string> param, JObject user)
	{
		SetProfile(user, DefsJsonKey.UserInfo.NICKNAME, param.GetValueOrDefault(DefsJsonKey.UserInfo.NICKNAME, ""));
		return answer;
	}

	/// <summary>The self-introduction comes URL-escaped (Profile.cs).</summary>
	JObject EXE_SET_USER_PROFILE(JObject answer, Dictionary<string, string> param, JObject user)
	{
		SetProfile(user, DefsJsonKey.UserInfo.PROFILE_TEXT, WebUtility.UrlDecode(param.GetValueOrDefault("profile", "")));
		return answer;
	}

	/// <summary>The profile of mid (a known user), else the caller's: name, self-introduction, id, level, friends.</summary>
	JObject GET_PROFILE_INFO(JObject answer, Dictionary<string, string> param, JObject user)
	{
		string mid;
		JObject shown = param.TryGetValue("mid", out mid) ? UserByMid(mid) : user;
		if (shown == null) return answer;
		JsonNode info = Info(shown), into = answer[DefsJsonKey.UserInfo.USER_INFO_KEY];
		foreach (string key in new[] { DefsJsonKey.UserInfo.NICKNAME, DefsJsonKey.UserInfo.PROFILE_TEXT, DefsJsonKey.UserInfo.SCREEN_ID, DefsJsonKey.UserInfo.LEVEL })
			into[key] = info[key]?.DeepClone();
		into[DefsJsonKey.UserInfo.FRIEND_CNT] = Relations(shown)["friends"].AsArray().Count.ToString();
		if (shown != user) into["friend_flg"] = Has(Relations(user)["friends"], (string)shown["id"]) || Has(Relations(user)["applied"], (string)shown["id"]) ? 1 : 0;
		return answer;
	}

	/// <summary>The presents the user received, newest first, as its history shows them.</summary>
	JsonArray Received(JObject user)
	{
		return KeptFor("presents", user, () => new JsonArray());
	}

	JObject GET_PRESENT_LIST(JObject answer, Dictionary<string, string> param, JObject user)
	{
		JsonArray received = Received(user);
		JsonArray list = answer["present_list"].AsArray();
		foreach (JsonNode present in list.Where(p => received.Any(r => (int)r["id"] == (int)p["id"])).ToList()) list.Remove(present);
		return answer;
	}

	JObject GET_SEND_PRESENT_HISTORY_LIST(JObject answer, Dictionary<string, string> param, JObject user)
	{
		JsonArray list = answer["present_list"].AsArray();
		foreach (JsonNode present in Received(user).Reverse()) list.Insert(0, present.DeepClone());
		return answer;
	}

	/// <summary>type SINGLE receives the present pid, ALL_GET every open one: each goes to the history; api_message tells what came.</summary>
	JObject EXE_SEND_PRESENT(JObject answer, Dictionary<string, string> param, JObject user)
	{
		JsonArray open = Result(nameof(GET_PRESENT_LIST), param, user)["present_list"].AsArray();
		var taken = new List<string>();
		foreach (JsonNode present in open.Where(p => param.GetValueOrDefault("type") == "ALL_GET" || p["id"].ToString() == param.GetValueOrDefault("pid")))
		{
			JsonNode done = present.DeepClone();
			done["receive_time"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
			done["status"] = 2;
			Received(user).Insert(0, done);
			taken.Add("「" + (string)present["title"] + "」×" + present["send_num"]);
		}
		Save();
		answer[DefsJsonKey.Api.API_MESSAGE] = string.Join("、", taken) + "を受け取りました";
		return answer;
	}

	/// <summary>The ids of the missions whose reward the user received.</summary>
	JsonArray Rewarded(JObject user)
	{
		return KeptFor("missions", user, () => new JsonArray());
	}

	/// <summary>A mission whose reward was received is cleared (MissionInfo.MissionStatus: 0 in progress, 1 to receive, 2 cleared).</summary>
	JObject GET_MISSION_INFO(JObject answer, Dictionary<string, string> param, JObject user)
	{
		foreach (JsonNode mission in answer["mission"].AsArray())
			if (Rewarded(user).Any(id => (int)id == (int)mission["mission_id"])) mission["user"]["flag"] = (int)Torrenia.Fc.Mission.MissionInfo.MissionStatus.Clear;
		return answer;
	}

	/// <summary>type SINGLE receives the reward of mission pid, ALL_GET those of every mission to receive.</summary>
	JObject EXE_MISSION_REWARD(JObject answer, Dictionary<string, string> param, JObject user)
	{
		foreach (JsonNode mission in Result(nameof(GET_MISSION_INFO), param, user)["mission"].AsArray())
			if ((int)mission["user"]["flag"] == (int)Torrenia.Fc.Mission.MissionInfo.MissionStatus.Receive && (param.GetValueOrDefault("type") == "ALL_GET" || mission["mission_id"].ToString() == param.GetValueOrDefault("pid")))
				Rewarded(user).Add((int)mission["mission_id"]);
		Save();
		return answer;
	}
}
