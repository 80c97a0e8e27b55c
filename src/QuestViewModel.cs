/*
 * Holds one quest entry read from a JSON dictionary: DeSerialize copies the two name fields, the
 * ID and the status through the JsonObject helpers, and keeps the raw stage list for later
 * parsing. When the stage list key is missing, the previous list (initially empty) stays in place;
 * when its value is not a List<object>, the as cast sets it to null.
 */
using System.Collections.Generic;

/// <summary>
/// クエスト情報
/// </summary>
public class QuestViewModel
{
	// クエスト名
	public string _questNameSerial { get; private set; }

    //! クエスト名
    public string _questName { get; private set; }

	// クエスト識別ID
	public int _id { get; private set; }

	// 最終クリック
	public int _status { get; private set; }

	// 章リスト
	public List<object> _stageList = new List<object>();

	//! デシリアライズ
	public void DeSerialize(Dictionary<string, object> jsonObj)
    {
		// クエスト名の取得
		_questNameSerial = JsonObject.GetStringForKey(jsonObj, DefsJsonKey.GetQuestList.QuestList.QUEST_NAME_SERIAL);

        _questName = JsonObject.GetStringForKey(jsonObj, DefsJsonKey.GetQuestList.QuestList.QUEST_NAME);

		// クエストIDの取得
		_id = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.GetQuestList.QuestList.ID);

		// 最終クリックの取得
		_status = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.GetQuestList.QuestList.STATUS);

		// 章リストが存在するのであれば格納
		if (jsonObj.ContainsKey(DefsJsonKey.GetQuestList.QuestList.STAGE_LIST))
			_stageList = jsonObj[DefsJsonKey.GetQuestList.QuestList.STAGE_LIST] as List<object>;
	}
}
