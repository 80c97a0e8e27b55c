/*
 * Turns the battle play-data response dictionary into typed models: a battle config, three card
 * lists (player, support, enemy) and master tables for cards, characters and skills. DeSerialize
 * builds each nested model by handing a sub-dictionary to that model's own DeSerialize. The card
 * and skill masters are keyed by id, while the character master is a list searched in order. The
 * lookup helpers follow the first player or enemy card through the card master's character id into
 * the character master to fetch contrail and asset data. They therefore need DeSerialize to have
 * run first.
 */
using System;
using System.Collections.Generic;

public class GetUserBattlePlayDataModel : Model
{
    /// <summary>
    /// All properties stay null until DeSerialize gets a non-null dictionary. Each call replaces
    /// every collection with a fresh one, so repeated calls do not accumulate entries.
    /// </summary>
    public UserBattleConfModel _user_Battle_Conf { get; private set; }

    /// <summary>
    /// Player cards in response order; element 0 is the card the contrail and asset helpers resolve
    /// for the player side.
    /// </summary>
    public List<UserBattleUserCardModel> _player_User_Card_List { get; private set; }

    /// <summary>
    /// Support cards are parsed like the other lists, but none of the helpers in this class read
    /// them.
    /// </summary>
    public List<UserBattleUserCardModel> _support_User_Card_List { get; private set; }

    /// <summary>
    /// Enemy cards in response order; element 0 drives the enemy branches of the lookup helpers.
    /// </summary>
    public List<UserBattleUserCardModel> _enemy_User_Card_List { get; private set; }

    /// <summary>
    /// Keyed by each master entry's _card_id, which is what the card lists' _card_id values index
    /// into in getSkillID and the lookup helpers.
    /// </summary>
    public Dictionary<int, UserBattleCardMasterModel> _card_Master { get; private set; }

    /// <summary>
    /// Kept as a list, so lookups by character id scan it in order and the first matching entry
    /// wins.
    /// </summary>
    public List<CharacterMasterModel> _character_Master { get; private set; }

    /// <summary>
    /// Keyed by _skill_id, so the ids returned by getSkillID can be looked up here.
    /// </summary>
    public Dictionary<int, SkillMasterModel> _skill_Master { get; private set; }

