/*
 * Turns one player entry from a competition list into read-only properties. User fields come from
 * the top level of the JSON and leader card fields from its nested leader_card object. The leader
 * skill's name and explanation are looked up in cached card and skill master data. Equipment
 * rarity and asset URL come from the equipment master when the leader card carries an equipment
 * object. DeSerialize must run before any property is read, and CreateCompetitionPlayerNode then
 * reads these properties to fill its thumbnails, texts and click callbacks.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Modelレイヤ ロジックが住むところ　JSONの構造の直下にあるparamに近づける。
/// V層から入ってきたオブジェクトの各変数がGet/Setできる。
/// 各V層の要素が必要とするプロパティを持ち、計算、正規化をして、提供する。
/// </summary>
public class CreateCompetitionPlayerNodeModel : Model
{
    //ユーザ情報
    public int _mid { get; private set; }
    public int _level { get; private set; }
    public int _cardId { get; private set; }
    public int _userCardId { get; private set; }
    public int _cardLevel { get; private set; }
    public int _limitBreakCount { get; private set; }
    public int _skillId { get; private set; }
    /// <summary>
    /// _skillName and _skillEffect come from the skill master row, not from the incoming JSON.
    /// </summary>
    public string _skillName { get; private set; }
    public string _skillEffect { get; private set; }

    public string _name { get; private set; }
    public int _rank { get; private set; }

    //装備
    public int _equipmentId { get; private set; }
    public int _equipmentRarity { get; private set; }
    public string _equipmentAssetUrl { get; private set; }
    public int _equipLimitBreakCount { get; private set; }
    public int _userEquipmentId { get; private set; }
    public int _equipmentLevel { get; private set; }
    /// <summary>
    /// The raw equipment object nested in leader_card, kept whole so the view can build equipment
    /// thumbnail info from it; null when leader_card has no equipment entry.
    /// </summary>
    public Dictionary<string,object> _userEquipData { get; private set; }

     /// <summary>
     /// アクションリスト
     /// </summary>
     public List<string> _actionNameList { get; private set; }

    /// <summary>
    /// デシリアライズ処理
    /// F層から受けたjsonObjを各々の変数へ格納する。
    /// </summary>
    /// <returns></returns>
    public override void DeSerialize(Dictionary<string, object> jsonObj)
    {
        

        _mid = JsonObject.GetIntegerForKey(jsonObj, "mid");
        _level = JsonObject.GetIntegerForKey(jsonObj, "level");
        _name = JsonObject.GetStringForKey(jsonObj, "name");
        _rank = JsonObject.GetIntegerForKey(jsonObj, "rank_id");

        // Each leader card field is read from the same nested leader_card object, which each of
        // the four reads fetches separately.
        _userCardId = JsonObject.GetIntegerForKey(
               JsonObject.GetJsonDicForKey(jsonObj, "leader_card"),
                   DefsJsonKey.UserCard.USER_CARD_ID
            );
        _cardId = JsonObject.GetIntegerForKey(
            JsonObject.GetJsonDicForKey(jsonObj, "leader_card"),
                DefsJsonKey.Card.ID
            );
        _cardLevel = JsonObject.GetIntegerForKey(
            JsonObject.GetJsonDicForKey(jsonObj, "leader_card"),
                DefsJsonKey.UserCard.LEVEL
            );


        _limitBreakCount = JsonObject.GetIntegerForKey(
            JsonObject.GetJsonDicForKey(jsonObj, "leader_card"),
                DefsJsonKey.UserCard.LIMIT_BREAK_CNT
            );
        // This must follow the _cardId assignment: the leader skill id comes from the card master
        // row for that card, and that skill id in turn picks the skill master row further down.
        _skillId = JsonObject.GetIntegerForKey(
            CacheMasterDataManager.getCardMasterByPrimaryKey(_cardId),
                DefsJsonKey.Card.LEADER_SKILL_ID
            );
        _userEquipData = JsonObject.GetJsonDicForKey(JsonObject.GetJsonDicForKey(jsonObj, "leader_card"), "equipment");
        // Level, rarity and asset URL come from the equipment master row for equipment_id, while
        // the limit break count comes from the user's own equipment data.
        if (_userEquipData != null)
        {
            _equipmentId = JsonObject.GetIntegerForKey(_userEquipData, "equipment_id");
            Dictionary<string, object> dic = CacheMasterDataManager.getEquipmentMasterByPrimaryKey(_equipmentId);
            _equipmentLevel = JsonObject.GetIntegerForKey(dic, "level");
            _equipmentRarity = JsonObject.GetIntegerForKey(dic, "rarity");
            _equipmentAssetUrl = JsonObject.GetStringForKey(dic, "equipment_asset_url");
            _equipLimitBreakCount = JsonObject.GetIntegerForKey(
            _userEquipData,
                "limit_break_cnt"
            );
        }
        else
        {
            // Without equipment, the id and counts fall back to 0 and the URL to an empty string;
            // the view treats an _equipmentId of 0 as no equipment and shows card stats alone.
            _equipmentId = 0;
            _equipmentRarity = 0;
            _equipmentAssetUrl = string.Empty;
            _equipLimitBreakCount = 0;
        }




        // When no skill master row exists for _skillId, the fixed no-skill name and explanation
        // strings are used instead.
        Dictionary<string, object> skillMaster = CacheMasterDataManager.getSkillMasterByPrimaryKey(_skillId);
        if (skillMaster != null)
        {
            _skillName = JsonObject.GetStringForKey(
                skillMaster, DefsJsonKey.Skill.NAME);
            _skillEffect = JsonObject.GetStringForKey(
                skillMaster, DefsJsonKey.Skill.EXPLANATION);
        }
        else
        {
            _skillName = DefsStr.Skill.NONE_SKILL_NAME;
            _skillEffect = DefsStr.Skill.NONE_SKILL_EXPLANATION;

        }

        // The action names are copied into a new list; if the key is absent, _actionNameList is
        // left untouched and the view binds no callbacks.
        if (jsonObj.ContainsKey("action"))
        {
            List<string> actionNameList = jsonObj["action"] as List<string>;
            _actionNameList = new List<string>();
            foreach (string ja in actionNameList)
            {
                _actionNameList.Add(ja);
            }
        }
    }

    /// <summary>
    /// シリアライズ処理
    /// プロパティをF層へ受け渡すためのjsonObjへ変換して返す。
    /// </summary>
    public override Dictionary<string, object> Serialize()
    {
        Dictionary<string, object> serializeObj = new Dictionary<string, object>();
        // Returns an empty dictionary after a debug log; no property is written into it.
        Lg.d("現在使われておりません");
        return serializeObj;
    }


}
