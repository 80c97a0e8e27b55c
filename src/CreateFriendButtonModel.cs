/*
 * Holds a friend button's image name, label, target scene, friend count text and action names, all
 * read from JSON for CreateFriendButton.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Modelレイヤ ロジックが住むところ　JSONの構造の直下にあるparamに近づける。
/// V層から入ってきたオブジェクトの各変数がGet/Setできる。
/// 各V層の要素が必要とするプロパティを持ち、計算、正規化をして、提供する。
/// </summary>
public class CreateFriendButtonModel : Model
{
    public string _imageName { get; private set; }
    public string _text { get; private set; }
    public List<string> _actionNameList { get; private set; }


    public SceneManager.Scenes _nextScene { get; private set; }
    public string _friendText { get; private set; }

    /// <summary>
    /// デシリアライズ処理
    /// F層から受けたjsonObjを各々の変数へ格納する。
    /// </summary>
    /// <returns></returns>
    public override void DeSerialize(Dictionary<string, object> jsonObj)
    {
        
        
        _imageName = JsonObject.GetStringForKey(jsonObj, "image");
        _text = JsonObject.GetStringForKey(jsonObj, "text");
        // The scene name string is turned into a scene value by SceneManager.getScene.
        _nextScene = SceneManager.getScene(JsonObject.GetStringForKey(jsonObj, "scene"));
        // The count is kept as a string, and the button parses it as an integer.
        _friendText = JsonObject.GetStringForKey(jsonObj, "friendtext");

        // The action names are copied into a new list; without the key, _actionNameList stays as
        // it was, and the button binds no callbacks.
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