    public override void DeSerialize(Dictionary<string, object> item)
    {
        if (item != null)
        {
            // All seven containers are created before any parsing, so after a successful call none
            // of them is null even when the response holds zero entries for a list.
            _user_Battle_Conf = new UserBattleConfModel();
            _player_User_Card_List = new List<UserBattleUserCardModel>();
            _support_User_Card_List = new List<UserBattleUserCardModel>();
            _enemy_User_Card_List = new List<UserBattleUserCardModel>();
            _card_Master = new Dictionary<int, UserBattleCardMasterModel>();
            _character_Master = new List<CharacterMasterModel>();
            _skill_Master = new Dictionary<int, SkillMasterModel>();

            // The config is parsed first. Its own DeSerialize reads the nested bonus-element and
            // rarity-support tables.
            _user_Battle_Conf.DeSerialize(JsonObject.GetJsonDicForKey(item, DefsJsonKey.GetUserBattlePlayData.USER_BATTLE_CONF));

            // The list is fetched again for the bound check and for each element. Entries keep the
            // response's order, so index 0 here is the player card the helpers use.
            for (int i = 0; i < JsonObject.GetListJsonDicForKey(item, DefsJsonKey.GetUserBattlePlayData.PLAYER_USER_CARD_LIST).Count; i++)
            {
                var userBattleUserCardModel = new UserBattleUserCardModel();
                userBattleUserCardModel.DeSerialize(JsonObject.GetListJsonDicForKey(item, DefsJsonKey.GetUserBattlePlayData.PLAYER_USER_CARD_LIST)[i]);
                _player_User_Card_List.Add(userBattleUserCardModel);
            }

            for (int i = 0; i < JsonObject.GetListJsonDicForKey(item, DefsJsonKey.GetUserBattlePlayData.SUPPORT_USER_CARD_LIST).Count; i++)
            {
                var userBattleUserCardModel = new UserBattleUserCardModel();
                userBattleUserCardModel.DeSerialize(JsonObject.GetListJsonDicForKey(item, DefsJsonKey.GetUserBattlePlayData.SUPPORT_USER_CARD_LIST)[i]);
                _support_User_Card_List.Add(userBattleUserCardModel);
            }

            for (int i = 0; i < JsonObject.GetListJsonDicForKey(item, DefsJsonKey.GetUserBattlePlayData.ENEMY_USER_CARD_LIST).Count; i++)
            {
                var userBattleUserCardModel = new UserBattleUserCardModel();
                userBattleUserCardModel.DeSerialize(JsonObject.GetListJsonDicForKey(item, DefsJsonKey.GetUserBattlePlayData.ENEMY_USER_CARD_LIST)[i]);
                _enemy_User_Card_List.Add(userBattleUserCardModel);
            }

            // Dictionary.Add throws ArgumentException if two master entries share a _card_id,
            // which stops the remaining lists from being parsed.
            for (int i = 0; i < JsonObject.GetListJsonDicForKey(item, DefsJsonKey.GetUserBattlePlayData.CARD_MASTER).Count; i++)
            {
                var userBattleCardMasterModel = new UserBattleCardMasterModel();
                userBattleCardMasterModel.DeSerialize(JsonObject.GetListJsonDicForKey(item, DefsJsonKey.GetUserBattlePlayData.CARD_MASTER)[i]);
                _card_Master.Add(userBattleCardMasterModel._card_id, userBattleCardMasterModel);
            }

            // Characters are appended without a key, so duplicate character ids are all kept and
            // only the first one is ever found by the helpers.
            for (int i = 0; i < JsonObject.GetListJsonDicForKey(item, DefsJsonKey.GetUserBattlePlayData.CHARACTER_MASTER).Count; i++)
            {
                var characterMasterModel = new CharacterMasterModel();
                characterMasterModel.DeSerialize(JsonObject.GetListJsonDicForKey(item, DefsJsonKey.GetUserBattlePlayData.CHARACTER_MASTER)[i]);
                _character_Master.Add(characterMasterModel);
            }

            // Same duplicate rule as the card master: a repeated _skill_id makes Add throw.
            for (int i = 0; i < JsonObject.GetListJsonDicForKey(item, DefsJsonKey.GetUserBattlePlayData.SKILL_MASTER).Count; i++)
            {
                var skillMasterModel = new SkillMasterModel();
                skillMasterModel.DeSerialize(JsonObject.GetListJsonDicForKey(item, DefsJsonKey.GetUserBattlePlayData.SKILL_MASTER)[i]);
                _skill_Master.Add(skillMasterModel._skill_id, skillMasterModel);
            }
        }
    }

    public override Dictionary<string, object> Serialize()
    {
        return null;
    }

    /// <summary>
    /// Picks either the leader skill id or the card skill id from the card's master entry; a
    /// card_id absent from _card_Master throws KeyNotFoundException. For example, with leader skill
    /// 7 and card skill 12 on that card, isLeader true gives 7 and false gives 12.
    /// </summary>
    public int getSkillID(int card_id, bool isLeader)
    {
        if (isLeader)
        {
            return _card_Master[card_id]._leader_skill_id;
        }
        else
        {
            return _card_Master[card_id]._card_skill_id;
        }
    }

    /// <summary>
    /// Takes the first player card's _card_id, looks up its card master entry, reads that entry's
    /// _character_id and scans the character master for the same id, returning its contrail color
    /// or null when none matches. With an empty character master the loop body never runs, so null
    /// comes back without the card lists being touched.
    /// </summary>
    public string getPlayerContrailColor()
    {
        for (int i = 0; i < _character_Master.Count; i++)
        {
            // This chain is evaluated again for every character checked. It throws on the first
            // pass if the player list is empty or the card id is missing from the card master.
            if (_character_Master[i]._chracter_id == _card_Master[_player_User_Card_List[0]._card_id]._character_id)
            {
                return _character_Master[i]._contrail_color;
            }
        }
        return null;
    }

    /// <summary>
    /// Same chain as getPlayerContrailColor, but starting from the first enemy card.
    /// </summary>
    public string getEnemyContrailColor()
    {
        for (int i = 0; i < _character_Master.Count; i++)
        {
            if (_character_Master[i]._chracter_id == _card_Master[_enemy_User_Card_List[0]._card_id]._character_id)
            {
                return _character_Master[i]._contrail_color;
            }
        }
        return null;
    }

