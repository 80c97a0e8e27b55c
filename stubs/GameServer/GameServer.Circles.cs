// The game server's circle answers (shared/DESIGN.md): the search, invitations and applications, building and editing,
// the members and their roles, the facilities, the board, the circle event's ranking. The circles are kept in the state
// file's section "circles", first from data/circles.json: each by its id with its fields as guild_info shows them, its
// circle event points ("event_point"), its members (user id → role, circle points "point", gold invested "money"), the
// users who applied ("applying") and were invited ("invited"), its facilities' gold ("user_facility") and its board's
// posts ("bbs"). A user belongs to the circle whose members hold it. A member row is made from the user's record
// (user_info, last_login, leader_card) and the member entry.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.Json.Nodes;
using JObject = System.Text.Json.Nodes.JsonObject;

public partial class GameServer
{
	/// <summary>The member list each role goes to (CIRCLE_MEMBER), the leader first.</summary>
	static readonly string[] RoleLists = { "guild_master_info", "guild_sub_master_list", "guild_attacker_list", "guild_defender_list", "guild_member_list" };
	static readonly string[] Roles = { "leader", "sub_leader", "attacker", "defender", "member" };

	/// <summary>EXE_CIRCLE_ADD_POSITION's role numbers (CirclePositionButtonType).</summary>
	static readonly Dictionary<string, string> PositionRoles = new Dictionary<string, string> { { "1", "member" }, { "4", "sub_leader" }, { "6", "attacker" }, { "7", "defender" } };

	JObject Circles()
	{
		return (JObject)(_state["circles"] ??= Payload("circles"));
	}

	JObject CircleById(string gid)
	{
		return gid == null ? null : Circles()[gid] as JObject;
	}

	/// <summary>The circle the user is a member of, or null.</summary>
	JObject CircleOf(JObject user)
	{
		return user == null ? null : Circles().Select(c => (JObject)c.Value).FirstOrDefault(c => c["members"][(string)user["id"]] != null);
	}

	static string Role(JObject circle, string id)
	{
		return (string)circle["members"][id]?["role"];
	}

	static List<string> MembersIn(JObject circle, string role)
	{
		return ((JObject)circle["members"]).Where(m => (string)m.Value["role"] == role).Select(m => m.Key).ToList();
	}

	/// <summary>guild_info, as CircleInformation reads it.</summary>
	static JObject CircleInfo(JObject c)
	{
		List<string> subs = MembersIn(c, "sub_leader");
		int applying = c["applying"].AsArray().Count;
		var info = new JObject();
		foreach (string key in new[] { "guild_id", "name", "level", "point", "gauge_point", "gauge_point_max", "member_slot", "comment", "policy_type", "auto_approval" })
			info[key] = c[key].DeepClone();
		info["leader"] = int.Parse(MembersIn(c, "leader").FirstOrDefault() ?? "0");
		info["sub_leader_1"] = subs.Count > 0 ? int.Parse(subs[0]) : 0;
		info["sub_leader_2"] = subs.Count > 1 ? int.Parse(subs[1]) : 0;
		info["cnt"] = ((JObject)c["members"]).Count;
		info["new_circle_approval_flag"] = applying > 0 ? 1 : 0;
		info["new_circle_approval"] = applying;
		return info;
	}

	JObject Leader(JObject c)
	{
		return UserById(MembersIn(c, "leader").FirstOrDefault());
	}

	/// <summary>A circle of the search, invitation and application lists (SearchCircleInfo).</summary>
	JsonNode SearchRow(JObject c)
	{
		JObject row = CircleInfo(c);
		row["leader_card"] = Leader(c)?["leader_card"]?.DeepClone();
		return row;
	}

	JsonArray SearchRows(IEnumerable<JObject> circles)
	{
		return new JsonArray(circles.Select(SearchRow).ToArray());
	}

	/// <summary>A user as the member lists show them (CircleMemberInfo, NotAffiliationMemberInfo); a member also with its points and gold.</summary>
	JsonNode MemberRow(JObject u, JsonNode member)
	{
		JsonNode info = Info(u);
		return new JObject
		{
			[DefsJsonKey.UserInfo.MEMBER_ID] = info[DefsJsonKey.UserInfo.MEMBER_ID]?.DeepClone(),
			[DefsJsonKey.UserInfo.NICKNAME] = info[DefsJsonKey.UserInfo.NICKNAME]?.DeepClone(),
			[DefsJsonKey.UserInfo.LEVEL] = info[DefsJsonKey.UserInfo.LEVEL]?.DeepClone(),
			["point"] = member?["point"]?.DeepClone() ?? 0,
			["money"] = member?["money"]?.DeepClone() ?? 0,
			["last_update"] = u["last_login"]?.DeepClone(),
			["leader_card"] = u["leader_card"]?.DeepClone(),
		};
	}

