/*
 * Reads the raid battle id from a ready-battle response. RaidBossManager adopts that id as its
 * battle id on success.
 */
using System.Collections.Generic;

public class ReadyRaidBattleModel : Model
{
	public int _raid_battle_id { get; private set; }

	public override void DeSerialize(Dictionary<string, object> RaidBoss)
	{
		if (RaidBoss != null)
		{
			_raid_battle_id = JsonObject.GetIntegerForKey(RaidBoss, DefsJsonKey.ReadyRaidBattle.RAID_BATTLE_ID);
		}
	}

	public override Dictionary<string, object> Serialize()
	{
		return null;
	}
}
