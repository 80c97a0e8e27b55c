/*
 * Holds one raid battle entry read from a JSON dictionary under fixed string keys: title, id, boss
 * level, status, battle type, boss name, end time and discovery id. An optional "action" name list
 * is copied into a new list. The access time is not read from JSON. It has a public setter and
 * must be set before CreateRivalNode parses it together with the end time to show the time left.
 */
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class CreateRivalNodeModel : Model
{
    // レイド討伐クエスト名
    public string _raid_battle_title {get; private set;}
    
    // レイド討伐クエストキー
    public int _raid_battle_id {get; private set;}

    // レイド討伐ボスのレベル
    public int _raid_boss_level {get; private set;}

    // レイド討伐クエストチェック状況
    public int _status {get; private set;}

    // 挑戦施設：討伐対象種類Mid
    public int _raid_battle_type {get; private set;}

    // 討伐ボス名前
    public string _raid_boss_name {get; private set;}

    // 挑戦対象の終了時刻
    public string _end_raid_time {get; private set;}

    // 発見場所Mid
    public int _discovery_mid {get; private set;}

    // アクセス時間
    public string _accsess_time {get; set;}

    /// <summary>
    /// アクションリスト
    /// </summary>
    public List<string> _actionNameList {get; private set;}

    public override void DeSerialize(Dictionary<string, object> jsonObj)
    {
        _raid_battle_title = JsonObject.GetStringForKey(jsonObj, "raid_battle_title");
        _raid_battle_id = JsonObject.GetIntegerForKey(jsonObj, "raid_battle_id");
        _raid_boss_level = JsonObject.GetIntegerForKey(jsonObj, "raid_boss_level");
        _status = JsonObject.GetIntegerForKey(jsonObj, "status");
        _raid_battle_type = JsonObject.GetIntegerForKey(jsonObj, "raid_battle_type");
        _raid_boss_name = JsonObject.GetStringForKey(jsonObj, "raid_boss_name");
        _end_raid_time = JsonObject.GetStringForKey(jsonObj, "end_raid_time");
        _discovery_mid = JsonObject.GetIntegerForKey(jsonObj, "discovery_mid");

        if (jsonObj.ContainsKey("action"))
        {
            List<string> actionList = jsonObj["action"] as List<string>;
            // Left null when the "action" key is missing, and CreateRivalNode checks for null
            // before it matches actions.
            _actionNameList = new List<string>();

            foreach (string name in actionList)
            {
                _actionNameList.Add(name);
            }
        }
    }

    public override Dictionary<string, object> Serialize()
    {
        Dictionary<string, object> jsonObj = new Dictionary<string, object>();

        Lg.d("現在使われておりません");
        return jsonObj;
    }
}