	JsonArray UserRows(IEnumerable<string> ids)
	{
		return new JsonArray(ids.Select(UserById).Where(u => u != null).Select(u => MemberRow(u, null)).ToArray());
	}

	/// <summary>The circle asked for by gid, else the user's own; without a circle no guild_info (CircleInformation reads no circle).</summary>
	JObject CIRCLE_DETAIL(JObject answer, Dictionary<string, string> param, JObject user)
	{
		JObject c = param.ContainsKey("gid") ? CircleById(param["gid"]) : CircleOf(user);
		if (c == null) return answer;
		answer["guild_info"] = CircleInfo(c);
		JObject leader = Leader(c);
		if (leader != null)
			answer["guild_leader"] = new JObject
			{
				[DefsJsonKey.UserInfo.NICKNAME] = Info(leader)[DefsJsonKey.UserInfo.NICKNAME]?.DeepClone(),
				[DefsJsonKey.UserInfo.LEVEL] = Info(leader)[DefsJsonKey.UserInfo.LEVEL]?.DeepClone(),
				["leader_card"] = leader["leader_card"]?.DeepClone(),
			};
		answer["user_facility"] = c["user_facility"].DeepClone();
		return answer;
	}

	/// <summary>By gid that circle; stat "applying" the circles the user applied to; else those it is not in with room left,
	/// of the policy_type asked for.</summary>
	JObject CIRCLE_SEARCH(JObject answer, Dictionary<string, string> param, JObject user)
	{
		IEnumerable<JObject> all = Circles().Select(c => (JObject)c.Value);
		string id = (string)user["id"];
		if (param.ContainsKey("gid"))
			all = all.Where(c => c["guild_id"].ToString() == param["gid"]);
		else if (param.GetValueOrDefault("stat") == "applying")
			all = all.Where(c => Has(c["applying"], id));
		else
			all = all.Where(c => c["members"][id] == null && ((JObject)c["members"]).Count < (int)c["member_slot"]
				&& (!param.ContainsKey("policy_type") || c["policy_type"].ToString() == param["policy_type"]));
		answer["guild_list"] = SearchRows(all);
		return answer;
	}

	/// <summary>The circles that invited the user.</summary>
	JObject CIRCLE_RECEIVE_INVITATION(JObject answer, Dictionary<string, string> param, JObject user)
	{
		answer["guild_list"] = SearchRows(Circles().Select(c => (JObject)c.Value).Where(c => Has(c["invited"], (string)user["id"])));
		return answer;
	}

	/// <summary>The user joins the circle (its invitation and application end); none when it is in one already.</summary>
	void Join(JObject user, JObject c)
	{
		string id = (string)user["id"];
		if (CircleOf(user) != null) return;
		Drop(c["invited"], id);
		Drop(c["applying"], id);
		c["members"][id] = new JObject { ["role"] = "member", ["point"] = 0, ["money"] = 0 };
	}

	/// <summary>mode 0 accepts gid's invitation, 1 declines every invitation.</summary>
	JObject CIRCLE_RECEIVE_INVITATION_EXE(JObject answer, Dictionary<string, string> param, JObject user)
	{
		JObject c = CircleById(param.GetValueOrDefault("gid"));
		if (param.GetValueOrDefault("mode") == "0" && c != null && Has(c["invited"], (string)user["id"]))
			Join(user, c);
		else if (param.GetValueOrDefault("mode") == "1")
			foreach (JObject other in Circles().Select(x => (JObject)x.Value))
				Drop(other["invited"], (string)user["id"]);
		Save();
		return answer;
	}