    /// <summary>
    /// isPlayer selects which list's first card is resolved. The matching character's left and
    /// right contrail strings are joined with a colon, so left "0.5" and right "-1" give "0.5:-1".
    /// Null is returned when nothing matches.
    /// </summary>
    public string getContrailLocalPosition(bool isPlayer)
    {
        if (isPlayer)
        {
            for (int i = 0; i < _character_Master.Count; i++)
            {
                if (_character_Master[i]._chracter_id == _card_Master[_player_User_Card_List[0]._card_id]._character_id)
                {
                    return _character_Master[i]._contrail_left + ":" + _character_Master[i]._contrail_right;
                }
            }
        }
        else
        {
            for (int i = 0; i < _character_Master.Count; i++)
            {
                if (_character_Master[i]._chracter_id == _card_Master[_enemy_User_Card_List[0]._card_id]._character_id)
                {
                    return _character_Master[i]._contrail_left + ":" + _character_Master[i]._contrail_right;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the matching character's asset url for the first player or enemy card. Unlike the
    /// contrail helpers it falls back to String.Empty rather than null, so a caller that checks for
    /// null will not see a miss.
    /// </summary>
    public string getAssetUrl(bool isPlayer)
    {
        if (isPlayer)
        {
            for (int i = 0; i < _character_Master.Count; i++)
            {
                if (_character_Master[i]._chracter_id == _card_Master[_player_User_Card_List[0]._card_id]._character_id)
                {
                    return _character_Master[i]._chara_asset_url;
                }
            }
        }
        else
        {
            for (int i = 0; i < _character_Master.Count; i++)
            {
                if (_character_Master[i]._chracter_id == _card_Master[_enemy_User_Card_List[0]._card_id]._character_id)
                {
                    return _character_Master[i]._chara_asset_url;
                }
            }
        }
        return String.Empty;
    }
}

/// <summary>
/// Per-battle settings: display strings, a bgm type, damage values as floats, and two nested tables
/// parsed from sub-dictionaries of the config.
/// </summary>
public class UserBattleConfModel : Model
{
    public string _battle_chara_name { get; private set; }

    public string _battle_win_serif { get; private set; }

    public string _battle_lose_serif { get; private set; }

    public string _battle_draw_serif { get; private set; }

    public string _battle_card_img { get; private set; }

    public string _battle_card_bg_img { get; private set; }

    public int _battle_bgm_type { get; private set; }

    public string _battle_player_name { get; private set; }

    public string _battle_enemy_name { get; private set; }

    /// <summary>
    /// Read as double and narrowed to float, so any precision beyond float's is lost; the critical
    /// damage below is handled the same way.
    /// </summary>
    public float _battle_normal_damage { get; private set; }

    public float _battle_critical_damage { get; private set; }

    /// <summary>
    /// Keyed by the three element keys. Each value is itself a table over the same three keys,
    /// which gives a 3×3 grid of float bonuses.
    /// </summary>
    public Dictionary<string, BattleBonusElement> _battle_bonus_element_dic { get; private set; }

    /// <summary>
    /// The normal and friend tables share the same fixed key set, and each key's pair of values
    /// comes from one list in the response.
    /// </summary>
    public Dictionary<string, int> _battle_rarity_support_normal { get; private set; }

    public Dictionary<string, int> _battle_rarity_support_friend { get; private set; }

    public override void DeSerialize(Dictionary<string, object> item)
    {
        if (item != null)
        {
            _battle_chara_name = JsonObject.GetStringForKey(item, DefsJsonKey.GetUserBattlePlayData.BATTLE_CHARA_NAME);
            _battle_win_serif = JsonObject.GetStringForKey(item, DefsJsonKey.GetUserBattlePlayData.BATTLE_WIN_SERIF);
            _battle_lose_serif = JsonObject.GetStringForKey(item, DefsJsonKey.GetUserBattlePlayData.BATTLE_LOSE_SERIF);
            _battle_draw_serif = JsonObject.GetStringForKey(item, DefsJsonKey.GetUserBattlePlayData.BATTLE_DRAW_SERIF);
            _battle_card_img = JsonObject.GetStringForKey(item, DefsJsonKey.GetUserBattlePlayData.BATTLE_CARD_IMG);
            _battle_card_bg_img = JsonObject.GetStringForKey(item, DefsJsonKey.GetUserBattlePlayData.BATTLE_CARD_BG_IMG);
            _battle_bgm_type = JsonObject.GetIntegerForKey(item, DefsJsonKey.GetUserBattlePlayData.BATTLE_BGM_TYPE);
            _battle_player_name = JsonObject.GetStringForKey(item, DefsJsonKey.GetUserBattlePlayData.BATTLE_PLAYER_NAME);
            _battle_enemy_name = JsonObject.GetStringForKey(item, DefsJsonKey.GetUserBattlePlayData.BATTLE_ENEMY_NAME);
            _battle_normal_damage = (float)JsonObject.GetDoubleForKey(item, DefsJsonKey.GetUserBattlePlayData.BATTLE_NORMAL_DAMAGE);
            _battle_critical_damage = (float)JsonObject.GetDoubleForKey(item, DefsJsonKey.GetUserBattlePlayData.BATTLE_CRITICAL_DAMAGE);

            // A new dictionary on every call, so deserializing again replaces the table rather
            // than appending to it.
            _battle_bonus_element_dic = new Dictionary<string, BattleBonusElement>();

            var battleBonusElementFighter = new BattleBonusElement();
            var battleBonusElementSpeeder = new BattleBonusElement();
            var battleBonusElementAllrounder = new BattleBonusElement();
            // The bonus block is fetched once, and each element's sub-dictionary goes to its own
            // BattleBonusElement. If a sub-dictionary is null, that element's own null check
            // leaves its _bonusValueDic null, but it is still added to the outer table.
            var bonusElement = JsonObject.GetJsonDicForKey(item, DefsJsonKey.GetUserBattlePlayData.BATTLE_BONUS_ELEMENT);
            battleBonusElementFighter.DeSerialize(JsonObject.GetJsonDicForKey(bonusElement, DefsJsonKey.GetUserBattlePlayData.ELEMENT_FIGHTER));
            battleBonusElementSpeeder.DeSerialize(JsonObject.GetJsonDicForKey(bonusElement, DefsJsonKey.GetUserBattlePlayData.ELEMENT_SPEEDER));
            battleBonusElementAllrounder.DeSerialize(JsonObject.GetJsonDicForKey(bonusElement, DefsJsonKey.GetUserBattlePlayData.ELEMENT_ALLROUNDER));

            // The outer keys reuse the same constants as the inner keys, so a row and a column are
            // looked up with the same key constant.
            _battle_bonus_element_dic.Add(DefsJsonKey.GetUserBattlePlayData.ELEMENT_FIGHTER, battleBonusElementFighter);
            _battle_bonus_element_dic.Add(DefsJsonKey.GetUserBattlePlayData.ELEMENT_SPEEDER, battleBonusElementSpeeder);
            _battle_bonus_element_dic.Add(DefsJsonKey.GetUserBattlePlayData.ELEMENT_ALLROUNDER, battleBonusElementAllrounder);

            _battle_rarity_support_normal = new Dictionary<string, int>();
            _battle_rarity_support_friend = new Dictionary<string, int>();

            // Each listed key maps to a list whose index 0 feeds the normal table and whose index
            // 1 feeds the friend table. For example, a list [3, 5] under "20" yields normal["20"]
            // = 3 and friend["20"] = 5. A list with fewer than two entries makes the [1] indexer
            // throw.
            var battleRaritySupport = JsonObject.GetJsonDicForKey(item, DefsJsonKey.GetUserBattlePlayData.BATTLE_RARITY_SUPPORT);
            _battle_rarity_support_normal.Add("10", JsonObject.GetListIntegerJsonDicForKey(battleRaritySupport, "10")[0]);
            _battle_rarity_support_friend.Add("10", JsonObject.GetListIntegerJsonDicForKey(battleRaritySupport, "10")[1]);
            _battle_rarity_support_normal.Add("11", JsonObject.GetListIntegerJsonDicForKey(battleRaritySupport, "11")[0]);
            _battle_rarity_support_friend.Add("11", JsonObject.GetListIntegerJsonDicForKey(battleRaritySupport, "11")[1]);
            _battle_rarity_support_normal.Add("20", JsonObject.GetListIntegerJsonDicForKey(battleRaritySupport, "20")[0]);
            _battle_rarity_support_friend.Add("20", JsonObject.GetListIntegerJsonDicForKey(battleRaritySupport, "20")[1]);
            _battle_rarity_support_normal.Add("21", JsonObject.GetListIntegerJsonDicForKey(battleRaritySupport, "21")[0]);
            _battle_rarity_support_friend.Add("21", JsonObject.GetListIntegerJsonDicForKey(battleRaritySupport, "21")[1]);
            _battle_rarity_support_normal.Add("30", JsonObject.GetListIntegerJsonDicForKey(battleRaritySupport, "30")[0]);
            _battle_rarity_support_friend.Add("30", JsonObject.GetListIntegerJsonDicForKey(battleRaritySupport, "30")[1]);
            _battle_rarity_support_normal.Add("31", JsonObject.GetListIntegerJsonDicForKey(battleRaritySupport, "31")[0]);
            _battle_rarity_support_friend.Add("31", JsonObject.GetListIntegerJsonDicForKey(battleRaritySupport, "31")[1]);
            _battle_rarity_support_normal.Add("40", JsonObject.GetListIntegerJsonDicForKey(battleRaritySupport, "40")[0]);
            _battle_rarity_support_friend.Add("40", JsonObject.GetListIntegerJsonDicForKey(battleRaritySupport, "40")[1]);
            _battle_rarity_support_normal.Add("41", JsonObject.GetListIntegerJsonDicForKey(battleRaritySupport, "41")[0]);
            _battle_rarity_support_friend.Add("41", JsonObject.GetListIntegerJsonDicForKey(battleRaritySupport, "41")[1]);
            _battle_rarity_support_normal.Add("50", JsonObject.GetListIntegerJsonDicForKey(battleRaritySupport, "50")[0]);
            _battle_rarity_support_friend.Add("50", JsonObject.GetListIntegerJsonDicForKey(battleRaritySupport, "50")[1]);
        }
    }

    public override Dictionary<string, object> Serialize()
    {
        return null;
    }
}

/// <summary>
/// One row of the element bonus grid: a float value for each of the three element keys, read as
/// double and narrowed.
/// </summary>
public class BattleBonusElement : Model
{
    public Dictionary<string, float> _bonusValueDic { get; private set; }

    public override void DeSerialize(Dictionary<string, object> item)
    {
        if (item != null)
        {
            // Created only for a non-null input. Otherwise the property stays null, and indexing
            // it throws NullReferenceException.
            _bonusValueDic = new Dictionary<string, float>();
            _bonusValueDic.Add(DefsJsonKey.GetUserBattlePlayData.ELEMENT_FIGHTER, (float)JsonObject.GetDoubleForKey(item, DefsJsonKey.GetUserBattlePlayData.ELEMENT_FIGHTER));
            _bonusValueDic.Add(DefsJsonKey.GetUserBattlePlayData.ELEMENT_SPEEDER, (float)JsonObject.GetDoubleForKey(item, DefsJsonKey.GetUserBattlePlayData.ELEMENT_SPEEDER));
            _bonusValueDic.Add(DefsJsonKey.GetUserBattlePlayData.ELEMENT_ALLROUNDER, (float)JsonObject.GetDoubleForKey(item, DefsJsonKey.GetUserBattlePlayData.ELEMENT_ALLROUNDER));
        }
    }

    public override Dictionary<string, object> Serialize()
    {
        return null;
    }
}

/// <summary>
/// One card as placed in a battle: its master card id, level, skill level, limit-break count and
/// added-stat counts, plus two optional fields.
/// </summary>
public class UserBattleUserCardModel : Model
{
    public int _user_card_id { get; private set; }

    public int _card_id { get; private set; }

    public int _level { get; private set; }

    public int _card_skill_level { get; private set; }

    public int _limit_break_cnt { get; private set; }

    public int _add_hp_cnt { get; private set; }

    public int _add_at_cnt { get; private set; }

    public int _add_df_cnt { get; private set; }

    public int _def_order { get; private set; }

    public bool _friend_flg { get; private set; }

    public override void DeSerialize(Dictionary<string, object> item)
    {
        if (item != null)
        {
            _user_card_id = JsonObject.GetIntegerForKey(item, DefsJsonKey.GetUserBattlePlayData.USER_CARD_ID);
            _card_id = JsonObject.GetIntegerForKey(item, DefsJsonKey.GetUserBattlePlayData.CARD_ID);
            _level = JsonObject.GetIntegerForKey(item, DefsJsonKey.GetUserBattlePlayData.LEVEL);
            _card_skill_level = JsonObject.GetIntegerForKey(item, DefsJsonKey.GetUserBattlePlayData.CARD_SKILL_LEVEL);
            _limit_break_cnt = JsonObject.GetIntegerForKey(item, DefsJsonKey.GetUserBattlePlayData.LIMIT_BREAK_CNT);
            _add_hp_cnt = JsonObject.GetIntegerForKey(item, DefsJsonKey.GetUserBattlePlayData.ADD_HP_CNT);
            _add_at_cnt = JsonObject.GetIntegerForKey(item, DefsJsonKey.GetUserBattlePlayData.ADD_AT_CNT);
            _add_df_cnt = JsonObject.GetIntegerForKey(item, DefsJsonKey.GetUserBattlePlayData.ADD_DF_CNT);
            // The def order and friend flag are read only when their keys exist; otherwise they
            // keep the defaults 0 and false. GetUserBattlePlayDataModel creates a new instance per
            // entry, so no stale value carries over.
            if (item.ContainsKey(DefsJsonKey.GetUserBattlePlayData.DEF_ORDER))
            {
                _def_order = JsonObject.GetIntegerForKey(item, DefsJsonKey.GetUserBattlePlayData.DEF_ORDER);
            }
            if (item.ContainsKey(DefsJsonKey.GetUserBattlePlayData.FRIEND_FLG))
            {
                _friend_flg = JsonObject.GetBooleanForKey(item, DefsJsonKey.GetUserBattlePlayData.FRIEND_FLG);
            }
        }
    }

    public override Dictionary<string, object> Serialize()
    {
        return null;
    }
}

/// <summary>
/// A static card definition: rarity, element, trend/def/max values for hp, attack, defense and
/// recovery, a critical value, two skill ids, and the character id that links to
/// CharacterMasterModel.
/// </summary>
public class UserBattleCardMasterModel : Model
{
    /// <summary>
    /// Used as the key in GetUserBattlePlayDataModel._card_Master, so it must be unique within one
    /// response or Add throws.
    /// </summary>
    public int _card_id { get; private set; }

    public int _rarity { get; private set; }

    public int _element { get; private set; }

    public int _hp_trend { get; private set; }

    public int _hp_def { get; private set; }

    public int _hp_max { get; private set; }

    public int _attack_trend { get; private set; }

    public int _attack_def { get; private set; }

    public int _attack_max { get; private set; }

    public int _defense_trend { get; private set; }

    public int _defense_def { get; private set; }

    public int _defense_max { get; private set; }

    public int _recovery_trend { get; private set; }

    public int _recovery_def { get; private set; }

    public int _recovery_max { get; private set; }

    public int _critical_per { get; private set; }

    /// <summary>
    /// The two skill ids are what getSkillID returns, depending on its isLeader flag.
    /// </summary>
    public int _leader_skill_id { get; private set; }

    public int _card_skill_id { get; private set; }

    /// <summary>
    /// The join key to CharacterMasterModel._chracter_id in the contrail and asset lookups.
    /// </summary>
    public int _character_id { get; private set; }

    public string _card_asset_url { get; private set; }

    public string _card_img_path { get; private set; }

    public override void DeSerialize(Dictionary<string, object> item)
    {
        if (item != null)
        {
            _card_id = JsonObject.GetIntegerForKey(item, DefsJsonKey.GetUserBattlePlayData.CARD_ID);
            _rarity = JsonObject.GetIntegerForKey(item, DefsJsonKey.GetUserBattlePlayData.RARITY);
            _element = JsonObject.GetIntegerForKey(item, DefsJsonKey.GetUserBattlePlayData.ELEMENT);
            _hp_trend = JsonObject.GetIntegerForKey(item, DefsJsonKey.GetUserBattlePlayData.HP_TREND);
            _hp_def = JsonObject.GetIntegerForKey(item, DefsJsonKey.GetUserBattlePlayData.HP_DEF);
            _hp_max = JsonObject.GetIntegerForKey(item, DefsJsonKey.GetUserBattlePlayData.HP_MAX);
            _attack_trend = JsonObject.GetIntegerForKey(item, DefsJsonKey.GetUserBattlePlayData.ATTACK_TREND);
            _attack_def = JsonObject.GetIntegerForKey(item, DefsJsonKey.GetUserBattlePlayData.ATTACK_DEF);
            _attack_max = JsonObject.GetIntegerForKey(item, DefsJsonKey.GetUserBattlePlayData.ATTACK_MAX);
            _defense_trend = JsonObject.GetIntegerForKey(item, DefsJsonKey.GetUserBattlePlayData.DEFENSE_TREND);
            _defense_def = JsonObject.GetIntegerForKey(item, DefsJsonKey.GetUserBattlePlayData.DEFENSE_DEF);
            _defense_max = JsonObject.GetIntegerForKey(item, DefsJsonKey.GetUserBattlePlayData.DEFENSE_MAX);
            _recovery_trend = JsonObject.GetIntegerForKey(item, DefsJsonKey.GetUserBattlePlayData.RECOVERY_TREND);
            _recovery_def = JsonObject.GetIntegerForKey(item, DefsJsonKey.GetUserBattlePlayData.RECOVERY_DEF);
            _recovery_max = JsonObject.GetIntegerForKey(item, DefsJsonKey.GetUserBattlePlayData.RECOVERY_MAX);
            _critical_per = JsonObject.GetIntegerForKey(item, DefsJsonKey.GetUserBattlePlayData.CRITICAL_DEF);
            _leader_skill_id = JsonObject.GetIntegerForKey(item, DefsJsonKey.GetUserBattlePlayData.LEADER_SKILL_ID);
            _card_skill_id = JsonObject.GetIntegerForKey(item, DefsJsonKey.GetUserBattlePlayData.CARD_SKILL_ID);
            _character_id = JsonObject.GetIntegerForKey(item, DefsJsonKey.GetUserBattlePlayData.CHARACTER_ID);
            _card_asset_url = JsonObject.GetStringForKey(item, DefsJsonKey.GetUserBattlePlayData.CARD_ASSET_URL);
            _card_img_path = JsonObject.GetStringForKey(item, DefsJsonKey.GetUserBattlePlayData.CARD_IMG_PATH);
        }
    }

    public override Dictionary<string, object> Serialize()
    {
        return null;
    }
}

/// <summary>
/// Per-character display data. The contrail left and right values stay strings and are only
/// concatenated by getContrailLocalPosition.
/// </summary>
public class CharacterMasterModel : Model
{
    /// <summary>
    /// Read from the same CHARACTER_ID key as the card master's _character_id, which is what makes
    /// the join in the lookup helpers line up.
    /// </summary>
    public int _chracter_id { get; private set; }

    public string _contrail_color { get; private set; }

    public string _contrail_left { get; private set; }

    public string _contrail_right { get; private set; }

    public string _chara_asset_url { get; private set; }

    public override void DeSerialize(Dictionary<string, object> item)
    {
        if (item != null)
        {
            _chracter_id = JsonObject.GetIntegerForKey(item, DefsJsonKey.GetUserBattlePlayData.CHARACTER_ID);
            _contrail_color = JsonObject.GetStringForKey(item, DefsJsonKey.GetUserBattlePlayData.CONTRAIL_COLOR);
            _contrail_left = JsonObject.GetStringForKey(item, DefsJsonKey.GetUserBattlePlayData.CONTRAIL_LEFT);
            _contrail_right = JsonObject.GetStringForKey(item, DefsJsonKey.GetUserBattlePlayData.CONTRAIL_RIGHT);
            _chara_asset_url = JsonObject.GetStringForKey(item, DefsJsonKey.GetUserBattlePlayData.CHARA_ASSET_URL);
        }
    }

    public override Dictionary<string, object> Serialize()
    {
        return null;
    }
}

/// <summary>
/// A skill with its list of actions; _skill_id is its key in _skill_Master.
/// </summary>
public class SkillMasterModel : Model
{
    public int _skill_id { get; private set; }

    public string _skill_type { get; private set; }

    public string _skill_name { get; private set; }

    public int _level_max { get; private set; }

    public List<SkillActionMaster> _skill_action_master { get; private set; }

    public override void DeSerialize(Dictionary<string, object> item)
    {
        if (item != null)
        {
            // The action list is created before the fields are read, so it is non-null after any
            // non-null parse, even when the skill has no actions.
            _skill_action_master = new List<SkillActionMaster>();

            _skill_id = JsonObject.GetIntegerForKey(item, DefsJsonKey.GetUserBattlePlayData.SKILL_ID);
            _skill_type = JsonObject.GetStringForKey(item, DefsJsonKey.GetUserBattlePlayData.SKILL_TYPE);
            _skill_name = JsonObject.GetStringForKey(item, DefsJsonKey.GetUserBattlePlayData.SKILL_NAME);
            _level_max = JsonObject.GetIntegerForKey(item, DefsJsonKey.GetUserBattlePlayData.LEVEL_MAX);

            // Actions are appended in response order; each action's _sort_num is stored but
            // nothing here reorders by it.
            var ski_list = JsonObject.GetListJsonDicForKey(item, DefsJsonKey.GetUserBattlePlayData.SKILL_ACTION_MASTER);
            {
                for (int i = 0; i < ski_list.Count; i++)
                {
                    var skillActionMaster = new SkillActionMaster();
                    skillActionMaster.DeSerialize(ski_list[i]);
                    _skill_action_master.Add(skillActionMaster);
                }
            }
        }
    }

    public override Dictionary<string, object> Serialize()
    {
        return null;
    }
}

/// <summary>
/// One action of a skill: direction and target character, element, action and calculation types
/// with a float value, timing, repeat count and a condition triple. All are stored exactly as read,
/// with no range checks.
/// </summary>
public class SkillActionMaster : Model
{
    public int _skill_id { get; private set; }

    public int _sort_num { get; private set; }

    public int _direction { get; private set; }

    public int _direction_chara_id { get; private set; }

    public int _element { get; private set; }

    public int _action_type { get; private set; }

    public int _calculate_type { get; private set; }

    public float _calculate_value { get; private set; }

    public int _execute_timing { get; private set; }

    public int _execute_cnt { get; private set; }

    public int _condition_type { get; private set; }

    public int _condition_detail { get; private set; }

    public int _condition_value { get; private set; }

    public override void DeSerialize(Dictionary<string, object> item)
    {
        if (item != null)
        {
            _skill_id = JsonObject.GetIntegerForKey(item, DefsJsonKey.GetUserBattlePlayData.SKILL_ID);
            _sort_num = JsonObject.GetIntegerForKey(item, DefsJsonKey.GetUserBattlePlayData.SORT_NUM);
            _direction = JsonObject.GetIntegerForKey(item, DefsJsonKey.GetUserBattlePlayData.DIRECTION);
            _direction_chara_id = JsonObject.GetIntegerForKey(item, DefsJsonKey.GetUserBattlePlayData.DIRECTION_CHARA_ID);
            _element = JsonObject.GetIntegerForKey(item, DefsJsonKey.GetUserBattlePlayData.ELEMENT);
            _action_type = JsonObject.GetIntegerForKey(item, DefsJsonKey.GetUserBattlePlayData.ACTION_TYPE);
            _calculate_type = JsonObject.GetIntegerForKey(item, DefsJsonKey.GetUserBattlePlayData.CALCULATE_TYPE);
            // The only fractional field here; it is read as double and narrowed to float.
            _calculate_value = (float)JsonObject.GetDoubleForKey(item, DefsJsonKey.GetUserBattlePlayData.CALCULATE_VALUE);
            _execute_timing = JsonObject.GetIntegerForKey(item, DefsJsonKey.GetUserBattlePlayData.EXECUTE_TIMING);
            _execute_cnt = JsonObject.GetIntegerForKey(item, DefsJsonKey.GetUserBattlePlayData.EXECUTE_CNT);
            _condition_type = JsonObject.GetIntegerForKey(item, DefsJsonKey.GetUserBattlePlayData.CONDITION_TYPE);
            _condition_detail = JsonObject.GetIntegerForKey(item, DefsJsonKey.GetUserBattlePlayData.CONDITION_DETAIL);
            _condition_value = JsonObject.GetIntegerForKey(item, DefsJsonKey.GetUserBattlePlayData.CONDITION_VALUE);
        }
    }

    public override Dictionary<string, object> Serialize()
    {
        return null;
    }
}
