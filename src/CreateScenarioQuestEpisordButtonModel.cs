/*
 * Holds a story episode's data from JSON. The subject (from STAGE_NAME_SERIAL) and the stage name
 * come from the top level. The scenario number, resource directory and URL come from the first
 * quest scenario info entry.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// ストーリーエピソードボタンモデルクラス
/// </summary>
public class CreateScenarioQuestEpisordButtonModel : Model
{
	public int _scenarioNo {
		get;
		private set;
	}

	public int _id {
		get;
		private set;
	}

	public string _subject {
		get;
		private set;
	}

	public string _stageName {
		get;
		private set;
	}

	public bool _restrictedFlg {
		get;
		private set;
	}

	public string _resourcesDir {
		get;
		private set;
	}

	public string _scenarioUrl {
		get;
		private set;
	}

	public List<string> _actionNameList {
		get;
		private set;
	}

	public override void DeSerialize (Dictionary<string, object> jsonObj)
	{
		_scenarioNo = JsonObject.GetIntegerForKey (jsonObj, DefsJsonKey.Scenario.SelectButton.SCENARIO_NUMBER);
		_id = JsonObject.GetIntegerForKey (jsonObj, DefsJsonKey.Scenario.Quest.ID);
		_subject = JsonObject.GetStringForKey (jsonObj, DefsJsonKey.Scenario.STAGE_NAME_SERIAL);
		_stageName = JsonObject.GetStringForKey (jsonObj, DefsJsonKey.Scenario.STAGE_NAME);
		// Only index 0 is read, so the list needs at least one entry.
		var scenarioInfo = JsonObject.GetListJsonDicForKey (jsonObj, DefsJsonKey.Scenario.Quest.QUEST_SCENARIO_INFO) [0];
		// Replaces the top-level scenario number read above.
		_scenarioNo = JsonObject.GetIntegerForKey (scenarioInfo, DefsJsonKey.Scenario.SelectButton.SCENARIO_NUMBER);
		_resourcesDir = JsonObject.GetStringForKey (scenarioInfo, DefsJsonKey.Scenario.SelectButton.SCENARIO_RESOURCES_DIR);
		_scenarioUrl = JsonObject.GetStringForKey (scenarioInfo, DefsJsonKey.Scenario.SelectButton.SCENARIO_URL);

		// The mapping is inverted: integer 1 gives false and any other value gives true.
		if (JsonObject.GetIntegerForKey (jsonObj, DefsJsonKey.Scenario.SelectButton.SCENARIO_RESTRICTED_FLG) == 1) {
			_restrictedFlg = false;
		} else {
			_restrictedFlg = true;
		}

		// Without an "action" key the list stays null and the button binds no handler.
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
