/*
 * Keeps an in-memory, all-static cache of master and user data taken from parsed JSON
 * dictionaries. Each public set method pulls a record list from the JSON under a fixed key and
 * passes it to setMasterData. That method indexes the records by their integer primary key and
 * merges them into one slot of _cacheMasterDataList chosen by MasterDataKeyEnum: new IDs are
 * added, and existing IDs have their fields overwritten or added one by one. The get methods read
 * back one record by ID or a whole slot. The level-up tables are separate dictionaries of integer
 * lists that are rebuilt wholesale on each set.
 */
using System;
using System.Collections.Generic;
using System.Linq;

/**
 * マスターデータ キャッシュマネジャー
 */
public class CacheMasterDataManager
{
	/** キャッシュするキーのパターン*/
	public enum MasterDataKeyEnum
	{
		CardMaster,				//!< カードマスター
		CharaMaster,			//!< キャラマスター
		SkillMaster,			//!< スキルマスター
		EquipmentMaster,		//!< 装備マスター
		CardNameMaster,			//!< カードネームマスター
		CharaNameMaster,		//!< キャラネームマスター
		UserCard,				//!< 所持カードリスト
		UserEquipment,			//!< 所持装備リスト
	}

	// マスターデータキャッシュリスト
	public static Dictionary<MasterDataKeyEnum, Dictionary<int, Dictionary<string, object>>> _CacheMasterDataList;
	/// <summary>
	/// Created lazily on first read, so code going through the property never sees null.
	/// </summary>
	public static Dictionary<MasterDataKeyEnum, Dictionary<int, Dictionary<string, object>>> _cacheMasterDataList
	{
		get
		{
			if( _CacheMasterDataList == null)
			{
				_CacheMasterDataList = new Dictionary<MasterDataKeyEnum, Dictionary<int, Dictionary<string, object>>>();
			}
			return _CacheMasterDataList;
		}
		private set
		{
			_CacheMasterDataList = value;
		}
	}
	// カード限界突破マスター配列(限界突破のレアリティ、所要素材数・コスト数等)
	public static Dictionary<int, List<int>> _cacheCardLevelUpDataMasterList { get; private set; }
	// 装備限界突破マスター配列 (限界突破、所要素材数・コスト数等)
	public static Dictionary<int, List<int>> _cacheEquipmentLevelUpDataMasterList { get; private set; }

	/*
	 * マスター構築処理系
	 */

	// マスターデータセットメソッド キーに指定したマスターデータセットメソッド呼び出し
	private static void setMasterData(MasterDataKeyEnum masterKey, List<Dictionary<string, object>> masterDataList, string primaryKey)
	{
		// A null list leaves the existing slot unchanged.
		if (masterDataList == null)
		{
			return;
		}
		#region ログ用処理
		// Only the card and equipment masters are written to the log, as the whole serialized
		// list.
		if (masterKey == MasterDataKeyEnum.CardMaster) {
			Lg.d ("[CardMaster]" + MiniJSON.Json.Serialize(masterDataList));
		}
		if (masterKey == MasterDataKeyEnum.EquipmentMaster) {
			Lg.d ("[EquipmentMaster]" + MiniJSON.Json.Serialize(masterDataList));
		}
		#endregion
		Dictionary<int, Dictionary<string, object>> setMasterDataList = new Dictionary<int, Dictionary<string, object>>();
		
		foreach (Dictionary<string, object> masterData in masterDataList)
		{
			// プライマリーキーを取得
			int key = JsonObject.GetIntegerForKey(masterData, primaryKey);
			// 登録
			if (0 < key) {
				// Records whose key is 0 or negative are skipped. A primary key repeated within
				// one list makes Dictionary.Add throw ArgumentException.
				setMasterDataList.Add(key, masterData);
			}
		}
		setKeySelectMasterDataListOfProperty(masterKey, setMasterDataList);
	}

	// カードID別　カードマスター・キャラクターマスターセットメソッド
	// 使う場合は必ずこの処理を呼び出す
	public static void setCardRelatedMasterDataList(Dictionary<string, object> jsonObj)
	{
		if (jsonObj == null)
		{
			return;
		}
		// Card and character records come from the same payload, each indexed by its own ID key.
		setMasterData(MasterDataKeyEnum.CardMaster, JsonObject.GetListJsonDicForKey(jsonObj, DefsJsonKey.Card.MASTER), DefsJsonKey.Card.ID);
		setMasterData(MasterDataKeyEnum.CharaMaster, JsonObject.GetListJsonDicForKey(jsonObj, DefsJsonKey.Character.MASTER), DefsJsonKey.Character.ID);

	}

