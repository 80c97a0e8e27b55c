/*
 * Holds one user card's battle state, filled from a JSON dictionary by DeSerialize using the
 * RaidBattle key set; ExeStageBossBattleModel builds one per entry of its card list, and its
 * getCardIconData reads the card and user card IDs.
 */
using System.Collections.Generic;

/// <summary>
/// バトルユーザーカードのModelクラス
/// </summary>
public class BattleUserCardModel : Model
{
	public BattleUserCardModel()
	{
	}

	// ユーザーカードID
	public int _user_card_id { get; private set; }
	// カードID
	public int _card_id { get; private set; }
	// レベル
	public int _level { get; private set; }
	// 限界突破回数
	public int _limit_break_cnt { get; private set; }
	// HP・攻撃力の強化回数
	public int _add_hp_cnt { get; private set; }
	public int _add_at_cnt { get; private set; }
	// ダメージ
	public int _damage { get; private set; }
	// スキル発動フラグ
	public int _skill_active { get; private set; }

	public override void DeSerialize(Dictionary<string, object> item)
	{
		// A null item skips every read, so a new instance keeps 0 in all properties.
		if (item != null)
		{
			_user_card_id = JsonObject.GetIntegerForKey(item, DefsJsonKey.RaidBattle.USER_CARD_ID);
			_card_id = JsonObject.GetIntegerForKey(item, DefsJsonKey.RaidBattle.CARD_ID);
			_level = JsonObject.GetIntegerForKey(item, DefsJsonKey.RaidBattle.LEVEL);
			_limit_break_cnt = JsonObject.GetIntegerForKey(item, DefsJsonKey.RaidBattle.LIMIT_BREAK_CNT);
			_add_hp_cnt = JsonObject.GetIntegerForKey(item, DefsJsonKey.RaidBattle.ADD_HP_CNT);
			_add_at_cnt = JsonObject.GetIntegerForKey(item, DefsJsonKey.RaidBattle.ADD_AT_CNT);
			_damage = JsonObject.GetIntegerForKey(item, DefsJsonKey.RaidBattle.DAMAGE);
			_skill_active = JsonObject.GetIntegerForKey(item, DefsJsonKey.RaidBattle.SKILL_ACTIVE);
		}
	}

	/// <summary>
	/// Builds no output dictionary and returns null.
	/// </summary>
	public override Dictionary<string, object> Serialize()
	{
		return null;
	}
}
