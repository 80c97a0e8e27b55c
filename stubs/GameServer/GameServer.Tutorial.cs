// The game server's tutorial answers (shared/DESIGN.md). The tutorial's data is static: GET_TUTORIAL_INIT.json (its
// scenarios, the masters of its cards, the address of its JSON bundle data/bundles/tutorial, whose files stand in for
// the server's answers during the tutorial); the steps it reports (TUTORIAL_CHECK_EXE) change nothing. What a user did
// is kept in the state file's section "tutorial": the short explanations it has seen (REG_SIMPLE_TUTORIAL), which the
// boot info answers again, and its end (EXE_TUTORIAL_END: the leader chosen and the clear time), which its user_info
// then carries, so a later login (a takeover too) goes to Home.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using JObject = System.Text.Json.Nodes.JsonObject;

public partial class GameServer
{
	/// <summary>What the user did in the tutorial, as kept.</summary>
	JObject TutorialOf(JObject user)
	{
		return KeptFor("tutorial", user, () => new JObject { ["simple"] = new JsonArray() });
	}

	JObject REG_SIMPLE_TUTORIAL(JObject answer, Dictionary<string, string> param, JObject user)
	{
		JsonArray seen = TutorialOf(user)["simple"].AsArray();
		int id = int.Parse(param.GetValueOrDefault(Api.AddParamKey.REG_SIMPLE_TUTORIAL_ID, "0"));
		if (!seen.Any(n => (int)n == id)) seen.Add(id);
		Save();
		return answer;
	}

	/// <summary>The boot info lists the short explanations the user has seen.</summary>
	JObject EXE_COMMON_BOOT_INFO(JObject answer, Dictionary<string, string> param, JObject user)
	{
		if (user != null) answer[DefsJsonKey.CommonBootInfo.SIMPLE_TUTORIAL_ID_LIST] = TutorialOf(user)["simple"].DeepClone();
		return answer;
	}

	/// <summary>The end: the leader and the clear time are kept, and the user's user_info carries the time from now on.</summary>
	JObject EXE_TUTORIAL_END(JObject answer, Dictionary<string, string> param, JObject user)
	{
		JObject tutorial = TutorialOf(user);
		tutorial["leader"] = int.Parse(param.GetValueOrDefault(Api.AddParamKey.EXE_TUTORIAL_END_LEADERID, "0"));
		tutorial["clear_time"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
		user["user_info"][DefsJsonKey.UserInfo.TUTORIAL_CLEAR_TIME] = (string)tutorial["clear_time"];
		Save();
		return answer;
	}
}
