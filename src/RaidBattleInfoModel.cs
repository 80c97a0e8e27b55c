/*
 * Parses the raid boss summary that the boss panel displays: name, message, level, hit points,
 * element, limit time, image paths, help and discovery state, attack count and the per-attack
 * costs. DeSerialize reads every field from a dictionary nested one level down in the given
 * response, and builds a BattleChoiceListModel from an object nested one level further.
 * RaidBattleAlternativeView reads hit points, limit time, battle count and costs from it, and
 * settledHelp is the only change made after parsing.
 */
using System.Collections.Generic;

public class RaidBattleInfoModel : Model
{
	public int _raid_battle_id { get; private set; }

	public string _raid_boss_name { get; private set; }

	public string _raid_boss_msg { get; private set; }

	public int _raid_boss_level { get; private set; }

	public int _raid_boss_hp { get; private set; }

	public int _raid_boss_hp_max { get; private set; }

	public int _raid_boss_element { get; private set; }

	public string _limit_time { get; private set; }

	public string _raid_boss_silhouette { get; private set; }

	public string _raid_boss_img { get; private set; }

	public int _discovery_flg { get; private set; }

	public int _help_status { get; private set; }

	public int _battle_count { get; private set; }

	public BattleChoiceListModel _battle_choice_list { get; private set; }

	public string _bg_img { get; private set; }

	/// <summary>
	/// A null argument leaves all fields at their previous values. A non-null one overwrites every
	/// field from the nested raid battle info dictionary.
	/// </summary>
	public override void DeSerialize(Dictionary<string, object> RaidBoss)
	{
		if (RaidBoss != null)
		{
			Dictionary<string, object> raidBattleInfo = JsonObject.GetJsonDicForKey(RaidBoss, DefsJsonKey.UserRaidBattleInfo.RAID_BATTLE_INFO);
			_raid_battle_id = JsonObject.GetIntegerForKey(raidBattleInfo, DefsJsonKey.UserRaidBattleInfo.RAID_BATTLE_ID);
			_raid_boss_name = JsonObject.GetStringForKey(raidBattleInfo, DefsJsonKey.UserRaidBattleInfo.RAID_BOSS_NAME);
			_raid_boss_msg = JsonObject.GetStringForKey(raidBattleInfo, DefsJsonKey.UserRaidBattleInfo.RAID_BOSS_MSG);
			_raid_boss_level = JsonObject.GetIntegerForKey(raidBattleInfo, DefsJsonKey.UserRaidBattleInfo.RAID_BATTLE_LEVEL);
			_raid_boss_hp = JsonObject.GetIntegerForKey(raidBattleInfo, DefsJsonKey.UserRaidBattleInfo.RAID_BOSS_HP);
			_raid_boss_hp_max = JsonObject.GetIntegerForKey(raidBattleInfo, DefsJsonKey.UserRaidBattleInfo.RAID_BOSS_HP_MAX);
			_raid_boss_element = JsonObject.GetIntegerForKey(raidBattleInfo, DefsJsonKey.UserRaidBattleInfo.RAID_BOSS_ELEMENT);
			_limit_time = JsonObject.GetStringForKey(raidBattleInfo, DefsJsonKey.UserRaidBattleInfo.LIMIT_TIME);
			_raid_boss_silhouette = JsonObject.GetStringForKey(raidBattleInfo, DefsJsonKey.UserRaidBattleInfo.RAID_BOSS_SILHOUETTE);
			_raid_boss_img = JsonObject.GetStringForKey(raidBattleInfo, DefsJsonKey.UserRaidBattleInfo.RAID_BOSS_IMG);
			_discovery_flg = JsonObject.GetIntegerForKey(raidBattleInfo, DefsJsonKey.UserRaidBattleInfo.DISCOVERY_FLG);
			_help_status = JsonObject.GetIntegerForKey(raidBattleInfo, DefsJsonKey.UserRaidBattleInfo.HELP_STATUS);
			_battle_count = JsonObject.GetIntegerForKey(raidBattleInfo, DefsJsonKey.UserRaidBattleInfo.BATTLE_COUNT);
			Dictionary<string, object> battleChoiceList = JsonObject.GetJsonDicForKey(raidBattleInfo, "battle_choice_list");
			// Each parse replaces any earlier cost model. If the nested lookup yields null, the
			// new model keeps zero costs, because BattleChoiceListModel skips a null dictionary.
			_battle_choice_list = new BattleChoiceListModel();
			_battle_choice_list.DeSerialize(battleChoiceList);
			_bg_img = JsonObject.GetStringForKey(raidBattleInfo, DefsJsonKey.UserRaidBattleInfo.BG_IMG);
		}
	}

	public override Dictionary<string, object> Serialize()
	{
		return null;
	}

	/// <summary>
	/// Marks help as requested by setting the status to 2 without a server call.
	/// RaidBossAlternativeView shows status 2 as the finished help button.
	/// </summary>
	public void settledHelp()
	{
		_help_status = 2;
	}
}
