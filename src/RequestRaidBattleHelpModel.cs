/*
 * Reads the friend message from a help-request response. The alternative view shows it in a popup
 * after a successful request.
 */
using System.Collections.Generic;

public class RequestRaidBattleHelpModel : Model
{
	public string _battle_help_friend_msg { get; private set; }

	public override void DeSerialize(Dictionary<string, object> RaidBoss)
	{
		if (RaidBoss != null)
		{
			_battle_help_friend_msg = JsonObject.GetStringForKey(RaidBoss, DefsJsonKey.RequestRaidBattleHelp.BTTLE_HELP_FRIEND_MSG);
		}
	}

	public override Dictionary<string, object> Serialize()
	{
		return null;
	}
}
