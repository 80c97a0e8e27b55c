/*
 * Parses the server's quest-list JSON into small classes for quests, events, difficulty levels,
 * stages and drop thumbnails. Each class has a DeSerialize method that takes one dictionary and
 * copies its scalar fields into properties with private setters. Nested arrays such as stage,
 * difficulty, scenario and drop lists are kept as raw List<object> values with their elements not
 * yet decoded. QuestSectionInfo fills in two steps: DeSerialize reads the stage dictionary, and
 * ScenarioDeSerialize reads a scenario dictionary into the separate scenario fields.
 */
using System.Collections.Generic;
using System.Linq;

namespace Torrenia.Fc.QuestSelection
{
	/// <summary>
	/// Quest情報
	/// </summary>
	public class QuestInfo
	{
		/// <summary>Values of _status, as CreateQuestNode reads them (0 new, 1 visited, 2 cleared).</summary>
		public static class QuestStatus
		{
			public const int New = 0;
			public const int Visited = 1;
			public const int Cleared = 2;
		}

		/// <summary>Quest ID</summary>
		public int _id             { get; private set; }
		/// <summary>Questシリアル</summary>
		public string _questNameSerial  { get; private set; }
		/// <summary>Quest名</summary>
		public string _questName        { get; private set; }
		/// <summary>Questステータス
		///         1:開催前
		///         2開催中
		///         3:終了（クリア履歴残す）
		///         </summary>
		public int _status         { get; private set; }
		/// <summary>Questステージリスト</summary>
		public List<object> _stageList = new List<object>();