	// カード名・キャラ名 マスターセットメソッド
	// 使う場合は必ずこの処理を呼び出す
	public static void setNameMaseterDataList(Dictionary<string, object> jsonObj)
	{
		if (jsonObj == null)
		{
			return;
		}
		setMasterData(MasterDataKeyEnum.CardNameMaster, JsonObject.GetListJsonDicForKey(jsonObj, DefsJsonKey.Card.CARD_NAME_LIST), DefsJsonKey.Card.ID);
		// The character name list is read with a key from DefsJsonKey.Card but indexed by the
		// character ID key.
		setMasterData(MasterDataKeyEnum.CharaNameMaster, JsonObject.GetListJsonDicForKey(jsonObj, DefsJsonKey.Card.CHARA_NAME_LIST), DefsJsonKey.Character.ID);
	}

	/// 装備Id別、装備マスター セットメソッド
	/// 使う場合は必ずこの処理を呼び出す
	public static void setEquipmentMasterDataList(Dictionary<string, object> jsonObj)
	{
		if (jsonObj == null) {
			return;
		}
		setMasterData (MasterDataKeyEnum.EquipmentMaster, JsonObject.GetListJsonDicForKey (jsonObj, DefsJsonKey.Equipment.MASTER), DefsJsonKey.Equipment.EQUIPMENT_ID);
	}

	// ユーザーカードリスト・マスターセットメソッド
	// 使う場合は必ずこの処理を呼び出す
	public static void setUserCardDataList(Dictionary<string, object> jsonObj)
	{
		if (jsonObj == null)
		{
			return;
		}
		setMasterData(MasterDataKeyEnum.UserCard, JsonObject.GetListJsonDicForKey(jsonObj, DefsJsonKey.UserCard.LIST), DefsJsonKey.UserCard.USER_CARD_ID);
	}

	// ユーザー装備リスト・マスターセットメソッド
	// 使う場合は必ずこの処理を呼び出す
	public static void setUserEquipmentDataList(Dictionary<string, object> jsonObj)
	{
		if (jsonObj == null)
		{
			return;
		}
		setMasterData(MasterDataKeyEnum.UserEquipment, JsonObject.GetListJsonDicForKey(jsonObj, DefsJsonKey.Equipment.USER_EQUIPMENT_LIST), DefsJsonKey.Equipment.USER_EQUIPMENT_ID);
	}

	// カードスキルIdマスターセットメソッド
	// 使う場合は必ずこの処理を呼び出す
	public static void setCardSkillDataList(Dictionary<string, object> jsonObj)
	{
		if (jsonObj == null) {
			return;
		}
		setMasterData(MasterDataKeyEnum.SkillMaster, JsonObject.GetListJsonDicForKey(jsonObj, DefsJsonKey.Skill.MASTER), DefsJsonKey.Skill.ID);
	}

	// カード限界突破時のマスターの設定
	public static void setCardLevelUpMasterDataList(Dictionary<string, object> jsonObj)
	{
		if (jsonObj != null)
		{
			// A fresh dictionary replaces the old one, so entries from earlier calls are dropped,
			// unlike the merged master slots. A null jsonObj keeps the previous table.
			_cacheCardLevelUpDataMasterList = new Dictionary<int, List<int>>();
			foreach (KeyValuePair<string, object> obj in JsonObject.GetJsonDicForKey(jsonObj, DefsJsonKey.CardLevelUpMaster.MASTER))
			{
				// Outer keys must be integer strings or int.Parse throws FormatException. "1" and
				// "01" both parse to 1, which makes the Add below throw on a duplicate key.
				int key = int.Parse(obj.Key);
				List<int> expList = new List<int>();
				foreach (KeyValuePair<string, object> data in (Dictionary<string, object>)obj.Value)
				{
					// Each value goes through ToString before parsing, so a non-integer value such
					// as "1.5" throws. The list order follows the inner dictionary's enumeration.
					int exp = int.Parse(data.Value.ToString());
					expList.Add(exp);
				}
				// マスターにセット
				_cacheCardLevelUpDataMasterList.Add (key, expList);
			}
		}
	}

