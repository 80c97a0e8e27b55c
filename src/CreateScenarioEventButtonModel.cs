/*
 * Holds an event button's id, banner path and title read from JSON, plus the action names its
 * button binds to handlers.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// イベントボタンモデルクラス
/// </summary>
public class CreateScenarioEventButtonModel : Model
{
	public int _id {
		get;
		private set;
	}

	public string _imagePath {
		get;
		private set;
	}

	public string _eventTitle {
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
		// The button uses this path both to load the texture and then to look up the sprite.
		_imagePath = JsonObject.GetStringForKey (jsonObj, DefsJsonKey.Scenario.Event.BANNER_URL);
		_eventTitle = JsonObject.GetStringForKey (jsonObj, DefsJsonKey.Scenario.Event.EVENT_TITLE);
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
