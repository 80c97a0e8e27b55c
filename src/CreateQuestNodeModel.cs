/*
 * Holds one quest entry read from a JSON dictionary. DeSerialize copies the id, two name strings
 * and the status through the JsonObject helpers. It takes the stage list only when its key is
 * present. It copies the names under "action" into a new list.
 */
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class CreateQuestNodeModel : Model
{
    //クエスト名（キー）
    public int _id { get; private set;}

    //クエスト名（ディスプレイ用）
    public string _questNameSerial {get; private set;}
    public string _questName {get; private set;}

    //ステータス
    public int _status {get; private set;}

    /// <summary>
    /// Starts as an empty list, so when the JSON has no stage list key this empty list stays in
    /// place instead of null.
    /// </summary>
    public List<object> _stageList = new List<object>();

    /// <summary>
    /// アクションリスト
    /// </summary>
    public List<string> _actionNameList {get; private set;}


    public override void DeSerialize(Dictionary<string, object> jsonObj)
    {
        _questNameSerial = JsonObject.GetStringForKey(jsonObj, DefsJsonKey.GetQuestList.QuestList.QUEST_NAME_SERIAL);
        _questName = JsonObject.GetStringForKey(jsonObj, DefsJsonKey.GetQuestList.QuestList.QUEST_NAME);
        _id = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.GetQuestList.QuestList.ID);
        _status = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.GetQuestList.QuestList.STATUS);

        if (jsonObj.ContainsKey(DefsJsonKey.GetQuestList.QuestList.STAGE_LIST))
        {
            _stageList = jsonObj[DefsJsonKey.GetQuestList.QuestList.STAGE_LIST] as List<object>;
        }

        if (jsonObj.ContainsKey("action"))
        {
            List<string> actionList = jsonObj["action"] as List<string>;
            // A fresh list is made on each DeSerialize, so the model keeps its own copy of the
            // names; with no "action" key _actionNameList stays null.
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

        return jsonObj;
    }
}
