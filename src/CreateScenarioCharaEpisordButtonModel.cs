/*
 * Holds one character-episode button's data, parsed from a JSON dictionary by DeSerialize. It also
 * keeps the card master list passed to the constructor, and DeSerialize picks from it the entry
 * whose card id matches. The button reads the texts, status, restricted flag, action names and
 * that card entry.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// キャラエピソードボタンモデルクラス
/// </summary>
public class CreateScenarioCharaEpisordButtonModel : Model
{
	/// <summary>
	/// The list must be non-null before DeSerialize, which scans it.
	/// </summary>
	public CreateScenarioCharaEpisordButtonModel(List<CardMasterModel> list){
		_cardMasterModelList = list;
	}

	public int _cardId {
		get;
		private set;
	}

	public int _scenarioNo {
		get;
		private set;
	}


	public string _cardName {
		get;
		private set;
	}


	public string _subject {
		get;
		private set;
	}

	public string _openCondition {
		get;
		private set;
	}

	public int _scenarioStatus {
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

	public List<CardMasterModel> _cardMasterModelList{
		get;
		private set;
	}

	public CardMasterModel _cardMaserModel{
		get;
		private set;
	}

	public override void DeSerialize (Dictionary<string, object> jsonObj)
	{
		_cardId = JsonObject.GetIntegerForKey (jsonObj, DefsJsonKey.Scenario.SelectButton.SCENARIO_CARD_ID);
		_scenarioNo = JsonObject.GetIntegerForKey (jsonObj, DefsJsonKey.Scenario.SelectButton.SCENARIO_NUMBER);
		_cardName = JsonObject.GetStringForKey (jsonObj, DefsJsonKey.Scenario.SelectButton.SCENARIO_CARD_NAME);
		_subject = JsonObject.GetStringForKey (jsonObj, DefsJsonKey.Scenario.SelectButton.SCENARIO_TITLE);
		_openCondition = JsonObject.GetStringForKey (jsonObj, DefsJsonKey.Scenario.SelectButton.SCENARIO_CONDITION);
		_scenarioStatus = JsonObject.GetIntegerForKey (jsonObj, DefsJsonKey.Scenario.SelectButton.SCENARIO_STATUS);
		_resourcesDir = JsonObject.GetStringForKey (jsonObj, DefsJsonKey.Scenario.SelectButton.SCENARIO_RESOURCES_DIR);
		_scenarioUrl = JsonObject.GetStringForKey (jsonObj, DefsJsonKey.Scenario.SelectButton.SCENARIO_URL);
		// Read directly as a boolean, unlike the episode models, which derive it from an integer.
		_restrictedFlg = JsonObject.GetBooleanForKey (jsonObj, DefsJsonKey.Scenario.SelectButton.SCENARIO_RESTRICTED_FLG);


		// Without an "action" key the name list stays null and the button binds no handlers.
		if (jsonObj.ContainsKey ("action")) {
			var list = jsonObj ["action"] as List<string>;
			_actionNameList = new List<string> ();
			foreach (var val in list) {
				_actionNameList.Add (val);
			}
		}

		// There is no break, so with duplicate ids the last match wins. With no match the entry is
		// not set, and the button falls back to the "Deluxe" frame.
		foreach (var item in _cardMasterModelList) {
			if (item._card_id == _cardId) {
				_cardMaserModel = item;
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