		/// <summary>
		/// データセット
		/// </summary>
		/// <param name="jsonObj">Json データ</param>
		public void DeSerialize(Dictionary<string, object> jsonObj)
		{
			// jsonObj must not be null: the ContainsKey call below is an instance call and would
			// throw on a null reference.
			_questNameSerial = JsonObject.GetStringForKey(jsonObj, DefsJsonKey.GetQuestList.QuestList.QUEST_NAME_SERIAL);
			_questName  = JsonObject.GetStringForKey(jsonObj,DefsJsonKey.GetQuestList.QuestList.QUEST_NAME);
			_id = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.GetQuestList.QuestList.ID);
			_status = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.GetQuestList.QuestList.STATUS);
			// If the key is absent, the empty list set on the field stays. If the key is present
			// but its value is not an array, the as cast gives null and replaces that list, so
			// _stageList can then be null.
			if (jsonObj.ContainsKey(DefsJsonKey.GetQuestList.QuestList.STAGE_LIST))
			{
				_stageList = jsonObj[DefsJsonKey.GetQuestList.QuestList.STAGE_LIST] as List<object>;
			}
		}
	}

	/// <summary>
	/// イベント情報
	/// </summary>
	public class EventInfo
	{
		/// <summary>イベントID</summary>
		public int _id             { get; private set; }
		/// <summary> イベントリスト</summary>
		public List<object> _difficultyList = new List<object>();

		public void DeSerialize (Dictionary<string, object> jsonObj)
		{
			// An event reads its id with the same QuestList.ID key as a quest, and its difficulty
			// list from the top-level QUEST_LIST key, so event dictionaries share key names with
			// the quest list.
			_id = JsonObject.GetIntegerForKey (jsonObj, DefsJsonKey.GetQuestList.QuestList.ID);
			// The same rule as in QuestInfo applies: the default empty list survives only when the
			// key is missing.
			if (jsonObj.ContainsKey (DefsJsonKey.GetQuestList.QUEST_LIST)) {
				_difficultyList = jsonObj [DefsJsonKey.GetQuestList.QUEST_LIST] as List<object>;
			}
		}
	}

	/// <summary>
	/// 難易
	/// </summary>
	public class EventDifficultyInfo
	{
		/// <summary>Quest ID</summary>
		public int _id             { get; private set; }
		/// <summary>Quest名</summary>
		public string _stageName        { get; private set; }
		/// <summary>Questシリアル</summary>
		public string _serial  { get; private set; }
		/// <summary>Questステージステータス
		///         1：制限あり
		///         2：制限解除
		///         </summary>
		public int _status         { get; private set; }
		/// <summary>Questステージリスト</summary>
		public List<object> _stageList = new List<object>();

		public void DeSerialize (Dictionary<string, object> jsonObj)
		{
			// Difficulty entries use the same four keys as QuestInfo, but the quest name goes into
			// _stageName and the serial into _serial.
			_id = JsonObject.GetIntegerForKey (jsonObj, DefsJsonKey.GetQuestList.QuestList.ID);
			_stageName = JsonObject.GetStringForKey (jsonObj, DefsJsonKey.GetQuestList.QuestList.QUEST_NAME);
			_serial = JsonObject.GetStringForKey (jsonObj, DefsJsonKey.GetQuestList.QuestList.QUEST_NAME_SERIAL);
			_status = JsonObject.GetIntegerForKey (jsonObj, DefsJsonKey.GetQuestList.QuestList.STATUS);
			if (jsonObj.ContainsKey (DefsJsonKey.GetQuestList.QuestList.STAGE_LIST)) {
				_stageList = jsonObj [DefsJsonKey.GetQuestList.QuestList.STAGE_LIST] as List<object>;
			}
		}
	}

	/// <summary>
	/// Questセクション情報
	/// </summary>
	public class QuestSectionInfo
	{
		/// <summary>Values of _status; Open is the one shown with the New! badge.</summary>
		public enum StageStatus
		{
			Open = 0,
			New = 1,
			Clear = 2,
		}

		/// <summary>
		/// Quest ID
		/// </summary>
		public int _id             { get; private set; }
		/// <summary>
		/// Quest名
		/// </summary>
		public string _stageName        { get; private set; }
		/// <summary>
		/// Questシリアル
		/// </summary>
		public string _serial  { get; private set; }
		/// <summary>
		/// Questステージステータス
		///         1：制限あり
		///         2：制限解除
		///         </summary>
		public int _status         { get; private set; }
		/// <summary>
		/// 推奨Lv
		/// </summary>
		public int _degree         { get; private set; }
		/// <summary>
		/// スタミナ代
		/// </summary>
		public int _stamina        { get; private set; }
		/// <summary>
		/// シナリオ有無フラグ
		/// </summary>
		public bool _isScenario;
		/// <summary>
		/// シナリオ番号
		/// </summary>
		public int _scenarioNo     { get; private set; }
		/// <summary>
		/// シナリオステータス
		///         1：未読
		///         2：既読
		///         </summary>
		public int _scenarioStatus { get; private set; }
		/// <summary>
		/// ダウンロード先URL
		/// </summary>
		public string _scenarioUrl { get; private set; }
		/// <summary>
		/// DL済みダミー
		/// </summary>
		public string _scenarioDir { get; private set; }
		/// <summary>
		/// ドロップリスト
		/// </summary>
		public List<object> ThumbnailJsonList { get; private set; }
		/// <summary>
		/// シナリオリスト
		/// </summary>
		public List<object> ScenrioJsonList { get; private set; }

		/// <summary>
		/// QuestStage情報セット
		/// </summary>
		/// <param name="jsonObj">取得データ</param>
		public void DeSerialize(Dictionary<string, object> jsonObj)
		{
			// Stage fields are read with StageList keys, so this takes a dictionary one level
			// deeper than QuestInfo and EventDifficultyInfo.
			_id = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.GetQuestList.QuestList.StageList.ID);
			_stageName = JsonObject.GetStringForKey(jsonObj, DefsJsonKey.GetQuestList.QuestList.StageList.STAGE_NAME);
			_serial = JsonObject.GetStringForKey(jsonObj, DefsJsonKey.GetQuestList.QuestList.StageList.STAGE_NAME_SERIAL);
			_status = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.GetQuestList.QuestList.StageList.STATUS);
			_degree = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.GetQuestList.QuestList.StageList.DEGREE);
			_stamina = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.GetQuestList.QuestList.StageList.STAMINA);
			// The scenario key must be present and must hold an array. It is indexed without a
			// ContainsKey check, so a missing key throws KeyNotFoundException, and a non-array
			// value gives null to the Count check below.
			ScenrioJsonList = jsonObj[DefsJsonKey.GetQuestList.QuestList.StageList.SCENRIO_INFO] as List<object>;
			// At least one entry sets _isScenario to true: a list of 1 sets it, while an empty
			// list leaves the field as it was, which is false for a new instance.
			if (0 < ScenrioJsonList.Count)
			{
				_isScenario = true;
			}
			// The drop list is optional. When the key is missing, an empty list is set so callers
			// can iterate without a null check, unless the key holds a non-array value and the
			// cast gives null.
			if (jsonObj.ContainsKey(DefsJsonKey.GetQuestList.QuestList.StageList.DROP_LIST))
			{
				ThumbnailJsonList = jsonObj[DefsJsonKey.GetQuestList.QuestList.StageList.DROP_LIST] as List<object>;
			}
			else
			{
				ThumbnailJsonList = new List<object>();
			}
		}

		/// <summary>
		/// シナリオ情報セット
		/// </summary>
		/// <param name="jsonObj">取得データ</param>
		public void ScenarioDeSerialize(Dictionary<string, object> jsonObj)
		{
			// Reads a dictionary shaped like one scenario entry, using the
			// StageList.QuestScenarioInfo keys, and overwrites all four scenario fields. With
			// several entries the last call wins. This method leaves _isScenario untouched.
			_scenarioNo = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.GetQuestList.QuestList.StageList.QuestScenarioInfo.SCENARIO_NO);
			_scenarioStatus = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.GetQuestList.QuestList.StageList.QuestScenarioInfo.SCENARIO_STATUS);
			_scenarioUrl = JsonObject.GetStringForKey(jsonObj, DefsJsonKey.GetQuestList.QuestList.StageList.QuestScenarioInfo.SCENARIO_URL);
			_scenarioDir = JsonObject.GetStringForKey(jsonObj, DefsJsonKey.GetQuestList.QuestList.StageList.QuestScenarioInfo.RESOURCES_DIR);
		}
	}

	/// <summary>
	/// Quest Thumbnail information class
	/// </summary>
	public class QuestThumbnailInfo
	{
		#region 内部定義

		private const string ItemIdentifier = "I";
		private const string CharacterIdentifier = "C";
		private const string EquipmentIdentifier = "E";

		#endregion

		#region Property

		/// <summary>
		/// アイテムタイプ
		/// </summary>
		public ItemType _ThumbnailType { get; private set; }
		/// <summary>
		/// ID
		/// </summary>
		public int Id { get; private set; }
		/// <summary>
		///アイテム名
		/// </summary>
		public string Name { get; private set; }
		/// <summary>
		/// レアリティ
		///Nullable型のため、nullを許容
		/// </summary>
		public int? Rarity { get; private set; }
		/// <summary>
		/// 起用元素属性
		///Nullable型のため、nullを許容
		/// </summary>
		public int? Element { get; private set; }

		#endregion

		#region Public Method

		/// <summary>
		/// ドロップ内容のサムネイル情報
		/// </summary>
		/// <param name="jsonObj">取得データ</param>
		public void DeSerialize(Dictionary<string, object> jsonObj)
		{
			// Name, Rarity and Element are never set here, so for a new instance they stay null.
			string type = JsonObject.GetStringForKey(jsonObj, DefsJsonKey.GetQuestList.QuestList.StageList.DropList.TYPE);
			this.Id = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.GetQuestList.QuestList.StageList.DropList.ID);
			// Any other type string, including null, matches no case. _ThumbnailType then keeps
			// its previous value, the enum default for a new instance, while Id is still updated.
			switch (type)
			{
				case QuestThumbnailInfo.CharacterIdentifier:
					this._ThumbnailType = ItemType.Card;
					break;
				case QuestThumbnailInfo.EquipmentIdentifier:
					this._ThumbnailType = ItemType.Equipment;
					break;
				case QuestThumbnailInfo.ItemIdentifier:
					this._ThumbnailType = ItemType.Item;
					break;
			}
		}

		#endregion
	}
}
