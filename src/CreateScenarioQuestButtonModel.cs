/*
 * Holds a story chapter button's id, label, quest name, unread count and action names, read from
 * JSON by DeSerialize.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// シナリオ選択画面に置くストーリーボタンモデルクラス
/// </summary>
public class CreateScenarioQuestButtonModel : Model
{
	public int _id {
		get;
		private set;
	}

	public string _storyName {
		get;
		private set;
	}

	public string _questName {
		get;
		private set;
	}

	public int _unreadCount{
		get;
		private set;
	}

	public List<string> _actionNameList {
		get;
		private set;
	}

	public override void DeSerialize (Dictionary<string, object> jsonObj)
	{
		_id = JsonObject.GetIntegerForKey (jsonObj, DefsJsonKey.Scenario.Quest.ID);
		// Builds the chapter label from the id, so id 3 gives "第3章".
		_storyName = "第" + _id + "章";
		_questName = JsonObject.GetStringForKey (jsonObj, DefsJsonKey.Scenario.Quest.QUEST_NAME);
		_unreadCount = JsonObject.GetIntegerForKey (jsonObj, DefsJsonKey.Scenario.characterSelect.UNREAD_COUNT);
		// Without the key the list stays null and no handler is bound.
		if (jsonObj.ContainsKey ("action")) {
			var list = jsonObj ["action"] as List<string>;
			_actionNameList = new List<string> ();
			foreach (var val in list) {
				_actionNameList.Add (val);
			}
		}
	}

	/// <summary>
	/// Returns an empty dictionary after logging a message.
	/// </summary>
	public override Dictionary<string, object> Serialize ()
	{
		var dic = new Dictionary<string, object> ();
		Lg.d ("現在使われておりません");
		return dic;
	}
}