	/// <summary>Without gid a new circle with the user as its leader; with gid the leader's edit. Name and comment come URL-escaped.</summary>
	JObject CIRCLE_BUILD(JObject answer, Dictionary<string, string> param, JObject user)
	{
		JObject c = CircleById(param.GetValueOrDefault("gid"));
		if (c == null)
		{
			if (CircleOf(user) != null) return answer;
			int gid = Circles().Select(x => int.Parse(x.Key)).DefaultIfEmpty(500).Max() + 1;
			c = new JObject
			{
				["guild_id"] = gid, ["level"] = 1, ["point"] = 0, ["event_point"] = 0, ["gauge_point"] = 0, ["gauge_point_max"] = 500, ["member_slot"] = 20,
				["members"] = new JObject { [(string)user["id"]] = new JObject { ["role"] = "leader", ["point"] = 0, ["money"] = 0 } },
				["applying"] = new JsonArray(), ["invited"] = new JsonArray(),
				["user_facility"] = JsonNode.Parse("[{\"group_id\": 1, \"facility_list\": [{\"facility_id\": 1, \"gold\": 0}, {\"facility_id\": 2, \"gold\": 0}, {\"facility_id\": 3, \"gold\": 0}]}]"),
				["bbs"] = new JsonArray(),
			};
			Circles()[gid.ToString()] = c;
		}
		else if (Role(c, (string)user["id"]) != "leader")
			return answer;
		c["name"] = WebUtility.UrlDecode(param.GetValueOrDefault("guild_name", ""));
		c["comment"] = WebUtility.UrlDecode(param.GetValueOrDefault("comment", ""));
		c["policy_type"] = int.Parse(param.GetValueOrDefault("policy_type", "0"));
		c["auto_approval"] = int.Parse(param.GetValueOrDefault("auto_approval", "0"));
		Save();
		return answer;
	}

	/// <summary>mode (DefsJsonKey.Circle.ExeApiParam): join applies to gid (joins at once where it approves by itself); the
	/// user's own circle: discharge leaves it, break disbands it (the leader), expuls puts mid out, takeover makes mid the
	/// leader, approve takes mid's application in, denial turns it down (the leader or a sub leader).</summary>
	JObject CIRCLE_MANAGE(JObject answer, Dictionary<string, string> param, JObject user)
	{
		string id = (string)user["id"], mode = param.GetValueOrDefault("mode"), mid = param.GetValueOrDefault("mid");
		if (mode == "join")
		{
			JObject target = CircleById(param.GetValueOrDefault("gid"));
			if (target != null && (int)target["auto_approval"] == 1) Join(user, target);
			else if (target != null && CircleOf(user) == null) Add(target["applying"], id);
			Save();
			return answer;
		}
		JObject c = CircleOf(user);
		string role = c == null ? null : Role(c, id);
		if (c == null) return answer;
		if (mode == "discharge" && role != "leader")
			((JObject)c["members"]).Remove(id);
		else if (mode == "break" && role == "leader")
			Circles().Remove(c["guild_id"].ToString());
		else if (mode == "expuls" && role == "leader" && mid != id)
			((JObject)c["members"]).Remove(mid);
		else if (mode == "takeover" && role == "leader" && mid != id && c["members"][mid] != null)
		{
			c["members"][mid]["role"] = "leader";
			c["members"][id]["role"] = "member";
		}
		else if ((mode == "approve" || mode == "denial") && (role == "leader" || role == "sub_leader") && Has(c["applying"], mid))
		{
			Drop(c["applying"], mid);
			JObject applicant = UserByMid(mid);
			if (mode == "approve" && applicant != null) Join(applicant, c);
		}
		Save();
		return answer;
	}

	/// <summary>The leader gives member mid of gid the role (CirclePositionButtonType number).</summary>
	JObject EXE_CIRCLE_ADD_POSITION(JObject answer, Dictionary<string, string> param, JObject user)
	{
		JObject c = CircleById(param.GetValueOrDefault("gid"));
		string mid = param.GetValueOrDefault("mid"), role;
		if (c != null && Role(c, (string)user["id"]) == "leader" && Role(c, mid) != null && Role(c, mid) != "leader" && PositionRoles.TryGetValue(param.GetValueOrDefault("role", ""), out role))
			c["members"][mid]["role"] = role;
		Save();
		return answer;
	}

	/// <summary>gid's members by role; stat "invite" the users it invited, "applying" those who applied (guild_member_list).</summary>
	JObject CIRCLE_MEMBER(JObject answer, Dictionary<string, string> param, JObject user)
	{
		JObject c = CircleById(param.GetValueOrDefault("gid"));
		if (c == null) return answer;
		string stat = param.GetValueOrDefault("stat");
		if (stat == "invite" || stat == "applying")
		{
			answer["guild_member_list"] = UserRows(c[stat == "invite" ? "invited" : "applying"].AsArray().Select(n => (string)n));
			return answer;
		}
		for (int i = 0; i < Roles.Length; i++)
		{
			var rows = new JsonArray(MembersIn(c, Roles[i]).Select(m => UserById(m)).Where(u => u != null).Select(u => MemberRow(u, c["members"][(string)u["id"]])).ToArray());
			answer[RoleLists[i]] = i == 0 ? (rows.Count > 0 ? rows[0].DeepClone() : new JObject()) : rows;
		}
		return answer;
	}

