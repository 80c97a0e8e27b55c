/*
 * Reads the list of action method names under the "action" key of parsed JSON for
 * CreateNameInputField; Serialize only logs a message and returns an empty dictionary.
 */
using UnityEngine;
using System.Collections.Generic;
using Torrenia.Fc;

public class CreateNameInputFieldModel : Model
{
    public List<string> _actionNameList { get; private set; }
    public override void DeSerialize(Dictionary<string, object> jsonObj)
    {
       // When the key is absent _actionNameList stays null, which create treats as no actions.
       if(jsonObj.ContainsKey("action")){
            var actionList = jsonObj["action"] as List<string>;

            _actionNameList = new List<string>();
            foreach(var action in actionList){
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
