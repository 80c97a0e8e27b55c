/*
 * Holds the title and action names for a data takeover input field, read from JSON by DeSerialize
 * and consumed by CreateDataTakeoverInputField.create.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Modelレイヤ ロジックが住むところ　JSONの構造の直下にあるparamに近づける。
/// V層から入ってきたオブジェクトの各変数がGet/Setできる。
/// 各V層の要素が必要とするプロパティを持ち、計算、正規化をして、提供する。
/// </summary>
public class CreateDataTakeoverInputFieldModel : Model
{
    public string _title { get; private set; }
    public List<string> _actionNameList { get; private set; }
    /// <summary>
    /// デシリアライズ処理
    /// F層から受けたjsonObjを各々の変数へ格納する。
    /// </summary>
    /// <returns></returns>
    public override void DeSerialize(Dictionary<string, object> jsonObj)
    {
        _title = JsonObject.GetStringForKey(jsonObj, "title");

        // The action names are copied into a new list; without the key, _actionNameList stays as
        // it was, and the view then binds no callbacks.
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
        Lg.d("現在使われておりません");
        return serializeObj;
    }


}