	/// <summary>The users the user's circle may invite (in no circle, not invited yet): search_type 1 every one, 2 the user's
	/// friends, 3 those of the user's battle rank (MemberInviteType).</summary>
	JObject CIRCLE_INVITATION(JObject answer, Dictionary<string, string> param, JObject user)
	{
		JObject c = CircleOf(user);
		string type = param.GetValueOrDefault("search_type", "1");
		IEnumerable<JObject> free = _users.Concat(_createdUsers).Cast<JObject>().Where(u => CircleOf(u) == null && (c == null || !Has(c["invited"], (string)u["id"])));
		if (type == "2") free = free.Where(u => Has(Relations(user)["friends"], (string)u["id"]));
		if (type == "3") free = free.Where(u => u["rank_id"]?.ToString() == user["rank_id"]?.ToString());
		answer["invite_member_list"] = new JsonArray(free.Select(u => MemberRow(u, null)).ToArray());
		return answer;
	}

	/// <summary>mode 0 invites mid to the user's circle, 1 takes the invitation back.</summary>
	JObject CIRCLE_INVITATION_EXE(JObject answer, Dictionary<string, string> param, JObject user)
	{
		JObject c = CircleOf(user), to = UserByMid(param.GetValueOrDefault("mid"));
		if (c != null && to != null)
		{
			if (param.GetValueOrDefault("mode") == "0" && CircleOf(to) == null) Add(c["invited"], (string)to["id"]);
			if (param.GetValueOrDefault("mode") == "1") Drop(c["invited"], (string)to["id"]);
		}
		Save();
		return answer;
	}

	/// <summary>The user puts cost gold into facility of group in its circle: it leaves the user's kept wallet (GameServer.Cards.cs,
	/// which user_info's money follows) and counts as the member's invested gold.</summary>
	JObject CIRCLE_INVEST(JObject answer, Dictionary<string, string> param, JObject user)
	{
		JObject c = CircleOf(user), wallet = Cards(user);
		int cost = int.Parse(param.GetValueOrDefault("cost", "0"));
		JsonNode facility = c?["user_facility"].AsArray().FirstOrDefault(g => g["group_id"].ToString() == param.GetValueOrDefault("group"))?["facility_list"].AsArray()
			.FirstOrDefault(f => f["facility_id"].ToString() == param.GetValueOrDefault("facility"));
		if (facility == null || cost <= 0 || cost > (int)wallet["money"]) return answer;
		facility["gold"] = (int)facility["gold"] + cost;
		c["members"][(string)user["id"]]["money"] = (int)c["members"][(string)user["id"]]["money"] + cost;
		wallet["money"] = (int)wallet["money"] - cost;
		Cards(user);
		Save();
		return answer;
	}

	/// <summary>gid's board, oldest first (bbs_data); a message (URL-escaped, "Text[d]…" or "Stamp[d]group-stamp") with its
	/// moderation text id is posted first.</summary>
	JObject CIRCLE_BBS(JObject answer, Dictionary<string, string> param, JObject user)
	{
		JObject c = CircleById(param.GetValueOrDefault("gid"));
		if (c == null) return answer;
		JsonArray bbs = c["bbs"].AsArray();
		if (param.ContainsKey("message") && c["members"][(string)user["id"]] != null)
			bbs.Add(new JObject
			{
				["bbs_id"] = bbs.Select(p => (int)p["bbs_id"]).DefaultIfEmpty(0).Max() + 1,
				["mid"] = user["user_info"]["mid"].DeepClone(),
				["message"] = WebUtility.UrlDecode(param["message"]),
				["chat_text_id"] = param.GetValueOrDefault("chat_text_id"),
				["idate"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
			});
		Save();
		answer["bbs_data"] = new JsonArray(bbs.Select(p =>
		{
			JObject u = UserByMid(p["mid"].ToString());
			JsonNode row = p.DeepClone();
			row["nickname"] = u == null ? null : Info(u)[DefsJsonKey.UserInfo.NICKNAME]?.DeepClone();
			row["leader_card"] = u?["leader_card"]?.DeepClone();
			return row;
		}).ToArray());
		return answer;
	}

	/// <summary>The circle event's ranking (ranking_list, CircleEventRankingModel): every circle by its event points ("point"), the most first.</summary>
	JObject GET_CIRCLE_EVENT_RANKING_LIST(JObject answer, Dictionary<string, string> param, JObject user)
	{
		List<JObject> ranked = Circles().Select(c => (JObject)c.Value).OrderByDescending(c => (int)c["event_point"]).ToList();
		answer["ranking_list"] = new JsonArray(ranked.Select((c, i) =>
		{
			JsonNode row = SearchRow(c);
			row["ranking"] = i + 1;
			row["point"] = c["event_point"].DeepClone();
			return row;
		}).ToArray());
		return answer;
	}
}
