/*
 * Parses the headline title and the optional list of action method names for
 * CreateNoticeDetailHeadline; Serialize only logs and returns an empty dictionary.
 */
using UnityEngine;
using System.Collections.Generic;
using Torrenia.Fc;
using UnityEngine.Events;
//詳細画面のヘッドラインを作成
public class CreateNoticeDetailHeadlineModel : Model
{
    public string _title { get; private set; }

    public List<string> _actionNameList { get; private set; }

    public override void DeSerialize(Dictionary<string, object> jsonObj)
    {
        _title = JsonObject.GetStringForKey(jsonObj, "title");
        // The names are copied into a new list; with no "action" key the list stays null and the
        // headline gets no actions.
        if (jsonObj.ContainsKey("action"))
        {
            var actionList = jsonObj["action"] as List<string>;

            _actionNameList = new List<string>();
            foreach (var action in actionList)
            {
                _actionNameList.Add(action);
            }
        }
    }

    public override Dictionary<string, object> Serialize()
    {
        Dictionary<string, object> _returnData = new Dictionary<string, object>();
        Lg.d("現在使われておりません");
        return _returnData;
    }
}