	// 装備加工時のマスターの設定
	/// <summary>
	/// Sets the cache equipment level up data master list.
	/// </summary>
	/// <param name="jsonObj">Json object.</param>
	public static void setEquipmentLevelUpMasterDataList(Dictionary<string, object> jsonObj)
	{
		if (jsonObj != null) 
		{
			// Rebuilt from scratch the same way as the card level-up table.
			_cacheEquipmentLevelUpDataMasterList = new Dictionary<int, List<int>> ();
			foreach (KeyValuePair<string, object> obj in JsonObject.GetJsonDicForKey(jsonObj, DefsJsonKey.Equipment.LEVEL_UP_MASTER))
			{
				int key = int.Parse(obj.Key);
				List<int> expList = new List<int>();
				foreach (KeyValuePair<string, object> data in (Dictionary<string, object>)obj.Value)
				{
					int exp = int.Parse(data.Value.ToString());
					expList.Add(exp);
				}
				// マスターにセット
				_cacheEquipmentLevelUpDataMasterList.Add (key, expList);
			}
		}
	}

	// 指定したマスターの反映処理
	private static void setKeySelectMasterDataListOfProperty(MasterDataKeyEnum masterKey, Dictionary<int, Dictionary<string, object>> primarySetMasterDataList)
	{
		// IsDefined rejects values cast into the enum that match no member.
		if (Enum.IsDefined(typeof(MasterDataKeyEnum), masterKey) == false || primarySetMasterDataList == null)
		{
			return;
		}
		// 選択したキーのディクショナリがあれば
		if (_cacheMasterDataList.ContainsKey(masterKey))
		{
			// 与えられたデータを元々保存されているのキーに対して追加・置き換え
			foreach (KeyValuePair<int, Dictionary<string, object>> setMasterData in primarySetMasterDataList)
			{
				// 未登録のプライマリーキーだった場合
				if (!_cacheMasterDataList[masterKey].ContainsKey(setMasterData.Key))
				{
					// The record dictionary from the parsed list is stored by reference, so later
					// merges into this ID change that same object.
					_cacheMasterDataList[masterKey].Add(setMasterData.Key, setMasterData.Value);
				}
				else // 登録済みのプライマリーキー
				{
					// サブキーディクショナリのキー取得
					List<string> keyList = new List<string>(setMasterData.Value.Keys);
					// セットすべきマスターディクショナリを、格納してあるマスターディクショナリで上書き更新
					foreach (string key in keyList)
					{
						if (!_cacheMasterDataList[masterKey][setMasterData.Key].ContainsKey(key))
						{
							// キーを登録
							_cacheMasterDataList[masterKey][setMasterData.Key].Add(key, setMasterData.Value[key]);
						}
						else
						{
							// 存在する場合は値を置き換え
							_cacheMasterDataList[masterKey][setMasterData.Key][key] = setMasterData.Value[key];
						}
					}
				}
			}
		}
		else
		{
			// 空だったら辞書型配列登録。
			_cacheMasterDataList.Add(masterKey, primarySetMasterDataList);
		}
	}

	// プライマリーキーを指定してユーザーカードマスターを取得するメソッド
	public static Dictionary<string, object> getUserCardByPrimaryKey(int userCardId)
	{
		return getMasterDataByPrimaryKey(MasterDataKeyEnum.UserCard, userCardId);
	}

	// プライマリーキーを指定してユーザー装備マスターを取得するメソッド
	public static Dictionary<string, object> getUserEquipmentByPrimaryKey(int userEquipId)
	{
		return getMasterDataByPrimaryKey (MasterDataKeyEnum.UserEquipment, userEquipId);
	}

	// 複合オーブで使用。ユーザーカードの全リストを返すメソッド(ユーザー装備系はできない。)
	public static Dictionary<string, object> getAllUserCard()
	{
		// Returns null when user cards were never loaded or the slot is empty.
		List<object> list = getAllMasterData(MasterDataKeyEnum.UserCard);
		if (list == null || list.Count <= 0)
		{
			return null;
		}

        // The records are wrapped as a list under the thumbnail user-card key.
        return new Dictionary<string, object>
        {
            {DefsJsonKey.Thumbnail.USER_CARD_LIST, list}
        };
	}

	// プライマリーキーを指定してカードマスターを取得するメソッド
	public static Dictionary<string, object> getCardMasterByPrimaryKey(int cardId)
	{
		return getMasterDataByPrimaryKey(MasterDataKeyEnum.CardMaster, cardId);
	}

