/*
 * Holds the data for an icon button. DeSerialize reads the image name, label text and target
 * scene. It copies the action name list only when the "action" key exists; without it,
 * _actionNameList stays null, and the view treats null as having no actions. Serialize logs and
 * returns an empty dictionary.
 */
using UnityEngine;
using System.Collections.Generic;

public class CreateIconButtonModel : Model
{
	// プロパティ
	public string _imageName { get; private set; }	
	public string _text { get; private set; }
	public List<string> _actionNameList { get; private set; }

	/// <summary>
	/// プロパティ
	/// 次の遷移するシーン
	/// </summary>
	public SceneManager.Scenes _nextScene { get; private set; }

	/// <summary>
	/// モデルをセットアップする
	/// </summary>
	/// <param name="jsonObj">JSONオブジェクト</param>
	public override void DeSerialize(Dictionary<string, object> jsonObj)
	{
		// プロパティ設定
		_imageName = JsonObject.GetStringForKey(jsonObj, "image");	
		_text = JsonObject.GetStringForKey(jsonObj, "text");	
		_nextScene = SceneManager.getScene(JsonObject.GetStringForKey(jsonObj, "scene"));

		// アクション
		if (jsonObj.ContainsKey("action"))
		{
			// 文字列リストを保存
			List<string> stList = jsonObj["action"] as List<string>;
			// Copying into a new list keeps later changes to the source dictionary's list out of
			// the model.
			_actionNameList = new List<string>();

			// アクションリストを生成
			foreach(string stName in stList)
			{
				// 名前分だけ格納
				_actionNameList.Add(stName);
			}
		}
	}

	/// <summary>
	/// JSONオブジェクトを作成して返す
	/// </summary>
	/// <returns>JSONオブジェクト</returns>
	public override Dictionary<string, object> Serialize()
	{
		// JSONオブジェクトを返す
		Dictionary<string, object> jsonObj = new Dictionary<string, object>();
		// Nothing is written back; the dictionary is always empty.
		Lg.d("現在使われておりません");
		return jsonObj;
	}
}
