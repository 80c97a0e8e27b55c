/*
 * Holds one raid battle entry read from a JSON dictionary. DeSerialize copies ten values through
 * the JsonObject getters, using the DefsJsonKey.RequestRaidBattleList constants as keys. The
 * setters are private, so DeSerialize is the only way to fill them.
 */
using System.Collections.Generic;

public class RequestRaidBattleListModel : Model {

	public RequestRaidBattleListModel() {

	}

	public int _raid_battle_id { get; private set; }
	public int _raid_battle_type { get; private set; }
	public int _discovery_mid { get; private set; }
	public int _raid_boss_level { get; private set; }
	public int _raid_boss_hp { get; private set; }
	public string _raid_boss_name { get; private set; }
	public int _raid_boss_hp_max { get; private set; }
	/// <summary>
	/// Kept as the raw string; no date parsing is done here.
	/// </summary>
	public string _end_raid_time { get; private set; }
	public int _status { get; private set; }
	public string _raid_battle_title { get; private set; }

	public override void DeSerialize(Dictionary<string, object> RaidBoss) {
		// A null dictionary leaves every property at its default: 0 for ints and null for strings.
		if (null != RaidBoss) {
			_raid_battle_id = JsonObject.GetIntegerForKey(RaidBoss,DefsJsonKey.RequestRaidBattleList.RAID_BATTLE_ID);
			_raid_battle_type = JsonObject.GetIntegerForKey(RaidBoss,DefsJsonKey.RequestRaidBattleList.RAID_BATTLE_TYPE);
			_discovery_mid = JsonObject.GetIntegerForKey(RaidBoss,DefsJsonKey.RequestRaidBattleList.DISCOVERY_MID);
			_raid_boss_level = JsonObject.GetIntegerForKey(RaidBoss,DefsJsonKey.RequestRaidBattleList.RAID_BOSS_LEVEL);
			_raid_boss_hp = JsonObject.GetIntegerForKey(RaidBoss,DefsJsonKey.RequestRaidBattleList.RAID_BOSS_HP);
			// The name, end time and title are the only string fields; the other seven are read as
			// integers.
			_raid_boss_name = JsonObject.GetStringForKey(RaidBoss,DefsJsonKey.RequestRaidBattleList.RAID_BOSS_NAME);
			_raid_boss_hp_max = JsonObject.GetIntegerForKey(RaidBoss,DefsJsonKey.RequestRaidBattleList.RAID_BOSS_HP_MAX);
			_end_raid_time = JsonObject.GetStringForKey(RaidBoss,DefsJsonKey.RequestRaidBattleList.END_RAID_TIME);
			_status = JsonObject.GetIntegerForKey(RaidBoss,DefsJsonKey.RequestRaidBattleList.STATUS);
			_raid_battle_title = JsonObject.GetStringForKey(RaidBoss,DefsJsonKey.RequestRaidBattleList.RAID_BATTLE_TITLE);
		}
	}

	public override Dictionary<string,object> Serialize() {
		return null;
	}
}