	// プライマリーキーを指定してスキルマスターを取得するメソッド
	public static Dictionary<string, object> getSkillMasterByPrimaryKey(int skillId)
	{
		return getMasterDataByPrimaryKey(MasterDataKeyEnum.SkillMaster, skillId);
	}

	// プライマリーキーを指定してキャラマスターを取得するメソッド
	public static Dictionary<string, object> getCharacterMasterByPrimaryKey(int characterId)
	{
		return getMasterDataByPrimaryKey(MasterDataKeyEnum.CharaMaster, characterId);
	}

	/// <summary>
	/// 装備Idで装備マスター取得
	/// </summary>
	/// <returns>装備マスター.</returns>
	/// <param name="equipmentId">Equipment identifier.</param>
	public static Dictionary<string, object> getEquipmentMasterByPrimaryKey(int equipmentId)
	{
		return getMasterDataByPrimaryKey (MasterDataKeyEnum.EquipmentMaster, equipmentId);
	}

	/// <summary>
	/// カードネーム・キャラネームマスターを取得
	/// </summary>
	public static Dictionary<string, object> getNameMasterByPrimaryKey(MasterDataKeyEnum key, int id )
	{
		// Only the two name slots are allowed; any other key returns null without a lookup.
		if (key == MasterDataKeyEnum.CardNameMaster || key == MasterDataKeyEnum.CharaNameMaster) {
			return getMasterDataByPrimaryKey (key, id);
		}
		return null;
	}

    // プライマリーキーを指定してマスターを取得するメソッド
    private static Dictionary<string, object> getMasterDataByPrimaryKey(MasterDataKeyEnum masterKey, int id)
	{
		if (_cacheMasterDataList == null)
		{
			return null;
		}
		// Returns null when either the slot or the ID is missing.
		if (_cacheMasterDataList.ContainsKey(masterKey) && _cacheMasterDataList[masterKey].ContainsKey(id))
		{
			return _cacheMasterDataList[masterKey][id];
		}
		return null;
	}


	private static List<object> getAllMasterData(MasterDataKeyEnum masterKey)
	{
		if (_cacheMasterDataList == null)
		{
			return null;
		}
		if (!_cacheMasterDataList.ContainsKey(masterKey))
		{
			return null;
		}
		// Record values in the dictionary's enumeration order, each typed as object.
		return _cacheMasterDataList[masterKey].Select(tmp => (object)tmp.Value).ToList();
	}

	// カード限界突破マスターを返すメソッド キーはレアリティに設定された数値 
	public static List<int> getCardLevelUpList(int cardLevelUpType)
	{
		if (_cacheCardLevelUpDataMasterList == null)
		{
			return null;
		}
		// A missing level-up type gives null, the same as an unloaded table.
		return _cacheCardLevelUpDataMasterList.ContainsKey(cardLevelUpType) ? _cacheCardLevelUpDataMasterList[cardLevelUpType] : null;
	}

	// 装備加工マスターを返すメソッド キーは限界突破回数
	/// <summary>
	/// Gets the equipment level up list.
	/// </summary>
	/// <returns>The equipment level up list.</returns>
	/// <param name="equipmentLevelUpType">Equipment level up type.</param>
	public static List<int> getEquipmentLevelUpList(int equipmentLevelUpType)
	{
		if (_cacheEquipmentLevelUpDataMasterList == null) {
			return null;
		}
		return _cacheEquipmentLevelUpDataMasterList.ContainsKey (equipmentLevelUpType) ? _cacheEquipmentLevelUpDataMasterList [equipmentLevelUpType] : null;
	}

	// カード限界突破マスターが空かどうかを判定する
	public static bool isCardLevelUpList()
	{
		// True only when the table was loaded and has at least one entry.
		return (_cacheCardLevelUpDataMasterList == null || 0 >= _cacheCardLevelUpDataMasterList.Count) ? false : true;
	}

	// 全プロパティ除去
	public static void removeAllMasterDataListOfProperty()
	{
		
		// Keys are copied first, because removing entries while enumerating Keys throws
		// InvalidOperationException. The two level-up tables are left untouched.
		List<MasterDataKeyEnum> list = new List<MasterDataKeyEnum>();
		if (0 < _cacheMasterDataList.Count)
		{
			foreach (MasterDataKeyEnum key in _cacheMasterDataList.Keys)
			{
				list.Add(key);
			}
			foreach (MasterDataKeyEnum key in list)
			{
				_cacheMasterDataList.Remove(key);
			}
		}
	}
}
