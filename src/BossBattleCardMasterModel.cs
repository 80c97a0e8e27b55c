/*
 * Holds one card master entry: rarity, element, HP and attack trend, initial and limit values,
 * defense, recovery, critical rate, skill and character IDs, a cache version and asset paths.
 * DeSerialize copies these from a JSON dictionary using the RaidBattle key set, and
 * ExeStageBossBattleModel stores each instance under its _card_id.
 */
using System.Collections.Generic;

/// <summary>
/// カードマスターのModelクラス
/// </summary>
public class BossBattleCardMasterModel : Model
{
	public BossBattleCardMasterModel()
	{
	}

	// カードID
	public int _card_id { get; private set; }
	// レア度
	public int _rarity { get; private set; }
	// 属性
	public int _element { get; private set; }
	// HPトレンド
	public int _hp_trend { get; private set; }
	// HP初期値
	public int _hp_def { get; private set; }
	// HP限界値
	public int _hp_max { get; private set; }
	// 攻撃力トレンド
	public int _attack_trend { get; private set; }
	// 攻撃力初期値
	public int _attack_def { get; private set; }
	// 攻撃力限界値
	public int _attack_max { get; private set; }
	// 防御力初期値
	public int _defense_def { get; private set; }
	// 回復値初期値
	public int _recovery_def { get; private set; }
	// クリティカル率
	public int _critical_per { get; private set; }
	// リーダースキルID
	public int _leader_skill_id { get; private set; }
	// カードスキルID
	public int _card_skill_id { get; private set; }
	// キャラクターID
	public int _character_id { get; private set; }
	// キャッシュバージョン
	public int _cache_version { get; private set; }
	// アセットURL
	public string _card_asset_url { get; private set; }
	// ボイスURL
	public string _voice_asset_url { get; private set; }
	// 画像パス
	public string _card_img_path { get; private set; }
	// カード背景画像追加
	public string _card_bg_img_path { get; private set; }
	
	public override void DeSerialize(Dictionary<string, object> item)
	{
		// With null input nothing is read, so on a new instance the ints stay 0 and the strings
		// stay null.
		if (item != null)
		{
			// _card_id must be filled here because ExeStageBossBattleModel uses it as the
			// dictionary key right after this call, and two entries with the same ID make that Add
			// throw.
			_card_id = JsonObject.GetIntegerForKey(item, DefsJsonKey.RaidBattle.CARD_ID);
			_rarity = JsonObject.GetIntegerForKey(item, DefsJsonKey.RaidBattle.RARITY);
			_element = JsonObject.GetIntegerForKey(item, DefsJsonKey.RaidBattle.ELEMENT);
			_hp_trend = JsonObject.GetIntegerForKey(item, DefsJsonKey.RaidBattle.HP_TREND);
			_hp_def = JsonObject.GetIntegerForKey(item, DefsJsonKey.RaidBattle.HP_DEF);
			_hp_max = JsonObject.GetIntegerForKey(item, DefsJsonKey.RaidBattle.HP_MAX);
			_attack_trend = JsonObject.GetIntegerForKey(item, DefsJsonKey.RaidBattle.ATTACK_TREND);
			_attack_def = JsonObject.GetIntegerForKey(item, DefsJsonKey.RaidBattle.ATTACK_DEF);
			_attack_max = JsonObject.GetIntegerForKey(item, DefsJsonKey.RaidBattle.ATTACK_MAX);
			_defense_def = JsonObject.GetIntegerForKey(item, DefsJsonKey.RaidBattle.DEFENSE_DEF);
			_recovery_def = JsonObject.GetIntegerForKey(item, DefsJsonKey.RaidBattle.RECOVERY_DEF);
			_critical_per = JsonObject.GetIntegerForKey(item, DefsJsonKey.RaidBattle.CRITICAL_PER);
			_leader_skill_id = JsonObject.GetIntegerForKey(item, DefsJsonKey.RaidBattle.LEADER_SKILL_ID);
			_card_skill_id = JsonObject.GetIntegerForKey(item, DefsJsonKey.RaidBattle.CARD_SKILL_ID);
			_character_id = JsonObject.GetIntegerForKey(item, DefsJsonKey.RaidBattle.CHARACTER_ID);
			_cache_version = JsonObject.GetIntegerForKey(item, DefsJsonKey.RaidBattle.CACHE_VERSION);
			// The last four values are strings read with GetStringForKey; every earlier value is
			// an integer.
			_card_asset_url = JsonObject.GetStringForKey(item, DefsJsonKey.RaidBattle.CARD_ASSET_URL);
			_voice_asset_url = JsonObject.GetStringForKey(item, DefsJsonKey.RaidBattle.VOICE_ASSET_URL);	
			_card_img_path = JsonObject.GetStringForKey(item, DefsJsonKey.RaidBattle.CARD_IMG_PATH);	
			_card_bg_img_path = JsonObject.GetStringForKey(item, DefsJsonKey.RaidBattle.CARD_BG_IMG_PATH);		
		}
	}

	/// <summary>
	/// Returns null instead of a dictionary.
	/// </summary>
	public override Dictionary<string, object> Serialize()
	{
		return null;
	}
}
