/*
 * Turns one stage entry of the quest list JSON into values for CreateStageNode: names, id,
 * stamina, status, optional scenario data and callback names. Every key comes from DefsJsonKey
 * except "action". Serialize returns an empty dictionary.
 */
using System.Collections.Generic;
using UnityEngine;

public class CreateStageNodeModel : Model
{
	public override void DeSerialize (Dictionary<string, System.Object> jsonObj)
	{
		//小クエスト名のセット
		_stageNameSerial = JsonObject.GetStringForKey (jsonObj, DefsJsonKey.GetQuestList.QuestList.StageList.STAGE_NAME_SERIAL); 
		
		//クエスト名のセット
		_stageName = JsonObject.GetStringForKey (jsonObj, DefsJsonKey.GetQuestList.QuestList.StageList.STAGE_NAME);

		_id = JsonObject.GetIntegerForKey (jsonObj, DefsJsonKey.GetQuestList.QuestList.StageList.ID); 

		_stamina = JsonObject.GetIntegerForKey (jsonObj, DefsJsonKey.GetQuestList.QuestList.StageList.STAMINA); 

		_status = JsonObject.GetIntegerForKey (jsonObj, DefsJsonKey.GetQuestList.QuestList.StageList.STATUS); 
		
		// Each pass of the loop below overwrites the scenario fields, so only the last dictionary
		// in the list survives. For example, with two entries numbered 1 and 2, _scenarioNo ends
		// as 2.
		List<Dictionary<string, System.Object>> questScenarioInfoList = JsonObject.GetListJsonDicForKey (jsonObj, DefsJsonKey.GetQuestList.QuestList.StageList.QUEST_SCENARIO_INFO);
		// The flag is reset first so that an empty list reports no scenario. The other scenario
		// fields are left as they were.
		_isScenario = false;
		foreach(Dictionary<string, System.Object> questScenarioInfo in questScenarioInfoList){
			_isScenario = true;
			_scenarioNo = JsonObject.GetIntegerForKey (questScenarioInfo, DefsJsonKey.GetQuestList.QuestList.StageList.QuestScenarioInfo.SCENARIO_NO);
			_scenarioStatus = JsonObject.GetIntegerForKey (questScenarioInfo, DefsJsonKey.GetQuestList.QuestList.StageList.QuestScenarioInfo.SCENARIO_STATUS);
			_scenarioUrl = JsonObject.GetStringForKey (questScenarioInfo, DefsJsonKey.GetQuestList.QuestList.StageList.QuestScenarioInfo.SCENARIO_URL);
			_scenarioDir = JsonObject.GetStringForKey (questScenarioInfo, DefsJsonKey.GetQuestList.QuestList.StageList.QuestScenarioInfo.RESOURCES_DIR);
		}

		
		//アクション名
		if(jsonObj.ContainsKey("action")){
			
			// The value must be a List<string>. For any other type the as cast gives null, and the
			// loop below then throws.
			List<string> action = jsonObj["action"] as List<string>;
			
			// Without the "action" key _actionNameList is not reassigned, and CreateStageNode
			// checks it for null.
			_actionNameList = new List<string> ();
			foreach(var actionName in action)
			{
				_actionNameList.Add(actionName);
			}
			
		}
	}
	
	public override Dictionary<string, System.Object> Serialize ()
	{
		Dictionary<string, System.Object> jsonObj = new Dictionary<string, System.Object> ();
		
		return jsonObj;
	}

	public int _id { get; private set; }

	public int _stamina { get; private set; }

	/// <summary>
	/// CreateStageNode compares this value with QuestConstants.NewFlgType to pick a badge.
	/// </summary>
	public int _status { get; private set; }
	
	/// <summary>
	/// ステージ名接尾記号
	/// </summary>
	public string _stageNameSerial { get; private set; }

	/// <summary>
	/// ステージの名称
	/// </summary>
	public string _stageName { get; private set; }
	
	/// <summary>
	/// True only when the scenario list had at least one entry.
	/// </summary>
	public bool _isScenario{ get; private set; }
	public int _scenarioNo{ get; private set; }
	public int _scenarioStatus{ get; private set; }
	public string _scenarioUrl{ get; private set; }
	public string _scenarioDir{ get; private set; }
	/// <summary>
	/// アクション名
	/// </summary>
	public List<string> _actionNameList { get; private set; }
}
