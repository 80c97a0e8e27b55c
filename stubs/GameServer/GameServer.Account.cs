// The account part's answers that depend on the request or on what the user did before (see GameServer.cs).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using JObject = System.Text.Json.Nodes.JsonObject;

public partial class GameServer
{
	/// <summary>A notice's detail: the description kept under the requested key (none for an unknown key).</summary>
	JObject GET_INFO_DETAIL(JObject answer, Dictionary<string, string> param, JObject user)
	{
		JsonNode description = answer[param.GetValueOrDefault("key", "")];
		return description == null ? null : new JObject { [DefsJsonKey.InformationDetail.DESCRIPTION] = description.DeepClone() };
	}

	/// <summary>The user's ID and takeover code, as Title's data takeover takes them; a user made here gets its code on the first issue (kept).</summary>
	JObject GET_TAKEOVER_ID(JObject answer, Dictionary<string, string> param, JObject user)
	{
		if (user["takeover_id"] == null)
		{
			user["takeover_id"] = (string)user["id"];
			user["takeover_pw"] = Guid.NewGuid().ToString("N").Substring(0, 8);
			Save();
		}
		return new JObject { ["id"] = (string)user["takeover_id"], ["pw"] = (string)user["takeover_pw"] };
	}

	/// <summary>The secret commands, each marked input once the user has entered it.</summary>
	JObject SECRET_COMMAND_INFO(JObject answer, Dictionary<string, string> param, JObject user)
	{
		JsonArray used = (JsonArray)Kept("secret_command")[(string)user["id"]];
		foreach (JsonNode command in (JsonArray)answer[DefsJsonKey.SecretCommand.COMMAND_INFO])
			command["input_flag"] = used != null && used.Any(id => (int)id == (int)command[DefsJsonKey.SecretCommand.COMMAND_ID]);
		return answer;
	}

	/// <summary>An entered command is used from then on, but the navi setting, which the client keeps enterable (it toggles); an unknown id fails.</summary>
	JObject SECRET_COMMAND_EXE(JObject answer, Dictionary<string, string> param, JObject user)
	{
		int id = int.Parse(param.GetValueOrDefault(DefsJsonKey.SecretCommand.COMMAND_ID, "0"));
		if (!Enum.IsDefined(typeof(Defs.SecretCommandId), id)) return null;
		if (id != (int)Defs.SecretCommandId.NAVI_SETTING)
		{
			KeptFor("secret_command", user, () => new JsonArray()).Add(id);
			Save();
		}
		return new JObject();
	}

	/// <summary>
	/// The login bonus: on a user's first login of a day (the date kept) the next day of the seven-day card (after 7 comes 1)
	/// with its reward's dialog; on later logins that day bonus_index 0.
	/// </summary>
	JObject GET_LOGINBONUS_INFO(JObject answer, Dictionary<string, string> param, JObject user)
	{
		JObject kept = Kept("login_bonus");
		JObject last = (JObject)kept[(string)user["id"]];
		string today = DateTime.Now.ToString("yyyy-MM-dd");
		if (last != null && (string)last["date"] == today) return answer;
		int day = last == null ? 1 : (int)last["day"] % 7 + 1;
		kept[(string)user["id"]] = new JObject { ["date"] = today, ["day"] = day };
		Save();
		JObject info = (JObject)answer[DefsJsonKey.GetLoginBonusInfo.LOGIN_BONUS_INFO];
		JObject bonus = (JObject)info[DefsJsonKey.GetLoginBonusInfo.BONUS_DETAIL_LIST][day.ToString()].DeepClone();
		bonus[DefsJsonKey.GetLoginBonusInfo.TITLE] = (string)info[DefsJsonKey.GetLoginBonusInfo.BONUS_TITLE];
		bonus[DefsJsonKey.GetLoginBonusInfo.MESSAGE] = day + "日目のログインボーナスを受け取りました";
		info[DefsJsonKey.GetLoginBonusInfo.BONUS_INDEX] = day;
		info[DefsJsonKey.GetLoginBonusInfo.DIALOG_LIST] = new JObject { [DefsJsonKey.GetLoginBonusInfo.LOGIN_BONUS] = bonus };
		return answer;
	}
}
